"""Binary-serialized objects for .resx entries the designers read with GetObject: an object is
(class, assembly or None for mscorlib, [(member, value)]); a value is such an object, a str, None,
an int (Int32), ('i64'|'i16', n) or ('array', element class, element assembly) for an empty array."""
import struct, base64
from imagestream import lps
WF = 'System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089'
DRAWING = 'System.Drawing, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a'
SYSTEM = 'System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089'
OEI = 'OEIShared, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null'
PRIM = {'i64': (9, '<q'), 'i16': (7, '<h')}
def blob(obj):
    out, libs, ids = bytearray(b'\x00' + struct.pack('<iiii', 1, -1, 1, 0)), {}, [0]
    later = []
    def newid():
        ids[0] += 1; return ids[0]
    def lib(asm):
        if asm not in libs:
            libs[asm] = len(libs) + 100
            out.extend(b'\x0c' + struct.pack('<i', libs[asm]) + lps(asm))
        return libs[asm]
    def typeinfo(v):
        if isinstance(v, str): return b'\x01', b''
        if isinstance(v, int): return b'\x00', b'\x08'
        if v is None: return b'\x02', b''
        if v[0] in PRIM: return b'\x00', bytes([PRIM[v[0]][0]])
        if v[0] == 'array' and v[1] == 'System.Object': return b'\x05', b''
        name, asm = (v[1] + '[]', v[2]) if v[0] == 'array' else (v[0], v[1])
        return (b'\x03', lps(name)) if asm is None else (b'\x04', lps(name) + struct.pack('<i', lib(asm)))
    def write(v):
        if isinstance(v, str): out.extend(b'\x06' + struct.pack('<i', newid()) + lps(v)); return
        if isinstance(v, int): out.extend(struct.pack('<i', v)); return
        if v is None: out.extend(b'\x0a'); return
        if v[0] in PRIM: out.extend(struct.pack(PRIM[v[0]][1], v[1])); return
        if v[0] == 'array':
            elem = b''.join(typeinfo((v[1], v[2], []))) if v[1] != 'System.Object' else b'\x02'
            later.append(b'\x07' + struct.pack('<ibii', newid(), 0, 1, 0) + elem)
            out.extend(b'\x09' + struct.pack('<i', ids[0])); return
        cls, asm, members = v
        infos = [typeinfo(m) for _, m in members]
        libid = None if asm is None else lib(asm)
        out.extend((b'\x04' if asm is None else b'\x05') + struct.pack('<i', newid()) + lps(cls) + struct.pack('<i', len(members)))
        for name, _ in members: out.extend(lps(name))
        out.extend(b''.join(t for t, _ in infos) + b''.join(a for _, a in infos))
        if libid is not None: out.extend(struct.pack('<i', libid))
        for _, m in members: write(m)
    write(obj)
    out.extend(b''.join(later) + b'\x0b')
    return base64.b64encode(bytes(out)).decode()
def color_white():
    return ('System.Drawing.Color', DRAWING, [('name', None), ('value', ('i64', 0)), ('knownColor', ('i16', 164)), ('state', ('i16', 1))])
BLOBS = {
    'ListViewGroup': lambda name: ('System.Windows.Forms.ListViewGroup', WF, [('Header', name), ('Name', name),
        ('HeaderAlignment', ('System.Windows.Forms.HorizontalAlignment', WF, [('value__', 0)])), ('Tag', None), ('ListViewItemCount', 0)]),
    'StringCollection': lambda name: ('System.Collections.Specialized.StringCollection', SYSTEM, [('data',
        ('System.Collections.ArrayList', None, [('_items', ('array', 'System.Object', None)), ('_size', 0), ('_version', 0)]))]),
    'OEITintSet': lambda name: ('OEIShared.Utils.OEITintSet', OEI, [('m_cColor1', color_white()), ('m_cColor2', color_white()), ('m_cColor3', color_white())]),
    'ResourceEntryCollection': lambda name: ('OEIShared.IO.ResourceEntryCollection', OEI, [
        ('OEIGenericCollectionWithEvents`1+m_oSyncRoot', ('System.Object', None, [])),
        ('Collection`1+items', ('System.Collections.Generic.List`1[[OEIShared.IO.IResourceEntry, %s]]' % OEI, None,
            [('_items', ('array', 'OEIShared.IO.IResourceEntry', OEI)), ('_size', 0), ('_version', 0)]))]),
}
