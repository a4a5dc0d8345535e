var Util = {};
Util.format = function (text) { return text.trim(); };
function Helper() {}
window.Config = { debug: false };
