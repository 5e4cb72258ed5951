import struct, base64, math
def lps(s):
    b = s.encode('utf-8'); n = len(b); out = bytearray()
    while True:
        c = n & 0x7f; n >>= 7
        out.append(c | (0x80 if n else 0))
        if not n: break
    return bytes(out) + b
def bmp(w, h, bpp):
    stride = ((w * bpp + 31) // 32) * 4
    pal = b'\x00\x00\x00\x00\xff\xff\xff\x00' if bpp == 1 else b''
    pix = (b'\x00' if bpp != 1 else b'\xff') * (stride * h)
    info = struct.pack('<IiiHHIIiiII', 40, w, h, 1, bpp, 0, len(pix), 0, 0, 2 if bpp == 1 else 0, 0)
    off = 14 + len(info) + len(pal)
    return b'BM' + struct.pack('<IHHI', off, 0, 0, off) + info + pal + pix
def imagelist_blob(n, cx=16, cy=16):
    rows = max(1, math.ceil(n / 4))
    raw = struct.pack('<HHHHHHHIH4h', 0x4c49, 0x101, n, n, 4, cx, cy, 0xffffffff, 0x00fe, -1, -1, -1, -1)
    raw += bmp(4 * cx, rows * cy, 24) + bmp(4 * cx, rows * cy, 1)
    rle = bytearray(b'MSFt'); i = 0
    while i < len(raw):
        j = i
        while j < len(raw) and j - i < 255 and raw[j] == raw[i]: j += 1
        rle += bytes([j - i, raw[i]]); i = j
    rle = bytes(rle)
    rec = b'\x00' + struct.pack('<iiii', 1, -1, 1, 0)
    rec += b'\x0c' + struct.pack('<i', 2) + lps('System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089')
    rec += b'\x05' + struct.pack('<i', 1) + lps('System.Windows.Forms.ImageListStreamer') + struct.pack('<i', 1) + lps('Data') + b'\x07\x02' + struct.pack('<i', 2)
    rec += b'\x09' + struct.pack('<i', 3) + b'\x0f' + struct.pack('<ii', 3, len(rle)) + b'\x02' + rle + b'\x0b'
    return base64.b64encode(rec).decode()
if __name__ == '__main__':
    import sys; print(imagelist_blob(int(sys.argv[1])))
