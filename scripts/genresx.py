#!/usr/bin/env python3
"""Writes the .resx files the forms and string lookups read: one per type, named <Namespace>.<Type>.resx,
beside the file that declares the type. Texts come from Designer comments, else plainly from names."""
import re, os, sys, html
sys.path.insert(0, os.path.dirname(os.path.abspath(__file__)))
from imagestream import imagelist_blob
from serialblob import blob, BLOBS, WF
from xml.sax.saxutils import escape
ROOT = sys.argv[1] if len(sys.argv) > 1 else '/work/main'
PARTS = ['001_CampaignEditorPlugin', '002_DefaultVerifier', '003_NWN2Toolset', '004_VFXEditorPlugin']
files = []
for p in PARTS:
    for d, _, fs in os.walk(os.path.join(ROOT, p)):
        for f in fs:
            if f.endswith('.cs'):
                files.append(os.path.join(d, f))
src = {f: open(f, encoding='utf-8-sig', errors='replace').read() for f in files}
def nsof(text):
    m = re.search(r'^\s*namespace\s+([\w.]+)', text, re.M)
    return m.group(1) if m else ''
classdecl = re.compile(r'^[ \t]*(?:(?:public|internal|private|protected|sealed|abstract|static|partial|new)\s+)*(?:class|struct)\s+(\w+)', re.M)
typens = {}      # type name -> (namespace, file)
typefiles = {}   # type name -> files declaring it
for f, t in src.items():
    ns = nsof(t)
    for m in classdecl.finditer(t):
        typens.setdefault(m.group(1), (ns, f))
        typefiles.setdefault(m.group(1), set()).add(f)
def enclosing(t, pos):
    last = None
    for m in classdecl.finditer(t):
        if m.start() > pos: break
        last = m.group(1)
    return last
entries = {}  # (ns, type) -> dict key -> (value, typeattr)
homes = {}
def add(tname, key, value, tattr=None, ns=None):
    if tname not in typens: return
    ns = ns or typens[tname][0]
    k = (ns, tname)
    homes.setdefault(k, typens[tname][1])
    d = entries.setdefault(k, {})
    if key not in d or (d[key][0] == '' and value):
        d[key] = (value, tattr)
TEXTTYPES = re.compile(r'(MenuItem|MenuButtonItem|MenuBarItem|ButtonItem|Button|Label|CheckBox|RadioButton|GroupBox|TabPage|ColumnHeader|GTLColumn|Column|LinkLabel|ToolStripMenuItem|ToolStripButton|ToolStripLabel|ComboBoxItem|LabelItem|StatusBarItem|Content|ToolBar|ToolStripDropDownButton|WizardPage|Form)$')
STRIP = ['MenuButtonItem', 'MenuBarItem', 'MenuItem', 'ButtonItem', 'Button', 'Menu', 'Item', 'Label', 'CheckBox',
         'TabPage', 'Column', 'GroupBox', 'RadioButton', 'RB', 'PaletteToolbar', 'Btn', 'Lbl', 'Chk', 'Page', 'Tab', 'Header', 'Col', 'Radio', 'Check']
# controls whose names do not say what they show: the palette's filter buttons, its filter box's label, and the
# contents panel's item button, whose name loses all to the endings humanize drops
TEXTS = {('NWN2BlueprintView', 'typeall'): 'All', ('NWN2BlueprintView', 'typeresources'): 'Global',
         ('NWN2BlueprintView', 'typemodule'): 'Module', ('NWN2BlueprintView', 'toolStripButtoncampaign'): 'Campaign',
         ('NWN2PaletteTreeView', 'label1'): 'Filter', ('NWN2AreaContentsView', 'button_ItemPaletteToolbar'): 'Item'}
def humanize(name):
    n = re.sub(r'\d+$', '', name).strip('_')
    # a member's prefix and its kind's letter (m_cLblFrom) go, then what the name says it is
    n = re.sub(r'^m_c([A-Z])', lambda m: m.group(1).lower(), n)
    n = re.sub(r'^(m_|menu|mi|btn|button|lbl|label|chk|checkBox|checkbox|cb|rb|radio|radioButton|tab|tabPage|col|column|group|groupBox|gb|tb|ts|tsb|tsmi)(?=[A-Z_])', '', n)
    changed = True
    while changed:
        changed = False
        for s in STRIP:
            if n.endswith(s) and len(n) > len(s):
                n = n[:-len(s)]; changed = True
    n = n.strip('_') or name
    words = re.sub(r'([a-z0-9])([A-Z])', r'\1 \2', n.replace('_', ' '))
    words = re.sub(r'([A-Z]+)([A-Z][a-z])', r'\1 \2', words).split()
    out = ' '.join(w if w.isupper() and len(w) > 1 else w.lower() for w in words)
    return out[:1].upper() + out[1:]
def fieldtypes(tname):
    ft = {}
    for f in typefiles.get(tname, ()):
        for m in re.finditer(r'^\s*(?:(?:private|protected|public|internal|readonly|new)\s+)*([\w.<>]+)\s+(\w+)\s*;', src[f], re.M):
            ft.setdefault(m.group(2), m.group(1))
    return ft
def applies(t):
    """Object, key and whether the key is hidden, for each ApplyResources: a plain key, a string constant of the file,
    or a hidden key, kept exactly as it stands and given layout only."""
    consts = dict(re.findall(r'\bconst\s+string\s+(\w+)\s*=\s*"([^"]*)"', t))
    for a in re.finditer(r'\.ApplyResources\(\s*(?:\(\s*object\s*\)\s*)?([\w.]+)\s*,\s*(?:"([^"]+)"|(?:Demeanor\.)?StringEncryptor\.\u1401\(\s*"([^"]+)"\s*\)|(\w+)\s*\))', t):
        key = a.group(2) or a.group(3) or consts.get(a.group(4))
        if key:
            yield a.group(1), key, a.group(3) is not None
