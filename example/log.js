function log(text) {
    console.log(text);
}
