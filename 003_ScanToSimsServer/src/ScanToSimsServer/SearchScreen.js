// The search pages: the documents opened on a page (in the temp folder given) are deleted when the page is left, not on its own postbacks.
function cleanTemporaryFolderOnLeave(path) {
    var postingBack = false, doPostBack = __doPostBack;
    theForm.addEventListener('submit', function () { postingBack = true; });
    __doPostBack = function (target, argument) { postingBack = true; doPostBack(target, argument); };
    // the page method's request as PageMethods sends it, kept alive so that the browser does not cancel it as the page unloads
    window.addEventListener('pagehide', function () {
        if (path && !postingBack) fetch(PageMethods.get_path() + '/CleanTemporaryFolder', { method: 'POST', keepalive: true,
            headers: { 'Content-Type': 'application/json; charset=utf-8' }, body: JSON.stringify({ path: path }) });
    });
}