# 1. forms: ComponentResourceManager(typeof(T)) + ApplyResources / GetString / GetObject in the same file
crm = re.compile(r'ComponentResourceManager\(\s*typeof\s*\(\s*([\w.]+)\s*\)\s*\)')
# the files in an order where a user control comes before the types that hold it, so that its size is known to them
crmfile = {}
for f, t in src.items():
    for m in crm.finditer(t):
        crmfile.setdefault(m.group(1).split('.')[-1], f)
order, seen = [], set()
def visit(f):
    if f not in seen:
        seen.add(f)
        for m in crm.finditer(src[f]):
            for ty in fieldtypes(m.group(1).split('.')[-1]).values():
                if ty.split('.')[-1] in crmfile:
                    visit(crmfile[ty.split('.')[-1]])
        order.append(f)
for f in src:
    visit(f)
typesize = {}
# an outside control (its stand-in in stubs/) is as large as its stand-in's constructor makes it
for folder, _, names in os.walk(os.path.join(ROOT, 'stubs')):
    for name in names:
        if name.endswith('.cs'):
            text = open(os.path.join(folder, name), encoding='utf-8-sig').read()
            for c, body in zip(classdecl.finditer(text), re.split(classdecl, text)[2::2]):
                m = re.search(r'^\s*Size = new Size\((\d+), (\d+)\);', body, re.M)
                if m:
                    typesize.setdefault(c.group(1), (int(m.group(1)), int(m.group(2))))
