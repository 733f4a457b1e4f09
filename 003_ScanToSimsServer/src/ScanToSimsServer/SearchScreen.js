// The search pages: the documents opened on a page (in the temp folder given) are deleted when the page is left, not on its own postbacks.
function cleanTemporaryFolderOnLeave(path) {
    var postingBack = false, doPostBack = __doPostBack;
    theForm.addEventListener('submit', function () { postingBack = true; });
    __doPostBack = function (target, argument) { postingBack = true; doPostBack(target, argument); };
    window.addEventListener('pagehide', function () { if (path && !postingBack) PageMethods.CleanTemporaryFolder(path); });
}
