function start() {
    var local = Util.format("x");
    new Helper();
    if (Config.debug) { log(local); }
}