for f in order:
    t = src[f]
    for m in crm.finditer(t):
        tname = m.group(1).split('.')[-1]
        add(tname, '$this.Text', humanize(tname))
        decl = ''.join(src[x] for x in typefiles.get(tname, ()))
        isform = re.search(r'class\s+' + tname + r'\s*:\s*((System\.Windows\.Forms\.)?Form|WizardDialog)\b', decl)
        if isform and not re.search(r'this\.(Client)?Size\s*=', decl):
            form = next((k for o, k, h in applies(t) if o == 'this'), '$this')
            # a window that lays out tab groups (the main window, the editors beside it) opens larger, and the one that
            # docks panels on its sides larger still, so that a panel of buttons over a list keeps room for the list
            size = '1200, 900' if re.search(r'\bnew DockingManager\(', decl) else '1024, 700' if re.search(r'\bTabbedGroups\(\)', decl) else '640, 480'
            add(tname, form + '.ClientSize', size, 'System.Drawing.Size, System.Drawing')
        ft = fieldtypes(tname)
        rowh = {}
        for obj, key, secret in applies(t):
            fld = obj.split('.')[-1]
            ty = ft.get(fld, '')
            if obj == 'this': continue
            # an owner-drawn list's rows are as high as the image that its drawing code puts in each, with its margins
            drawer = re.search(r'\.' + re.escape(fld) + r'\.DrawItem\s*\+=\s*new\s+[\w.]*DrawItemEventHandler\(\s*this\.(\w+)\s*\)', t)
            image = drawer and re.search(r'void\s+' + drawer.group(1) + r'\s*\((?:(?!\bvoid\b).)*?Bounds\.Top\s*\+\s*(\d+)\s*,\s*\d+\s*,\s*(\d+)\s*\)', decl, re.S)
            if image and re.search(r'\.' + re.escape(fld) + r'\.DrawMode\s*=\s*[\w.]*OwnerDrawFixed', t):
                rowh[fld] = 2 * int(image.group(1)) + int(image.group(2))
                add(tname, key + '.ItemHeight', str(rowh[fld]), 'System.Int32, mscorlib')
            if not secret and TEXTTYPES.search(ty.split('.')[-1]) and not re.search(r'\.' + re.escape(fld) + r'\.Text\s*=', t):
                add(tname, key + '.Text', TEXTS.get((tname, key)) or humanize(key))
            # layout the designer leaves to the resources: bars at their edge, the tab area filling the rest
            short, low = ty.split('.')[-1], key.lower()
            dock = None
            if short == 'ToolBarContainer':
                # a container that holds the menu bar and toolbars sits on top, whatever its name says
                holds = re.search(r'\.' + re.escape(fld) + r'\.Controls\.Add\(', t)
                dock = 'Top' if holds else next((s.capitalize() for s in ('top', 'bottom', 'left', 'right') if s in low or low == 'dock' + s[0]), None)
            elif short == 'StatusBar':
                dock = 'Bottom'
            elif short == 'TabbedGroups':
                dock = 'Fill'
            if dock and not re.search(r'\.' + re.escape(fld) + r'\.Dock\s*=', t):
                add(tname, key + '.Dock', dock, 'System.Windows.Forms.DockStyle, System.Windows.Forms')
            # wizard pages the designer leaves unnamed take their field's name, which the page events compare
            if short == 'WizardPage' and not re.search(r'\.' + re.escape(fld) + r'\.Name\s*=', t):
                add(tname, key + '.Name', fld)
        # controls the designer places nowhere: stacked down their parent, so a dialog is usable
        applied = dict((o.split('.')[-1], k) for o, k, h in applies(t))
        # a parent's children: added to its controls (a split container's to one of its panels), its items or its groups
        parents = {}
        # (also where the designer leaves out "this.", and where the code moves a control into a panel, which counts in its size)
        for a in re.finditer(r'(?:\b(?:this\.)?(\w+(?:\.Panel[12])?)\.)?\bControls\.Add\(\s*(?:\(\s*Control\s*\)\s*)?(?:this\.)?(\w+)\s*\)',
                             t + ''.join(src[x] for x in typefiles.get(tname, ()) if x != f)):
            p = '$this' if a.group(1) in (None, 'this') else a.group(1)
            if a.group(2) in applied and (p == '$this' or p.split('.')[0] in applied) and a.group(2) not in parents.get(p, []):
                parents.setdefault(p, []).append(a.group(2))
        for a in re.finditer(r'this\.(\w+)\.(?:Items|Expandos)\.AddRange\(\s*new\s+[\w.]*\b(?:Control|Expando)\[\]\s*\{([^}]*)\}', t):
            parents.setdefault(a.group(1), []).extend(re.findall(r'this\.(\w+)', a.group(2)))
        # a control the code hands to a tab page is laid out by the page
        paged = set(re.findall(r'\bTabPage\([^;]*,\s*(?:this\.)?(\w+)\s*\)\s*;', t))
        d = entries.get((typens[tname][0], tname), {})
        def placed(fld):
            key = applied.get(fld)
            return key is None or key + '.Dock' in d or re.search(r'\.' + re.escape(fld) + r'\.(Dock|Location|Size|Bounds)\s*=', t)
        def listlike(ty):
            ty = ty.split('.')[-1]
            return re.search(r'(List|Tree|Grid|View|Box)$', ty) and ty not in ('ComboBox', 'CheckBox', 'TextBox', 'PictureBox', 'GroupBox')
        def view(ty):
            ty = ty.split('.')[-1]
            return listlike(ty) or any(re.search(r'class\s+' + ty + r'\s*:\s*(System\.Windows\.Forms\.)?UserControl\b', src[x]) for x in typefiles.get(ty, ()))
        def dockto(fld, side, size=None):
            add(tname, applied[fld] + '.Dock', side, 'System.Windows.Forms.DockStyle, System.Windows.Forms')
            if size:
                add(tname, applied[fld] + '.Size', size, 'System.Drawing.Size, System.Drawing')
        # a panel of buttons only is a button bar along its parent's bottom, its buttons side by side
        bars = [p for p, kids in parents.items() if ft.get(p, '').split('.')[-1] == 'Panel' and not placed(p)
                and all(ft.get(k, '').endswith('Button') and not placed(k) for k in kids)]
        for p in bars:
            dockto(p, 'Bottom', '400, 40')
            for i, k in enumerate(parents[p]):
                add(tname, applied[k] + '.Location', '%d, 8' % (12 + 100 * i), 'System.Drawing.Point, System.Drawing')
                add(tname, applied[k] + '.Size', '88, 24', 'System.Drawing.Size, System.Drawing')
        # a list in a table's cell fills the cell
        for a in re.finditer(r'this\.\w+\.Controls\.Add\(\s*this\.(\w+)\s*,\s*\d+\s*,\s*\d+\s*\)', t):
            if listlike(ft.get(a.group(1), '')) and not placed(a.group(1)):
                dockto(a.group(1), 'Fill')
        # a table whose cells the designer fills, its rows and columns left to the resources: the rows and
        # columns that hold a list share the room left, a column of labels alone is as wide as they are,
        # the others share the width; each cell's place and span are written too, as the designer does
        for tbl in sorted(set(re.findall(r'this\.(\w+)\.Controls\.Add\(\s*this\.\w+\s*,\s*\d+\s*,\s*\d+\s*\)', t))):
            if ft.get(tbl, '').split('.')[-1] != 'TableLayoutPanel' or tbl not in applied:
                continue
            spans = dict(((k, w), int(n)) for w, k, n in re.findall(r'this\.' + tbl + r'\.Set(Column|Row)Span\(\s*this\.(\w+)\s*,\s*(\d+)\s*\)', t))
            cells = [(k, int(c), int(r), spans.get((k, 'Column'), 1), spans.get((k, 'Row'), 1))
                     for k, c, r in re.findall(r'this\.' + tbl + r'\.Controls\.Add\(\s*this\.(\w+)\s*,\s*(\d+)\s*,\s*(\d+)\s*\)', t)]
            def styles(grows):
                share = '%g' % round(100.0 / max(1, grows.count(True)), 2)
                return ','.join('Percent,' + share if g else 'AutoSize,0' for g in grows)
            ncols = max(c + cs for k, c, r, cs, rs in cells)
            nrows = max(r + rs for k, c, r, cs, rs in cells)
            cols = styles([any(ft.get(k, '').split('.')[-1] != 'Label' for k, c, r, cs, rs in cells if c == i and cs == 1) for i in range(ncols)])
            rows = styles([any(listlike(ft.get(k, '')) for k, c, r, cs, rs in cells if r <= i < r + rs) for i in range(nrows)])
            for k, c, r, cs, rs in cells:
                # labels and option buttons as wide as their text, a text box across its cells, as the designer leaves them
                short = ft.get(k, '').split('.')[-1]
                if k in applied and short in ('Label', 'RadioButton', 'CheckBox') and not re.search(r'\.' + k + r'\.AutoSize\s*=', t):
                    add(tname, applied[k] + '.AutoSize', 'True', 'System.Boolean, mscorlib')
                elif k in applied and short == 'TextBox' and not placed(k):
                    dockto(k, 'Fill')
            controls = ''.join('<Control Name="%s" Row="%d" RowSpan="%d" Column="%d" ColumnSpan="%d" />' % (k, r, rs, c, cs) for k, c, r, cs, rs in cells)
            xml = ('<?xml version="1.0" encoding="utf-16"?><TableLayoutSettings><Controls>%s</Controls>'
                   '<Columns Styles="%s" /><Rows Styles="%s" /></TableLayoutSettings>' % (controls, cols, rows))
            # binary-serialized, the one form of these settings that Mono's table takes from the resources
            add(tname, applied[tbl] + '.LayoutSettings', blob(('System.Windows.Forms.TableLayoutSettings', WF, [('SerializedString', xml)])), 'BLOB')
        def kind(fld):
            return 'SplitterPanel' if '.Panel' in fld else ft.get(fld, '').split('.')[-1]
        barlike = lambda fld: re.search(r'(ToolBar|MenuBar|ToolBarContainer|StatusBar|Splitter)$', ft.get(fld, ''))
        for parent, kids in parents.items():
            if ft.get(parent, '').split('.')[-1] in ('TabControl', 'SplitContainer', 'TabbedGroups', 'ToolBarContainer', 'TaskPane'):
                continue
            free = [k for k in kids if not placed(k) and k not in paged and not barlike(k)]
            sides = {}
            split = [i for i, k in enumerate(kids) if ft.get(k, '').endswith('Splitter')]
            filled = [k for k in kids if d.get(applied.get(k, '') + '.Dock', ('',))[0] == 'Fill']
            if split and 0 < split[0] < len(kids) - 1:
                sides = {kids[split[0] - 1]: 'Fill', kids[split[0] + 1]: 'Right'}
            elif len(free) == 1 and filled and listlike(ft.get(free[0], '')) and kids.index(free[0]) > kids.index(filled[0]):
                # beside a control that fills the parent, docked first so that the fill takes the rest
                sides = {free[0]: 'Right'}
            elif len(free) == 1 and not (kind(free[0]) == 'GroupBox' and free[0] in parents):
                # one control fills its parent, but a group of controls, which cannot scroll, keeps its size
                sides = {free[0]: 'Fill'}
            elif len(free) > 1 and all(ft.get(k, '').split('.')[-1] == 'Panel' and len(parents.get(k, [])) == 1
                                       and view(ft.get(parents[k][0], '')) for k in free):
                # panels of one view each are pages the code shows one at a time: each fills the parent
                sides = dict((k, 'Fill') for k in free)
            elif len(free) > 1 and view(ft.get(free[0], '')) and all(ft.get(k, '').endswith('Button') for k in free[1:]):
                # one view with its buttons after it: the buttons along the bottom, the view filling the rest
                sides = dict([(free[0], 'Fill')] + [(k, 'Bottom') for k in free[1:]])
            for k, v in sides.items():
                if k in free:
                    dockto(k, v, '300, 300' if v == 'Right' else None)
        # a split container whose second panel holds tabs (messages under a text) lies across, the text taking the height
        for split in set(p.split('.')[0] for p in parents if p.endswith('.Panel2')):
            if [kind(k) for k in parents[split + '.Panel2']] == ['TabControl'] and split in applied \
                    and not re.search(r'\.' + split + r'\.(Orientation|FixedPanel)\s*=', t):
                add(tname, applied[split] + '.Orientation', 'Horizontal', 'System.Windows.Forms.Orientation, System.Windows.Forms')
                add(tname, applied[split] + '.FixedPanel', 'Panel2', 'System.Windows.Forms.FixedPanel, System.Windows.Forms')
                add(tname, applied[split] + '.SplitterDistance', '25', 'System.Int32, mscorlib')
        # what is left is stacked down its parent in one column; a parent that the designer does not size is made as
        # large as what it holds, one that it docks or sizes scrolls; a key that two controls share keeps one place
        def point(key, prop):
            v = d.get(key + '.' + prop)
            return tuple(int(n) for n in v[0].split(',')) if v else None
        need, stacked = {}, set()
        # a column is 200 pixels wide; narrower in the groups of a task pane, which sits beside the main area
        above = dict((k, p) for p, ks in parents.items() for k in ks)
        def column(fld):
            while fld in above and kind(fld) != 'Expando':
                fld = above[fld]
            return 150 if kind(fld) == 'Expando' else 200
        def size(fld):
            ty = kind(fld)
            if fld in parents and ty not in ('TabControl', 'SplitContainer', 'TabbedGroups', 'ToolBarContainer') and stack(fld)[0]:
                return stack(fld)
            if typesize.get(ty, (0, 0))[0]:
                return typesize[ty]
            if ty == 'TabControl':
                # as large as its largest page under the tabs
                pages = [stack(k) for k in parents.get(fld, [])]
                return (max([w for w, h in pages] + [column(fld) + 24]) + 8, max([h for w, h in pages] + [200]) + 30)
            # a list, or a container filled by the code, gets room for a few rows (three of an owner-drawn list)
            return (column(fld), 240 if ty == 'TableLayoutPanel' else 3 * rowh[fld] + 4 if fld in rowh
                    else 120 if listlike(ty) or view(ty) or ty in ('Panel', 'GroupBox', 'FlowLayoutPanel')
                    else 45 if ty == 'TrackBar' else 24)
        def stack(parent):
            if parent in need:
                return need[parent]
            need[parent] = (0, 0)
            own = kind(parent)
            kids = parents.get(parent, [])
            def side(fld):
                coded = re.search(r'\.' + re.escape(fld) + r'\.Dock\s*=\s*[\w.]*\.(\w+)', t)
                return d[applied[fld] + '.Dock'][0] if applied.get(fld, '') + '.Dock' in d else coded and coded.group(1)
            # a docked control takes its room beside, above or below what is stacked; the stack starts under those on top
            docked = [k for k in kids if placed(k) or k in paged or barlike(k)]
            room = dict((k, (28, 28) if barlike(k) else size(k)) for k in docked if side(k) in ('Left', 'Right', 'Top', 'Bottom', 'Fill'))
            besides = sum(room[k][0] for k in room if side(k) in ('Left', 'Right'))
            across = max([room[k][0] for k in room if side(k) not in ('Left', 'Right')] + [0])
            tops = sum(room[k][1] for k in room if side(k) == 'Top')
            others = sum(room[k][1] for k in room if side(k) in ('Bottom', 'Fill'))
            y = (12 if parent == '$this' else 33 if own == 'Expando' else 20) + tops
            top, right, bottom, x, width = y, 0, 0, 12, 0
            # in a window's own parts (not in a docked panel or a task pane, whose width is not the window's) a stack
            # taller than 400 pixels goes on in a new column beside it
            wrap = isform and column(parent) == 200 and (parent == '$this' or own.endswith('WizardPage') or not placed(parent))
            # controls whose key another parent has placed already keep that place; the rest go round them
            held = [k for k in kids if k not in docked and point(applied[k], 'Location') and point(applied[k], 'Size')]
            taken = [point(applied[k], 'Location') + point(applied[k], 'Size') for k in held]
            # and the others of their kind come next to them, in the order of their keys
            alike = sorted((k for k in kids if k not in held and k not in docked and kind(k) in set(map(kind, held))), key=lambda k: applied[k])
            for fld in alike + [k for k in kids if k not in alike]:
                if fld in docked:
                    if fld in parents:
                        stack(fld)
                    continue
                key, (w, h) = applied[fld], size(fld)
                if own == 'TaskPane':
                    # the pane stacks its groups itself, each across the pane and as high as it is made
                    if not re.search(r'\.' + re.escape(fld) + r'\.ExpandedHeight\s*=', t):
                        add(tname, key + '.ExpandedHeight', str(h), 'System.Int32, mscorlib')
                    add(tname, key + '.Size', '%d, %d' % (w, h), 'System.Drawing.Size, System.Drawing')
                    continue
                if wrap and y > top and y + h > top + 400:
                    x, y, width = x + width + 12, top, 0
                while point(key, 'Location') is None:
                    hit = [ty + th + 4 for tx, ty, tw, th in taken if x < tx + tw and tx < x + w and y < ty + th and ty < y + h]
                    if not hit:
                        break
                    y = max(hit)
                add(tname, key + '.Location', '%d, %d' % (x, y), 'System.Drawing.Point, System.Drawing')
                add(tname, key + '.Size', '%d, %d' % (w, h), 'System.Drawing.Size, System.Drawing')
                (x0, y0), (w, h) = point(key, 'Location'), point(key, 'Size')
                right, bottom, y, width = max(right, x0 + w), max(bottom, y0 + h), max(y, y0 + h + 4), max(width, w)
            if right:
                stacked.add(parent)
            if not right and room and set(map(side, room)) == {'Fill'} and own == 'Panel':
                # a plain panel that one control fills is as large as that control
                need[parent] = tuple(map(max, zip(*room.values())))
            elif right or room:
                need[parent] = (max(right + 12, across + 8, column(parent) + 24) + besides, max(bottom + 12, top) + others)
            key = applied.get('this' if parent == '$this' else parent)
            designed = key is None or (parent == '$this' and re.search(r'this\.(Client)?Size\s*=', decl)) or \
                (parent != '$this' and (placed(parent) or re.search(r'\.' + re.escape(parent) + r'\.ExpandedHeight\s*=', t)))
            if right and key and (designed or own.endswith('WizardPage')) and own not in ('GroupBox', 'TabControl'):
                add(tname, key + '.AutoScroll', 'True', 'System.Boolean, mscorlib')
            return need[parent]
        for parent in list(parents):
            stack(parent)
        # a wizard holds its largest page under its header (60) and over its buttons (40)
        pages = [need[k] for k in parents if kind(k) == 'WizardPage' and need.get(k, (0, 0))[0]]
        if pages:
            need['$this'] = (max(w for w, h in pages) + 8, max(h for w, h in pages) + 108)
        if '$this' in need and 'this' in applied and need['$this'][0] and not re.search(r'this\.(Client)?Size\s*=', decl):
            least = (point(applied['this'], 'ClientSize') or (640, 480)) if isform else (150, 150)
            w, h = max(need['$this'][0], least[0]), max(need['$this'][1], least[1])
            d[applied['this'] + ('.ClientSize' if isform else '.Size')] = ('%d, %d' % (min(w, 1200), min(h, 900)), 'System.Drawing.Size, System.Drawing')
            if (not isform and '$this' in stacked) or w > 1200 or h > 900:
                add(tname, applied['this'] + '.AutoScroll', 'True', 'System.Boolean, mscorlib')
        typesize[tname] = need.get('$this', (0, 0))
        for g in re.finditer(r'\.GetString\(\s*"([^"]+)"', t):
            k = g.group(1)
            add(tname, k, humanize(k.split('.')[0]) if k.endswith('.Text') else humanize(k))
        for g in re.finditer(r'\(\s*([\w.]+)\s*\)\s*(?:\(\s*)?\w+\.GetObject\(\s*"([^"]+)"', t):
            ty, k = g.group(1).split('.')[-1], g.group(2)
            low = k.lower()
            if ty == 'bool': add(tname, k, 'True', 'System.Boolean, mscorlib')
            elif ty == 'int': add(tname, k, '0', 'System.Int32, mscorlib')
            elif ty == 'DockStyle': add(tname, k, 'Top' if 'header' in low else 'Bottom' if ('trailer' in low or 'footer' in low) else 'Fill', 'System.Windows.Forms.DockStyle, System.Windows.Forms')
            elif ty == 'Point': add(tname, k, '0, 0', 'System.Drawing.Point, System.Drawing')
            elif ty == 'ImageListStreamer':
                il = k.rsplit('.', 1)[0]
                idx = [int(x) for x in re.findall(r'\b' + re.escape(il) + r'\.Images\.SetKeyName\(\s*(\d+)', t)]
                add(tname, k, imagelist_blob(max(idx) + 1 if idx else 0), 'BLOB')
            elif ty == 'Size': add(tname, k, '400, 60' if 'header' in low else '400, 40' if 'trailer' in low else '100, 100', 'System.Drawing.Size, System.Drawing')
            elif ty in BLOBS:
                # a list's groups take, in order, the names the code looks them up by
                names = re.findall(r'\b' + re.escape(k.split('.')[0]) + r'\.Groups\["([^"]+)"\]', t)
                names = sorted(set(names), key=names.index)
                i = int(re.sub(r'\D', '', k.rsplit('.', 1)[1]) or 0)
                add(tname, k, blob(BLOBS[ty](names[i] if i < len(names) else '')), 'BLOB')
