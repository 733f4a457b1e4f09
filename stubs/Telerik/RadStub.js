/* Stand-in for the Telerik.Web.UI client scripts: the client objects of the stand-in controls.
   Every control registers an object under its ClientID; $find(id) (and RadStub.find(id)) return it.
   Dialogs: radalert(html, w, h, title), radconfirm(html, callback(bool), w, h, caller, title), radopen(url, name).
   Client handlers named in markup (OnRowSelected="fn", OnClientClose="fn", ...) are global functions called
   as fn(sender, args). RadGrid's client API is described at the top of Grid.cs. */
(function () {
    if (window.RadStub) return;
    var S = window.RadStub = { controls: {} };

    S.find = function (id) {
        return S.controls[id] || (S.prevFind ? S.prevFind.apply(this, arguments) : null);
    };
    S.hook = function () {
        if (window.$find !== S.find) {
            if (window.$find) S.prevFind = window.$find;
            window.$find = S.find;
        }
    };
    S.register = function (id, obj) { S.controls[id] = obj; S.hook(); return obj; };
    S.call = function (name, sender, args) {
        var f = typeof name === 'function' ? name : (name ? window[name] : null);
        if (typeof f === 'function') return f(sender, args || {});
    };
    S.esc = function (v) {
        if (v === null || v === undefined) return '';
        if (typeof v === 'string') {
            var m = /^\/Date\((-?\d+)[^)]*\)\/$/.exec(v);
            if (m) v = new Date(parseInt(m[1], 10)).toLocaleString();
        }
        return String(v).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;').replace(/"/g, '&quot;');
    };
    S.post = function (url, body, done) {
        var x = new XMLHttpRequest();
        x.open('POST', url, true);
        x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
        x.onreadystatechange = function () {
            if (x.readyState !== 4) return;
            var r = null;
            try { r = JSON.parse(x.responseText); } catch (e) { }
            if (r && r.d !== undefined) r = r.d;
            done(x.status === 200 ? r : null, x);
        };
        x.send(JSON.stringify(body));
    };
    if (document.addEventListener) document.addEventListener('DOMContentLoaded', S.hook);
    window.addEventListener('load', S.hook);

    /* ---- windows and dialogs ---- */
    var overlays = 0;
    function Overlay() {
        var o = document.createElement('div');
        o.className = 'RadWindowOverlay';
        o.style.cssText = 'position:fixed;left:0;top:0;width:100%;height:100%;background:rgba(0,0,0,.3);z-index:' + (9000 + 2 * overlays++);
        document.body.appendChild(o);
        return o;
    }
    S.Window = function (o) {
        this.o = o; this.id = o.id;
        this.el = document.getElementById(o.id);
        this.content = document.getElementById(o.id + '_C');
        this.titleEl = document.getElementById(o.id + '_T');
        this.url = o.url || '';
        var w = this;
        var x = document.getElementById(o.id + '_X');
        if (x) x.onclick = function () { w.close(); return false; };
        if (o.visible) w.show();
    };
    S.Window.prototype = {
        show: function () {
            if (this.o.modal && !this.overlay) this.overlay = Overlay();
            if (this.url && !this.frame) this.setUrl(this.url);
            this.el.style.display = 'block';
            this.el.style.zIndex = 9001 + 2 * overlays++;
            S.call(this.o.onShow, this, {});
            return this;
        },
        hide: function () {
            this.el.style.display = 'none';
            if (this.overlay) { this.overlay.parentNode.removeChild(this.overlay); this.overlay = null; overlays--; }
        },
        close: function (arg) {
            if (!this.isVisible()) return;
            this.hide();
            S.call(this.o.onClose, this, { get_argument: function () { return arg; } });
        },
        isVisible: function () { return this.el.style.display !== 'none'; },
        setUrl: function (url) {
            this.url = url;
            if (!this.frame) {
                this.frame = document.createElement('iframe');
                this.frame.style.cssText = 'border:0;width:100%;height:100%';
                this.content.appendChild(this.frame);
            }
            this.frame.src = url;
        },
        set_navigateUrl: function (url) { this.setUrl(url); },
        get_navigateUrl: function () { return this.url; },
        set_title: function (t) { this.titleEl.innerHTML = S.esc(t); },
        get_title: function () { return this.titleEl.textContent; },
        setSize: function (w, h) { this.el.style.width = w + 'px'; this.el.style.height = h + 'px'; },
        set_width: function (w) { this.el.style.width = w + 'px'; },
        set_height: function (h) { this.el.style.height = h + 'px'; },
        center: function () { },
        get_contentElement: function () { return this.content; },
        get_contentFrame: function () { return this.frame || null; },
        get_id: function () { return this.id; }
    };
    S.window = function (o) { return S.register(o.id, new S.Window(o)); };

    function dialog(html, w, h, title, buttons) {
        var d = document.createElement('div');
        d.className = 'RadWindow RadDialog';
        d.style.cssText = 'position:fixed;left:50%;top:30%;transform:translate(-50%,-30%);background:#fff;border:1px solid #888;padding:8px;min-width:' +
            (w || 300) + 'px;min-height:' + (h ? h - 40 : 60) + 'px';
        d.innerHTML = '<div class="rwTitlebar"><b>' + S.esc(title || '') + '</b></div><div class="rwDialogText">' + (html || '') +
            '</div><div class="rwDialogButtons"></div>';
        var overlay = Overlay();
        d.style.zIndex = 9001 + 2 * overlays;
        document.body.appendChild(d);
        var bar = d.lastChild;
        buttons.forEach(function (b) {
            var e = document.createElement('input');
            e.type = 'button'; e.value = b[0];
            e.onclick = function () {
                d.parentNode.removeChild(d); overlay.parentNode.removeChild(overlay); overlays--;
                if (b[1]) b[1]();
            };
            bar.appendChild(e);
        });
        bar.firstChild.focus();
        return d;
    }
    window.radalert = function (html, w, h, title, callback) {
        return dialog(html, w, h, title, [['OK', callback ? function () { callback(); } : null]]);
    };
    window.radconfirm = function (html, callback, w, h, caller, title) {
        return dialog(html, w, h, title, [['OK', function () { if (callback) callback(true); }], ['Cancel', function () { if (callback) callback(false); }]]);
    };
    window.radopen = function (url, name) {
        var w = null;
        for (var id in S.controls) {
            var c = S.controls[id];
            if (c instanceof S.Window && (c.o.name === name || id === name)) { w = c; break; }
        }
        if (!w) {
            var el = document.createElement('div');
            el.id = name || ('RadWindow' + new Date().getTime());
            el.className = 'RadWindow';
            el.style.cssText = 'display:none;position:fixed;left:10%;top:10%;width:80%;height:80%;background:#fff;border:1px solid #888';
            el.innerHTML = '<div class="rwTitlebar"><span id="' + el.id + '_T"></span> <a href="#" id="' + el.id + '_X">&times;</a></div>' +
                '<div id="' + el.id + '_C" style="height:90%"></div>';
            document.body.appendChild(el);
            w = S.window({ id: el.id, name: name, modal: true });
        }
        if (url) w.setUrl(url);
        return w.show();
    };
    window.GetRadWindowManager = function () {
        return { open: window.radopen, radalert: window.radalert, radconfirm: window.radconfirm, getWindowByName: function (n) { return S.find(n); } };
    };

    /* ---- menus ---- */
    S.Menu = function (o) {
        this.o = o; this.id = o.id; this.el = document.getElementById(o.id);
        var m = this;
        if (o.context) {
            document.body.appendChild(this.el);
            document.addEventListener('click', function () { m.hide(); });
            (o.targets || []).forEach(function (t) {
                var e = document.getElementById(t);
                if (e) e.addEventListener('contextmenu', function (ev) { m.show(ev); });
            });
        }
    };
    S.Menu.prototype = {
        show: function (ev) {
            ev = ev || window.event;
            if (ev && ev.preventDefault) ev.preventDefault();
            this.showAt(ev.pageX, ev.pageY);
        },
        showAt: function (x, y) {
            this.el.style.left = x + 'px'; this.el.style.top = y + 'px'; this.el.style.display = 'block';
        },
        hide: function () { if (this.o.context) this.el.style.display = 'none'; },
        get_items: function () { return this.el.getElementsByTagName('a'); }
    };
    S.menu = function (o) { return S.register(o.id, new S.Menu(o)); };

    /* ---- panel bar ---- */
    S.panelBar = function (o) {
        var bar = { id: o.id, el: document.getElementById(o.id), state: document.getElementById(o.id + '_state') };
        var heads = [], bodies = [];
        for (var i = 0; i < o.count; i++) {
            heads.push(document.getElementById(o.id + '_i' + i));
            bodies.push(document.getElementById(o.id + '_c' + i));
        }
        function save() {
            bar.state.value = bodies.map(function (b) { return b.style.display === 'none' ? '0' : '1'; }).join(',');
        }
        bar.expand = function (i, on) {
            if (on && o.single) bodies.forEach(function (b) { b.style.display = 'none'; });
            bodies[i].style.display = on ? 'block' : 'none';
            save();
            S.call(on ? o.onExpand : o.onCollapse, bar, { get_index: function () { return i; } });
        };
        bar.isExpanded = function (i) { return bodies[i].style.display !== 'none'; };
        heads.forEach(function (h, i) {
            h.onclick = function () { bar.expand(i, !bar.isExpanded(i)); return false; };
        });
        return S.register(o.id, bar);
    };

    /* ---- tool tip ---- */
    S.toolTip = function (o) {
        var tip = document.getElementById(o.id), target = document.getElementById(o.target);
        var t = { id: o.id, show: function () { tip.style.display = 'block'; }, hide: function () { tip.style.display = 'none'; } };
        if (target) {
            var place = function () {
                var r = target.getBoundingClientRect();
                tip.style.left = (r.left + window.pageXOffset) + 'px';
                tip.style.top = (r.bottom + window.pageYOffset + 4) + 'px';
                t.show();
            };
            if (o.click) target.addEventListener('click', function (e) { e.preventDefault(); if (tip.style.display === 'block') t.hide(); else place(); });
            else { target.addEventListener('mouseover', place); target.addEventListener('mouseout', t.hide); }
        }
        return S.register(o.id, t);
    };

    /* ---- simple inputs: combo box, date/time pickers, numeric box, loading panel, upload ---- */
    S.input = function (o) {
        var el = document.getElementById(o.id);
        var c = {
            id: o.id, el: el,
            get_value: function () { return el.value; },
            set_value: function (v) { el.value = v; },
            get_text: function () { return el.tagName === 'SELECT' ? (el.selectedIndex >= 0 ? el.options[el.selectedIndex].text : '') : el.value; },
            set_text: function (v) { el.value = v; },
            clear: function () { el.value = ''; },
            get_selectedDate: function () { return el.value ? new Date(el.value + (el.type === 'date' ? 'T00:00:00' : '')) : null; },
            set_selectedDate: function (d) {
                el.value = !d ? '' : d.getFullYear() + '-' + ('0' + (d.getMonth() + 1)).slice(-2) + '-' + ('0' + d.getDate()).slice(-2);
            },
            enable: function () { el.disabled = false; }, disable: function () { el.disabled = true; },
            get_element: function () { return el; }
        };
        c.get_selectedItem = function () { return { get_value: c.get_value, get_text: c.get_text }; };
        if (o.onChange) el.addEventListener('change', function () { S.call(o.onChange, c, { get_item: c.get_selectedItem }); });
        return S.register(o.id, c);
    };
    S.loadingPanel = function (o) {
        var el = document.getElementById(o.id);
        return S.register(o.id, { id: o.id, show: function () { el.style.display = 'block'; }, hide: function () { el.style.display = 'none'; } });
    };
    S.upload = function (o) {
        var el = document.getElementById(o.id + '_file');
        var u = {
            id: o.id, el: el,
            getUploadedFiles: function () { return Array.prototype.map.call(el.files || [], function (f) { return f.name; }); },
            clearFileInputs: function () { el.value = ''; },
            get_element: function () { return el; }
        };
        el.addEventListener('change', function () {
            u.getUploadedFiles().forEach(function (n) { S.call(o.onFileUploaded, u, { get_fileName: function () { return n; } }); });
            S.call(o.onFilesUploaded, u, {});
        });
        return S.register(o.id, u);
    };

    /* ---- grid ---- */
    function Grid(o) {
        this.o = o; this.id = o.id;
        this.el = document.getElementById(o.id);
        this.table = document.getElementById(o.id + '_t');
        this.stateEl = document.getElementById(o.id + '_state');
        var st = {};
        try { st = JSON.parse(this.stateEl.value || '{}') || {}; } catch (e) { }
        this.p = st.p || 0; this.ps = st.ps || o.pageSize; this.so = st.so || []; this.fi = st.fi || [];
        this.cp = st.cp || ''; this.sel = st.sel || {};
        this.items = []; this.count = 0; this.local = null;
        S.register(o.id, this);
        var g = this;
        this.table.addEventListener('click', function (e) { g.click(e); });
        this.table.addEventListener('dblclick', function (e) { var r = g.row(e); if (r) g.fire('OnRowDblClick', r.i, e); });
        this.table.addEventListener('contextmenu', function (e) { var r = g.row(e); if (r) g.fire('OnRowContextMenu', r.i, e); });
        this.table.addEventListener('keydown', function (e) {
            var f = e.target.getAttribute('data-filter');
            if (f !== null && e.keyCode === 13) { e.preventDefault(); g.filterFromRow(); }
        });
        if (!o.remote) this.readServerRows();
        this.fire('OnGridCreated');
        if (o.remote) this.rebind();
    }
    Grid.prototype = {
        /* data keys of a row object, as one string */
        key: function (item) {
            var k = this.o.keys;
            if (!k.length) return JSON.stringify(item);
            return k.map(function (n) { return item[n]; }).join('|');
        },
        fire: function (name, i, ev) {
            var g = this, item = i === undefined ? null : g.items[i];
            var tr = i === undefined ? null : g.rowElement(i);
            return S.call(g.o.events[name], g, {
                get_item: function () { return item; },
                get_gridDataItem: function () { return item; },
                get_dataItem: function () { return item; },
                getDataKeyValue: function (n) { return item ? item[n] : null; },
                get_itemIndexHierarchical: function () { return String(i); },
                get_itemIndex: function () { return i; },
                get_domEvent: function () { return ev; },
                get_row: function () { return tr; },
                get_commandName: function () { return g.cmdName; },
                get_commandArgument: function () { return g.cmdArg; }
            });
        },
        row: function (e) {
            var t = e.target;
            while (t && t !== this.table && !(t.tagName === 'TR' && t.hasAttribute('data-i'))) t = t.parentNode;
            return t && t !== this.table ? { tr: t, i: parseInt(t.getAttribute('data-i'), 10) } : null;
        },
        rowElement: function (i) { return this.table.querySelector('tr[data-i="' + i + '"]'); },
        box: function (i) { var tr = this.rowElement(i); return tr ? tr.querySelector('input[data-sel]') : null; },
        readServerRows: function () {
            var g = this;
            g.items = Array.prototype.map.call(g.table.querySelectorAll('tr[data-i]'), function (tr) {
                try { return JSON.parse(tr.getAttribute('data-key') || '{}'); } catch (e) { return {}; }
            });
            g.count = g.items.length;
        },
        click: function (e) {
            var t = e.target, act = t.getAttribute && t.getAttribute('data-act');
            if (act === 'page') { e.preventDefault(); this.page(parseInt(t.getAttribute('data-arg'), 10)); return; }
            if (act === 'sort') { e.preventDefault(); this.sort(t.getAttribute('data-arg')); return; }
            if (act === 'selall') { this.selectAllOnPage(t.checked); return; }
            if (act === 'cmd') {
                e.preventDefault();
                var rc = this.row(e);
                this.cmdName = t.getAttribute('data-arg'); this.cmdArg = t.getAttribute('data-carg') || '';
                this.fire('OnCommand', rc ? rc.i : undefined, e);
                return;
            }
            var r = this.row(e);
            if (!r) return;
            this.fire('OnRowClick', r.i, e);
            if (t.hasAttribute && t.hasAttribute('data-sel')) { this.setSelected(r.i, t.checked, e); return; }
            if (!this.o.rowSelect || /^(A|INPUT|SELECT|TEXTAREA|BUTTON|OPTION|IMG)$/.test(t.tagName)) return;
            this.setSelected(r.i, !this.isSelected(r.i), e);
        },
        isSelected: function (i) {
            if (!this.o.remote && !this.local) { var b = this.box(i); return !!(b && b.checked); }
            return this.sel.hasOwnProperty(this.key(this.items[i]));
        },
        setSelected: function (i, on, ev) {
            var g = this;
            if (on && !g.o.multi) for (var j = 0; j < g.items.length; j++) if (j !== i && g.isSelected(j)) g.setSelected(j, false, ev);
            if (on && !g.o.multi) g.sel = {};
            var b = g.box(i); if (b) b.checked = on;
            if (g.o.remote || g.local) {
                var k = g.key(g.items[i]);
                if (on) g.sel[k] = g.items[i]; else delete g.sel[k];
            }
            var tr = g.rowElement(i);
            if (tr) tr.className = tr.className.replace(/ ?rgSelectedRow/g, '') + (on ? ' rgSelectedRow' : '');
            g.save();
            g.fire(on ? 'OnRowSelected' : 'OnRowDeselected', i, ev);
        },
        selectAllOnPage: function (on) { for (var i = 0; i < this.items.length; i++) if (this.isSelected(i) !== on) this.setSelected(i, on); },
        get_selectedItems: function () {
            var g = this;
            if (!g.o.remote && !g.local) return g.items.filter(function (it, i) { return g.isSelected(i); });
            return Object.keys(g.sel).map(function (k) { return g.sel[k]; });
        },
        get_selectedKeys: function () { var g = this; return g.get_selectedItems().map(function (it) { return g.key(it); }); },
        clearSelectedItems: function () {
            for (var i = 0; i < this.items.length; i++) if (this.isSelected(i)) this.setSelected(i, false);
            this.sel = {}; this.save();
        },
        selectItems: function (list) {
            var g = this;
            list.forEach(function (it) { g.sel[g.key(it)] = it; });
            for (var i = 0; i < g.items.length; i++) {
                var on = g.sel.hasOwnProperty(g.key(g.items[i])), b = g.box(i);
                if (b) b.checked = on;
            }
            g.save();
        },
        get_dataItems: function () { return this.items.slice(); },
        get_totalCount: function () { return this.count; },
        get_currentPageIndex: function () { return this.p; },
        get_pageSize: function () { return this.ps; },
        set_customParams: function (v) { this.cp = v || ''; this.save(); },
        get_customParams: function () { return this.cp; },
        set_dataSource: function (arr) { this.local = arr || []; },
        get_dataSource: function () { return this.local; },
        dataBind: function () { this.p = 0; this.rebind(); },
        page: function (i) {
            var n = Math.max(1, Math.ceil(this.count / this.ps));
            this.p = Math.max(0, Math.min(i, n - 1));
            if (!this.o.remote && !this.local) { __doPostBack(this.o.uid, 'Page$' + this.p); return; }
            this.rebind();
        },
        set_pageSize: function (n) {
            this.ps = n; this.p = 0;
            if (!this.o.remote && !this.local) { __doPostBack(this.o.uid, 'PageSize$' + n); return; }
            this.rebind();
        },
        sort: function (field) {
            if (!this.o.remote && !this.local) { __doPostBack(this.o.uid, 'Sort$' + field); return; }
            var cur = this.so.length && this.so[0].FieldName === field ? this.so[0].SortOrder : 0;
            var next = (cur + 1) % 3;
            this.so = next ? [{ FieldName: field, SortOrder: next }] : [];
            this.rebind();
        },
        filter: function (field, value) {
            this.fi = this.fi.filter(function (f) { return f.FieldName !== field; });
            if (value !== '' && value !== null && value !== undefined)
                this.fi.push({ FieldName: field, FieldValue: String(value), FilterFunction: 'Contains', ColumnUniqueName: field, DataTypeName: 'System.String' });
            this.p = 0;
            this.rebind();
        },
        filterFromRow: function () {
            var g = this;
            g.fi = [];
            Array.prototype.forEach.call(g.table.querySelectorAll('input[data-filter]'), function (e) {
                if (e.value !== '') g.fi.push({ FieldName: e.getAttribute('data-filter'), FieldValue: e.value, FilterFunction: 'Contains', ColumnUniqueName: e.getAttribute('data-filter'), DataTypeName: 'System.String' });
            });
            g.p = 0;
            g.rebind();
        },
        save: function () {
            this.stateEl.value = JSON.stringify({ p: this.p, ps: this.ps, so: this.so, fi: this.fi, cp: this.cp, sel: this.sel });
        },
        rebind: function () {
            var g = this, o = g.o;
            if (o.remote) {
                g.fire('OnDataBinding');
                var url = (g.o.location || '') + '/' + g.o.method;
                S.post(url, { startRowIndex: o.paging ? g.p * g.ps : 0, maximumRows: o.paging ? g.ps : 1000000, sortExpression: g.so, filterExpression: g.fi, customParams: g.cp }, function (r) {
                    var data = r ? (r.Data || []) : [];
                    data.forEach(function (it) { delete it.__type; });
                    g.show(data, r ? (r.Count || 0) : 0);
                });
            } else if (g.local) {
                var data = g.local.filter(function (it) {
                    return g.fi.every(function (f) { return String(it[f.FieldName] === undefined || it[f.FieldName] === null ? '' : it[f.FieldName]).toLowerCase().indexOf(f.FieldValue.toLowerCase()) >= 0; });
                });
                if (g.so.length) {
                    var s = g.so[0], n = s.FieldName.replace(/^\[|\]$/g, ''), d = s.SortOrder === 2 ? -1 : 1;
                    data.sort(function (a, b) { return (a[n] > b[n] ? 1 : a[n] < b[n] ? -1 : 0) * d; });
                }
                var all = g.o.paging ? data.slice(g.p * g.ps, g.p * g.ps + g.ps) : data;
                g.show(all, data.length);
            } else {
                g.readServerRows();
            }
        },
        show: function (data, count) {
            var g = this, o = g.o, cols = o.columns.filter(function (c) { return c.vis; });
            g.items = data; g.count = count;
            if (g.p > 0 && g.p * g.ps >= count && count > 0) { g.page(Math.ceil(count / g.ps) - 1); return; }
            var h = [];
            var hid = function (c) { return c.disp ? '' : ' style="display:none"'; };
            h.push('<thead><tr>');
            cols.forEach(function (c) {
                var t = S.esc(c.h);
                if (c.t === 'select') t = o.multi ? '<input type="checkbox" data-act="selall" />' : '';
                else if (o.sorting && c.sortable && c.s) {
                    var cur = g.so.length && g.so[0].FieldName === c.s ? g.so[0].SortOrder : 0;
                    t = '<a href="#" data-act="sort" data-arg="' + S.esc(c.s) + '">' + t + '</a>' + (cur === 1 ? ' &#9650;' : cur === 2 ? ' &#9660;' : '');
                }
                h.push('<th class="rgHeader"' + hid(c) + '>' + t + '</th>');
            });
            h.push('</tr>');
            if (o.filtering) {
                h.push('<tr class="rgFilterRow">');
                cols.forEach(function (c) {
                    var cur = g.fi.filter(function (f) { return f.FieldName === c.f; })[0];
                    h.push('<td' + hid(c) + '>' + (c.filterable && c.f ? '<input type="text" data-filter="' + S.esc(c.f) + '" value="' + S.esc(cur ? cur.FieldValue : '') + '" />' : '') + '</td>');
                });
                h.push('</tr>');
            }
            h.push('</thead><tbody>');
            if (!data.length) h.push('<tr class="rgNoRecords"><td colspan="' + cols.length + '">' + S.esc(o.noRecords) + '</td></tr>');
            data.forEach(function (it, i) {
                var on = g.sel.hasOwnProperty(g.key(it));
                h.push('<tr data-i="' + i + '" class="' + (i % 2 ? 'rgAltRow' : 'rgRow') + (on ? ' rgSelectedRow' : '') + '">');
                cols.forEach(function (c) {
                    var v = c.f ? it[c.f] : null, t;
                    if (c.t === 'select') t = '<input type="checkbox" data-sel="1"' + (on ? ' checked="checked"' : '') + ' />';
                    else if (c.t === 'template') t = (c.tpl || '').replace(/#=\s*(\w+)\s*#/g, function (m, n) { return S.esc(it[n]); });
                    else if (c.t === 'button') t = '<a href="#" data-act="cmd" data-arg="' + S.esc(c.cmd) + '">' + S.esc(c.textField ? it[c.textField] : c.text) + '</a>';
                    else t = v === null || v === undefined || v === '' ? '&nbsp;' : S.esc(v);
                    h.push('<td' + hid(c) + '>' + t + '</td>');
                });
                h.push('</tr>');
            });
            h.push('</tbody>');
            if (o.paging) h.push('<tfoot><tr class="rgPager"><td colspan="' + cols.length + '">' + g.pager() + '</td></tr></tfoot>');
            g.table.innerHTML = h.join('');
            var sizes = g.table.querySelector('select[data-act="size"]');
            if (sizes) sizes.onchange = function () { g.set_pageSize(parseInt(this.value, 10)); };
            g.save();
            g.fire('OnDataBound');
        },
        pager: function () {
            var g = this, n = Math.max(1, Math.ceil(g.count / g.ps)), h = [];
            var link = function (i, t) { return i === g.p || i < 0 || i >= n ? '<span>' + t + '</span> ' : '<a href="#" data-act="page" data-arg="' + i + '">' + t + '</a> '; };
            h.push(link(0, '&laquo;'), link(g.p - 1, '&lsaquo;'));
            for (var i = Math.max(0, g.p - 5); i < Math.min(n, g.p + 5); i++) h.push(i === g.p ? '<b>' + (i + 1) + '</b> ' : link(i, i + 1));
            h.push(link(g.p + 1, '&rsaquo;'), link(n - 1, '&raquo;'));
            h.push(' Page size: <select data-act="size">');
            [10, 20, 50, 100].concat([10, 20, 50, 100].indexOf(g.ps) < 0 ? [g.ps] : []).forEach(function (s) {
                h.push('<option' + (s === g.ps ? ' selected="selected"' : '') + '>' + s + '</option>');
            });
            h.push('</select> ' + g.count + ' items in ' + n + ' pages');
            return h.join('');
        }
    };
    S.Grid = Grid;
    S.grid = function (o) { return new Grid(o); };
})();
