#!/usr/bin/env python3
"""Writes the .resx files the forms and string lookups read: one per type, named <Namespace>.<Type>.resx,
beside the file that declares the type. Texts come from Designer comments, else plainly from names."""
import re, os, sys, html
sys.path.insert(0, os.path.dirname(os.path.abspath(__file__)))
from imagestream import imagelist_blob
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
         'TabPage', 'Column', 'GroupBox', 'RadioButton', 'Btn', 'Lbl', 'Chk', 'Page', 'Tab', 'Header', 'Col', 'Radio', 'Check']
def humanize(name):
    n = re.sub(r'\d+$', '', name).strip('_')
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
# 1. forms: ComponentResourceManager(typeof(T)) + ApplyResources / GetString / GetObject in the same file
crm = re.compile(r'ComponentResourceManager\(\s*typeof\s*\(\s*([\w.]+)\s*\)\s*\)')
for f, t in src.items():
    for m in crm.finditer(t):
        tname = m.group(1).split('.')[-1]
        add(tname, '$this.Text', humanize(tname))
        if re.search(r'class\s+' + tname + r'\s*:\s*(System\.Windows\.Forms\.)?Form\b', t) and not re.search(r'this\.(Client)?Size\s*=', t):
            add(tname, '$this.ClientSize', '1024, 700' if tname.endswith('MainForm') else '640, 480', 'System.Drawing.Size, System.Drawing')
        ft = fieldtypes(tname)
        for a in re.finditer(r'\.ApplyResources\(\s*([\w.]+)\s*,\s*"([^"]+)"', t):
            obj, key = a.group(1), a.group(2)
            fld = obj.split('.')[-1]
            ty = ft.get(fld, '')
            if key == '$this': continue
            if TEXTTYPES.search(ty.split('.')[-1]) and not re.search(r'\.' + re.escape(fld) + r'\.Text\s*=', t):
                add(tname, key + '.Text', humanize(key))
            # layout the designer leaves to the resources: bars at their edge, the tab area filling the rest
            short, low = ty.split('.')[-1], key.lower()
            dock = None
            if short == 'ToolBarContainer':
                # a container that holds the menu bar and toolbars sits on top, whatever its name says
                holds = re.search(r'\.' + re.escape(fld) + r'\.Controls\.Add\(', t)
                dock = 'Top' if holds else next((s.capitalize() for s in ('top', 'bottom', 'left', 'right') if s in low), None)
            elif short == 'StatusBar':
                dock = 'Bottom'
            elif short == 'TabbedGroups':
                dock = 'Fill'
            if dock and not re.search(r'\.' + re.escape(fld) + r'\.Dock\s*=', t):
                add(tname, key + '.Dock', dock, 'System.Windows.Forms.DockStyle, System.Windows.Forms')
        # controls the designer places nowhere: stacked down their parent, so a dialog is usable
        applied = dict((a.group(1).split('.')[-1], a.group(2)) for a in re.finditer(r'\.ApplyResources\(\s*([\w.]+)\s*,\s*"([^"]+)"', t))
        parents = {}
        for a in re.finditer(r'this\.(?:(\w+)\.)?Controls\.Add\(\s*this\.(\w+)\s*\)', t):
            parents.setdefault(a.group(1) or '$this', []).append(a.group(2))
        def placed(fld):
            key = applied.get(fld)
            d = entries.get((typens[tname][0], tname), {})
            return key is None or key + '.Dock' in d or re.search(r'\.' + re.escape(fld) + r'\.(Dock|Location|Size|Bounds)\s*=', t)
        def height(fld):
            ty = ft.get(fld, '').split('.')[-1]
            if ty in ('GroupBox', 'Panel', 'FlowPanel', 'TabControl', 'UserControl'):
                return 40 + sum(height(c) + 4 for c in parents.get(fld, []) if not placed(c))
            if re.search(r'(List|Tree|Grid|View|Box)$', ty) and ty not in ('ComboBox', 'CheckBox', 'TextBox', 'PictureBox', 'GroupBox'):
                return 120
            return 24
        for parent, kids in parents.items():
            if ft.get(parent, '').split('.')[-1] in ('TabControl', 'SplitContainer', 'TabbedGroups', 'ToolBarContainer'):
                continue
            free = [k for k in kids if not placed(k) and not re.search(r'(ToolBar|MenuBar|ToolBarContainer|StatusBar|Splitter)$', ft.get(k, ''))]
            dock = {}
            split = [i for i, k in enumerate(kids) if ft.get(k, '').endswith('Splitter')]
            if split and 0 < split[0] < len(kids) - 1:
                dock = {kids[split[0] - 1]: 'Fill', kids[split[0] + 1]: 'Right'}
            elif len(free) == 1:
                dock = {free[0]: 'Fill'}
            for k, v in dock.items():
                if k in free:
                    add(tname, applied[k] + '.Dock', v, 'System.Windows.Forms.DockStyle, System.Windows.Forms')
                    if v == 'Right':
                        add(tname, applied[k] + '.Size', '300, 300', 'System.Drawing.Size, System.Drawing')
            y = 12 if parent == '$this' else 20
            for fld in kids:
                if placed(fld) or re.search(r'(ToolBar|MenuBar|ToolBarContainer|StatusBar|Splitter)$', ft.get(fld, '')):
                    continue
                key, h = applied[fld], height(fld)
                add(tname, key + '.Location', '12, %d' % y, 'System.Drawing.Point, System.Drawing')
                add(tname, key + '.Size', '%d, %d' % (360 if parents.get(fld) else 240, h), 'System.Drawing.Size, System.Drawing')
                y += h + 4
        for g in re.finditer(r'\.GetString\(\s*"([^"]+)"', t):
            k = g.group(1)
            add(tname, k, humanize(k.split('.')[0]) if k.endswith('.Text') else humanize(k))
        for g in re.finditer(r'\(\(([\w.]+)\)\(\w+\.GetObject\(\s*"([^"]+)"', t):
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
# 2. string lookups through RMManager with plain keys
rm1 = re.compile(r'RMManager\.GetString\(\s*(typeof\s*\(\s*([\w.]+)\s*\)|(?:this\.|base\.)?GetType\s*\(\s*\))\s*,\s*"([^"]+)"')
rm2 = re.compile(r'RMManager\.Instance\[\s*(typeof\s*\(\s*([\w.]+)\s*\)|(?:this\.)?GetType\s*\(\s*\))\s*\]\.GetString\(\s*"([^"]+)"')
for f, t in src.items():
    for rx in (rm1, rm2):
        for m in rx.finditer(t):
            tname = m.group(2).split('.')[-1] if m.group(2) else enclosing(t, m.start())
            if tname: add(tname, m.group(3), humanize(m.group(3)))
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