# 2. string lookups through RMManager with plain keys
rm1 = re.compile(r'RMManager\.GetString\(\s*(typeof\s*\(\s*([\w.]+)\s*\)|(?:this\.|base\.)?GetType\s*\(\s*\))\s*,\s*"([^"]+)"')
rm2 = re.compile(r'RMManager\.Instance\[\s*(typeof\s*\(\s*([\w.]+)\s*\)|(?:this\.)?GetType\s*\(\s*\))\s*\]\.GetString\(\s*"([^"]+)"')
# a key named by an enum member's name (StringTable.eStrings.X.ToString()), with the text its name does not give
rm3 = re.compile(r'RMManager\.GetString\(\s*(typeof\s*\(\s*([\w.]+)\s*\)|(?:this\.|base\.)?GetType\s*\(\s*\))\s*,\s*[\w.]*\beStrings\.(\w+)\.ToString\(\s*\)')
NAMED = {'ColumnHeading_Name': 'Name', 'WindowTitle_OpenProperties': 'Properties'}
for f, t in src.items():
    for rx in (rm1, rm2, rm3):
        for m in rx.finditer(t):
            tname = m.group(2).split('.')[-1] if m.group(2) else enclosing(t, m.start())
            if tname: add(tname, m.group(3), NAMED.get(m.group(3)) or humanize(m.group(3)))
