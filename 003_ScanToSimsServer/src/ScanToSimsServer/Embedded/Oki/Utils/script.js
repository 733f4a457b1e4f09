// The Oki panel page's script (SelectAndScan.aspx.cs writes it into its screens): the Auto Feed and Scan buttons.
function feederEnable() {
    var button = document.getElementById('FeederBtn');
    button.className = button.className.indexOf('FeederBtnActive') < 0 ? button.className + ' FeederBtnActive' : button.className.replace(' FeederBtnActive', '');
}

function scan(action, ticket, batch) {
    window.location = './SelectAndScan.aspx?Action=' + action + '&Ticket=' + ticket + '&Batch=' + batch
        + '&AutoFeed=' + (document.getElementById('FeederBtn').className.indexOf('FeederBtnActive') >= 0);
}
