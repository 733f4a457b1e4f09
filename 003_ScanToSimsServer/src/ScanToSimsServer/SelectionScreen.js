/* Client script of the selection screens (Students, Applications, Staff, Contacts, Agents). The page sets
   page = { prefix (its controls' client ID prefix), grid, selected (the hidden field for the selection), who }.
   The grid's selected rows (SimsStudent / OtherPerson objects from SupplyGridData.asmx) go to that hidden field as JSON,
   lblMode says what btnOk makes (Embedded: tickets, CoverSheet, MailMerge), lblMultipleCoversheets holds the people
   with their Covers for btnOkMultiple. */
function el(id) { return document.getElementById(page.prefix + id); }
function grid() { return $find(page.prefix + page.grid); }
function Filter() { grid().dataBind(); }
function setFilter(params) { grid().set_customParams(params); grid().dataBind(); }

function selectAll() { grid().selectAllOnPage(true); }
function clearAll() { grid().clearSelectedItems(); }

// Writes the selection and the mode to the hidden fields; an empty selection is refused (but for a mail merge).
function take(mode) {
    var items = grid().get_selectedItems();
    if (!items.length && mode != 'MailMerge') {
        radalert('Please select at least one ' + page.who + '.', 300, 150, 'Information');
        return null;
    }
    el(page.selected).value = JSON.stringify(items);
    el('lblMode').value = mode;
    return items;
}

// Shows the document fields in the window (confirm or upload), with the rows that apply to the mode.
function openWindow(name, mode) {
    el('rowStickers').style.display = mode == 'CoverSheet' ? '' : 'none';
    ['rowSingleDoubleSided', 'rowMultipleDocuments', 'rowSameToAll'].forEach(function (r) { el(r).style.display = mode == 'Upload' ? 'none' : ''; });
    var w = $find(page.prefix + name), c = w.get_contentElement();
    c.insertBefore(document.getElementById('docFields'), c.firstChild);
    w.show();
}

function openConfirm(mode) {
    if (mode == 'CoverSheet' && el('cbMulti').checked) return openMultiple();
    if (take(mode)) openWindow('windowConfirm', mode);
}

function openUpload() {
    if (take('Upload')) openWindow('windowUploadDocs', 'Upload');
}

// Multiple cover sheets: a row per cover sheet (at first one per selected person), each with its document type,
// status, summary and notes; "Add" adds another cover sheet for that person.
var covers = [];
function openMultiple() {
    var items = take('CoverSheet');
    if (!items) return;
    covers = items.map(function (p) { return cover(p); });
    bindCovers();
    $find(page.prefix + 'windowMultipleSheets').show();
}
function cover(p) {
    return { p: p, Name: p.FullName || p.SurName + ', ' + p.ForeName, DocType: el('cmbDocType').options[0].text, DocStatus: el('cmbDocStatus').options[0].text, Summary: '', Notes: '' };
}
function bindCovers() {
    var g = $find(page.prefix + 'gridMultiCoverSheets');
    g.set_dataSource(covers);
    g.dataBind();
}
function coversBound(g) {
    var rows = g.get_dataItems();
    Array.prototype.forEach.call(document.querySelectorAll('#' + page.prefix + 'gridMultiCoverSheets tr[data-i]'), function (tr) {
        var it = rows[tr.getAttribute('data-i')];
        Array.prototype.forEach.call(tr.querySelectorAll('[data-f]'), function (e) {
            var f = e.getAttribute('data-f');
            if (e.tagName == 'SELECT')
                Array.prototype.forEach.call(el(f == 'DocType' ? 'cmbDocType' : 'cmbDocStatus').options, function (o) { e.add(new Option(o.text)); });
            e.value = it[f];
            e.onchange = function () { it[f] = e.value; };
        });
    });
}
function coversCommand(g, args) {
    covers.splice(covers.indexOf(args.get_item()) + 1, 0, cover(args.get_item().p));
    bindCovers();
}
function coversToHidden() {
    var people = [], seen = [];
    covers.forEach(function (c) {
        var i = seen.indexOf(c.p);
        if (i < 0) { seen.push(c.p); people.push(JSON.parse(JSON.stringify(c.p))); people[i = people.length - 1].Covers = []; }
        people[i].Covers.push({ DocType: c.DocType, DocStatus: c.DocStatus, Summary: c.Summary, Notes: c.Notes });
    });
    el('lblMultipleCoversheets').value = JSON.stringify(people);
    return true;
}

// The mail-merge batch code (from btnOk in MailMerge mode), shown and copied to the clipboard.
function DisplayCodeandCopy(text, code) {
    el('div1').innerHTML = RadStub.esc(text) + '<b>' + RadStub.esc(code) + '</b>';
    $find(page.prefix + 'windowInstructions').show();
    if (navigator.clipboard) navigator.clipboard.writeText(code).catch(function () { });
}