# 3. strongly typed resource classes: values from the Designer comments
for f, t in src.items():
    m = re.search(r'new global::System\.Resources\.ResourceManager\("([\w.]+)"', t)
    if not m: continue
    full = m.group(1); ns, tname = full.rsplit('.', 1)
    for p in re.finditer(r'Looks up a localized string similar to (.*?)\.?\s*\n\s*///\s*</summary>\s*\n\s*internal static string (\w+)', t, re.S):
        val = html.unescape(re.sub(r'\s*\n\s*///\s*', '\n', p.group(1)))
        add(tname, p.group(2), val, ns=ns)
    for p in re.finditer(r'internal static string (\w+)', t):
        add(tname, p.group(1), humanize(p.group(1)), ns=ns)
# 4. a resource class whose base name the code hides: its set is embedded under the name the code asks for
hidden = {}
for f, t in src.items():
    m = re.search(r'new global::System\.Resources\.ResourceManager\(Demeanor\.StringEncryptor\.\w+\("([^"]+)"\), typeof\((\w+)\)', t)
    if m:
        hidden[m.group(2)] = m.group(1)
for tname in hidden:
    for f in typefiles.get(tname, ()):
        for g in re.finditer(r'\.GetString\(\s*"([^"]+)"', src[f]):
            add(tname, g.group(1), humanize(g.group(1)))
# 5. a key that the part's strongly typed resource class gives a value takes that value everywhere in the part
part_values = {}
for (ns, tname), d in entries.items():
    f = homes[(ns, tname)]
    if re.search(r'new global::System\.Resources\.ResourceManager\("', src.get(typens.get(tname, ('', ''))[1], '')):
        part = os.path.relpath(f, ROOT).split(os.sep)[0]
        for k, (v, ta) in d.items():
            part_values.setdefault(part, {})[k] = v
for (ns, tname), d in entries.items():
    part = os.path.relpath(homes[(ns, tname)], ROOT).split(os.sep)[0]
    for k in d:
        if k in part_values.get(part, {}) and d[k][1] is None:
            d[k] = (part_values[part][k], None)
# 6. a text the code puts before a file dialog's "(*.ext)|*.ext" is a plain description of those files
FILEKINDS = {'sef': 'Special effect files', 'pfx': 'Particle system files', 'ifx': 'Line particle system files',
             'lfx': 'Lightning files', 'bfx': 'Beam files', 'bbx': 'Billboard files', 'tfx': 'Trail files'}
for f, t in src.items():
    part = os.path.relpath(f, ROOT).split(os.sep)[0]
    for m in re.finditer(r'GetString\([^;]*?"(\w+)"\)\s*\+\s*"\(\*\.(\w+)(;)?', t):
        desc = 'Visual effect files' if m.group(3) else FILEKINDS.get(m.group(2))
        for (ns, tname), d in entries.items():
            if desc and m.group(1) in d and os.path.relpath(homes[(ns, tname)], ROOT).split(os.sep)[0] == part:
                d[m.group(1)] = (desc + ' ', None)
# 7. a text the code formats with values holds their placeholders {0}, {1}... as the call supplies them
MESSAGES = {
    'ES_VerifierPlugin_Verify_MessageBox': 'The verify stopped on an error: {0}',
    'ES_VerifierPlugin_TestZeroByteGFFS_MessageBox': 'Empty (zero-byte) resource: {0}',
    'ES_VerifierPlugin_TestStartLocation_MessageBox': 'Start location check failed: {0}',
    'ES_VerifierPlugin_TestJournalUniqueEntryIDs_MessageBox': 'Journal entry ID {0} is used twice in its category: {1}',
    'ES_VerifierPlugin_TestJournalUniqueEntryIDs_MessageBox2': 'Journal entry ID check failed: {0}',
    'ES_VerifierPlugin_TestTriggerEncounterData_MessageBox': 'Trigger {0} ({1}) in area {2} has fewer than three points',
    'ES_VerifierPlugin_TestTriggerEncounterData_MessageBox2': 'Encounter {0} ({1}) in area {2} has fewer than three points',
    'ES_VerifierPlugin_TestTriggerEncounterData_MessageBox3': 'Trigger and encounter check failed: {0}',
    'ES_VerifierPlugin_TestOrphanedCompiledScripts_MessageBox': 'Compiled script {0} has no script source',
    'ES_VerifierPlugin_TestOrphanedCompiledScripts_MessageBox2': 'Script debug file {0} has no script source',
    'ES_VerifierPlugin_TestOrphanedCompiledScripts_MessageBox3': 'Orphaned compiled script check failed: {0}',
    'ES_VerifierPlugin_TestCompileAllScripts_MessageBox': 'Script {0} did not compile: ',
    'ES_VerifierPlugin_TestCompileAllScripts_MessageBox2': 'Script compile check failed: {0}',
    'ES_VerifierPlugin_TestAllConversationJournalEntries_MessageBox': 'Conversation journal check failed: {0}',
    'ES_TestConversationNodeJournalEntry_NoEntry': 'Conversation {0}, line "{1}": quest {2} has no entry {3}',
    'ES_TestConversationNodeJournalEntry_NoCategory': 'Conversation {0}, line "{1}": no journal category for quest {2} (entry {3})',
    'ES_VerifierPlugin_TestAllConversationNodeParameters_MessageBox': 'Conversation parameter check failed: {0}',
    'ES_VerifierPlugin_TestConversationParameterCollection_sResult': 'Conversation {0}: script {1} is given {2} parameters but takes {3}, on line "{4}"',
    'ES_VerifierPlugin_TestConversationParameterCollection_sResult2': 'Parameter {0} in conversation {1}, script {2}, is {3} but the script takes {4}',
    'ES_VerifierPlugin_TestValidSoundSet_MessageBox': 'Creature blueprint {0} has no valid sound set',
    'ES_VerifierPlugin_TestValidSoundSet_MessageBox2': 'Creature {0} in area {1} has no valid sound set',
    'ES_VerifierPlugin_TestValidSoundSet_MessageBox3': 'Sound set check failed: {0}',
    'ES_VerifierPlugin_TestValidInstanceLocation_MessageBox': 'Creature {0} at {1} in area {2} is not on walkable ground',
    '@toolset_too_many_areas_body': 'At most {0} areas can be open at once. Close one to open another.',
    'UnableToInitializeDownloader': 'Unable to start the content downloader: {0}',
    'MakeStaticInventoryWarning': 'Placeable {0} has an inventory. Make it static anyway?',
    'MakeStaticInventoryWarningU': 'Placeable {0} is usable. Make it static anyway?',
    'MakeStaticUsableWarning': 'Placeable {0} is static. Make it usable anyway?',
    'MakeStaticHasInventoryWarning': 'Placeable {0} is static. Give it an inventory anyway?',
    'MonoSoundWarning': 'Sound {0} is not mono.',
    'BlueprintViewMoveError': 'The blueprint could not be moved: {0}',
    'BlueprintViewDeleteQueryText': 'Delete the {0} selected blueprints?',
    'AfterLabelEditMaxLength': 'A name can be at most {0} characters long.',
    'ExportTemplatePrompt': '{0} exists already. Overwrite it?',
    'FactionHostile': '{0} is hostile to {1}',
    'FactionAllied': '{0} is friendly to {1}',
    'FactionNeutral': '{0} is neutral to {1}',
    'String_EndOfDialog': '{0} [end of conversation]',
    'String_EmptyLine': '{0} [empty line]',
    'cfunableToFindTerrainTexture': 'Terrain texture {0} was found neither in {1} nor in {2}',
    'TargetFileIsReadOnly': 'The file {0} is read-only.',
    'CompileCompleteNoErrors': 'Compiled without errors into {0}',
    '_NWN2_UI_CONVERT_TO_PLACEABLE_OBJECTS_CONVERTED_': '{0} objects converted to placeables.',
    '_NWN2_UI_CONVERT_TO_ENVIRONMENT_CONVERTED_': '{0} objects converted to environment objects.',
    '_NWN2_UI_RUN_FROM_WAYPOINT_INVALID_TAG_': 'The waypoint tag {0} may not hold spaces, dots, tabs or line breaks.',
    '_NWN2_UI_RUN_FROM_WAYPOINT_DUPLICATE_TAG_': 'Another waypoint has the tag {0}.',
    'TransitionToMultiple': 'Link the {0} selected transitions to {1}?',
    'STR_MSG_MEMORIZED_SPELL_QUESTION': 'Memorize the changed spells of {0}?',
    'ReplaceDoneText': '{0} replacements made.',
    'IDS_IMPORT_RESOURCE_DUP_NAME1': 'The module already holds {0}. Replace it?',
    'Message_This_area_s_type_is_not_saveable': 'Script {0} has no file to be saved to.',
    'Description_NWN2Toolset_NWN2Data_NWN2ModuleInformation_HakMessage2': 'Hak file not found in {0}',
    'Error_TagAlreadyInUse': 'The tag {0} is already in use.',
    'ERR_SOME_PLUGINS_DID_NOT_LOAD': 'Some plug-ins did not load:{0}',
}
def callargs(t, i):
    """The top-level arguments of the call whose '(' is at t[i]."""
    depth, cur, out, quote = 0, '', [], None
    for c in t[i:]:
        if quote:
            quote = None if c == quote and cur[-1:] != '\\' else quote
        elif c in '"\'':
            quote = c
        elif c in '([{':
            depth += 1
            if depth == 1: continue
        elif c in ')]}':
            depth -= 1
            if depth == 0: return out + [cur.strip()]
        elif c == ',' and depth == 1:
            out.append(cur.strip()); cur = ''; continue
        cur += c
    return out
lookup = r'RMManager\.GetString\(\s*(?:typeof\s*\(\s*([\w.]+)\s*\)|(?:this\.)?GetType\s*\(\s*\))\s*,\s*(@?)"((?:[^"]|"")+)"\s*\)'
for f, t in src.items():
    part = os.path.relpath(f, ROOT).split(os.sep)[0]
    for m in re.finditer(r'\b[Ss]tring\.Format\s*\(', t):
        a = callargs(t, m.end() - 1)
        g = re.fullmatch(r'(?:OEILocalization\.)?' + lookup, a[0])
        if not g and re.fullmatch(r'\w+', a[0]):
            # a local that holds the text, looked up in the lines before the call
            g = ([None] + list(re.finditer(r'\b' + a[0] + r'\s*=\s*(?:OEILocalization\.)?' + lookup, t[:m.start()])))[-1]
        if not g: continue
        key = g.group(3).replace('""', '"') if g.group(2) else g.group(3)
        holes = ['{%d}' % i for i in range(len(a) - 1)]
        if all(h in key for h in holes): continue  # the key is the text itself
        text = MESSAGES[key]
        assert all(h in text for h in holes), key
        add(g.group(1).split('.')[-1] if g.group(1) else enclosing(t, m.start()), key, text)
        for (ns, tname), d in entries.items():
            if key in d and os.path.relpath(homes[(ns, tname)], ROOT).split(os.sep)[0] == part:
                d[key] = (text, None)
# 8. a property-grid category whose key is also the label of one of its object's rows gets a text of its own
GROUPS = {'Appearance': 'Appearance settings', 'Autosave': 'Autosaving', 'Comments': 'Notes', 'Creature': 'Creature to spawn',
          'OverlandMap': 'Overland map', 'Script': 'Script to run', 'Sound': 'Sound file'}
category = re.compile(r'OEICategory(?:Attribute)?\s*\(\s*typeof\s*\(\s*([\w.]+)\s*\)\s*,\s*\(?\s*"([^"]+)"')
bases, cats, rows = {}, {}, {}
for f, t in src.items():
    for m in re.finditer(classdecl.pattern + r'\s*:\s*([\w.]+)', t, re.M):
        bases.setdefault(m.group(1), m.group(2).split('.')[-1])
    # a public property and the attributes before it (rows the grid shows, unless not browsable)
    for m in re.finditer(r'[;{}]([^;{}]*?)\bpublic\s+(?:(?:virtual|override|new|abstract)\s+)*[\w.<>\[\],]+\s+(\w+)\s*\{', t):
        if re.search(r'Browsable(?:Attribute)?\s*\(\s*false', m.group(1)): continue
        cls = enclosing(t, m.start(2))
        rows.setdefault(cls, set()).add(m.group(2))
        for g in category.finditer(m.group(1)):
            cats.setdefault(cls, set()).add((g.group(1).split('.')[-1], g.group(2)))
def lineage(cls):
    while cls:
        yield cls
        cls = bases.get(cls)
for cls in set(cats) | set(rows):
    labels = set().union(*[rows.get(c, set()) for c in lineage(cls)])
    for c in lineage(cls):
        for tname, key in cats.get(c, ()):
            if key in labels:
                add(tname, key, GROUPS[key])
HEAD = '''<?xml version="1.0" encoding="utf-8"?>
<root>
  <resheader name="resmimetype"><value>text/microsoft-resx</value></resheader>
  <resheader name="version"><value>2.0</value></resheader>
  <resheader name="reader"><value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
  <resheader name="writer"><value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>
'''
n = 0
for (ns, tname), d in sorted(entries.items()):
    out = [HEAD]
    for key in sorted(d):
        val, tattr = d[key]
        ta = ' type="%s"' % tattr if tattr else ''
        if tattr == 'BLOB':
            out.append('  <data name="%s" mimetype="application/x-microsoft.net.object.binary.base64"><value>%s</value></data>\n' % (key, val))
            continue
        out.append('  <data name="%s"%s xml:space="preserve"><value>%s</value></data>\n' % (escape(key, {'"': '&quot;'}), ta, escape(val)))
    out.append('</root>\n')
    leaf = tname if tname in hidden else '%s.%s' % (ns, tname)
    path = os.path.join(os.path.dirname(homes[(ns, tname)]), leaf + '.resx')
    open(path, 'w', encoding='utf-8').write(''.join(out)); n += 1
print(n, 'resx files')
