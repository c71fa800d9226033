/*
 * Produces a package part holding one font's data, read through GDI from SourceFont. The
 * constructor fixes Key and builds FileId from it, so FileName and the header mask key stay tied
 * to the same GUID for the part's lifetime. SaveFontPackage reads the whole font, passes it to
 * CreateFontPackage with the allocation callbacks below, masks the first 32 bytes of the font data
 * and writes it to the export's path plus FileName. RegisterChar gives each distinct character the
 * next sequential index in charMap.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using FastReport.Utils;
namespace EmbeddedFonts
{internal partial class FontPart : PackagePart
{private Hashtable charMap;
private bool firstBlock;
public Font SourceFont;
public Guid Key;
public string FileId;
[System.Runtime.InteropServices.DllImport("Gdi32.dll", EntryPoint = "SelectObject")]
private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hObject);
[System.Runtime.InteropServices.DllImport("Gdi32.dll", EntryPoint = "DeleteObject")]
private static extern IntPtr DeleteObject(IntPtr hObject);
[System.Runtime.InteropServices.DllImport("Gdi32.dll", EntryPoint = "GetFontData", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
private static extern uint GetFontData(IntPtr hdc, uint table, uint offset, [System.Runtime.InteropServices.InAttribute]
[System.Runtime.InteropServices.OutAttribute]
byte[] buffer, uint length);
[System.Runtime.InteropServices.DllImport("Gdi32.dll", EntryPoint = "GetFontData", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
private static extern uint GetFontDataLength(IntPtr hdc, uint table, uint offset, [System.Runtime.InteropServices.InAttribute]
[System.Runtime.InteropServices.OutAttribute]
IntPtr buffer, uint length);
[System.Runtime.InteropServices.DllImport("T2embed.dll", EntryPoint = "TTEmbedFont", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
internal static extern uint TTEmbedFont(IntPtr hdc, EmbedFlags flags, SubsetFormat charSet, out EmbedMode privStatus, out uint status, WriteEmbedCallback writeToStream, FileStream stream, IntPtr charCodes, ushort charCodeCount, ushort language, EmbedInfo embedInfo);
[System.Runtime.InteropServices.DllImport("FontSub.dll", EntryPoint = "CreateFontPackage", ExactSpelling = true, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
internal static extern uint CreateFontPackage([System.Runtime.InteropServices.InAttribute]
[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, SizeConst = 0)]
byte[] srcBuffer, uint srcBufferSize, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, SizeConst = 0)]
out byte[] fontPackageBuffer, out uint fontPackageBufferSize, out uint bytesWritten, ushort flags, ushort ttcIndex, ushort subsetFormat, ushort subsetLanguage, ushort subsetPlatform, ushort subsetEncoding, [System.Runtime.InteropServices.InAttribute]
[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray, SizeConst = 0)]
ushort[] subsetKeepList, ushort subsetKeepListCount, AllocateBufferCallback allocProc, ReallocateBufferCallback reAllocProc, FreeBufferCallback freeProc, IntPtr reserved);
public FontPart(Font f)
{SourceFont = f;
Key = Guid.NewGuid();
charMap = new Hashtable();
int i;
int j;
string guid = Key.ToString(StringDecoder.gf("TgA="));
FileId = "";
// i runs on across all five loops while j counts within a group, so guid characters 0 to 31 are
// copied in groups of 8, 4, 4, 4 and 12 separated by hyphens.
i = 0;
for (;
i < 8;
i++)FileId += guid[i];
FileId += '-';
for (j = 0;
j < 4;
j++,
i++)FileId += guid[i];
FileId += '-';
for (j = 0;
j < 4;
j++,
i++)FileId += guid[i];
FileId += '-';
for (j = 0;
j < 4;
j++,
i++)FileId += guid[i];
FileId += '-';
for (j = 0;
j < 12;
j++,
i++)FileId += guid[i];
}
public override string RelationType
{get
{return StringDecoder.gf("aAB0AHQAcAA6AC8ALwBzAGMAaABlAG0AYQBzAC4AbQBpAGMAcgBvAHMAbwBmAHQALgBjAG8AbQAvAHgAcABzAC8AMgAwADAANQAvADAANgAvAHIAZQBxAHUAaQByAGUAZAAtAHIAZQBzAG8AdQByAGMAZQA=");
}
}

public override string ContentType
{get
{return null;
}
}

public override string FileName
{get
{
return StringDecoder.gf("LwBSAGUAcwBvAHUAcgBjAGUAcwAvAA==") + FileId + StringDecoder.gf("LgBvAGQAdAB0AGYA");
}
}

/// <summary>
/// Throws for data shorter than 32 bytes. The key is 16 bytes parsed from the first 32 GUID
/// characters as hex pairs, and both 16-byte blocks are XORed with it reversed, e.g. data[0] ^=
/// key[15] and data[17] ^= key[14]. Applying the mask twice restores the original bytes.
/// </summary>
internal void ApplyHeaderMask(byte[] data)
{if (data.Length < 32)throw new Exception(StringDecoder.gf("RgBvAG4AdAAgAGgAZQBhAGQAZQByACAAZQByAHIAbwByAA=="));
byte[] key = new byte[16];
string guid = Key.ToString(StringDecoder.gf("TgA="));
for (int i = 0;
i < key.Length;
i++)key[i] = Convert.ToByte(guid.Substring(i * 2, 2), 16);
for (int j = 0;
j < 2;
j++)for (int i = 0;
i < 16;
i++)data[i + j * 16] ^= key[15 - i];
}

/// <summary>
/// Copies size bytes from the unmanaged buffer into a managed array before writing, and returns
/// size to report every byte as accepted.
/// </summary>
internal uint WriteFontBlock(FileStream stream, IntPtr buffer, uint size)
{byte[] buf = new byte[(long)size];
System.Runtime.InteropServices.Marshal.Copy(buffer, buf, 0, (int)size);
if (firstBlock)firstBlock = false;
stream.Write(buf, 0, (int)size);
return size;
}

/// <summary>
/// Memory from AllocHGlobal here and in ResizeBuffer must be released through FreeBuffer, as this
/// pairing is what lets the native side manage its buffer.
/// </summary>
internal IntPtr AllocateBuffer(int size)
{return System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
}

internal IntPtr ResizeBuffer(IntPtr buffer, IntPtr size)
{
IntPtr result;
// A zero pointer is treated as a fresh allocation, matching realloc semantics where a null buffer
// means allocate.
if (buffer == IntPtr.Zero)result = System.Runtime.InteropServices.Marshal.AllocHGlobal(size);
 else result = System.Runtime.InteropServices.Marshal.ReAllocHGlobal(buffer, size);
return result;
}

internal void FreeBuffer(IntPtr buffer)
{System.Runtime.InteropServices.Marshal.FreeHGlobal(buffer);
}

public byte[] SaveFontPackage(ExportContext export)
{byte[] fontData = null;
// Without a SourceFont nothing is written and null is returned.
if (SourceFont != null)
{Bitmap stubBitmap = new Bitmap(1, 1);
using (Graphics gr = Graphics.FromImage(stubBitmap))
{IntPtr hdc = gr.GetHdc();
IntPtr hFont = SourceFont.ToHfont();
try
{
// The font must be selected into the device context before GetFontData can read it.
SelectObject(hdc, hFont);
// A null buffer with zero length makes GetFontData return the required size; table 0 and offset 0
// address the whole font file.
uint size = GetFontDataLength(hdc, 0, 0, IntPtr.Zero, 0);
fontData = new byte[size];
GetFontData(hdc, 0, 0, fontData, size);
AllocateBufferCallback alloc = new AllocateBufferCallback(AllocateBuffer);
ReallocateBufferCallback build = new ReallocateBufferCallback(ResizeBuffer);
FreeBufferCallback freeProc = new FreeBufferCallback(FreeBuffer);
ushort[] glyphs = new ushort[] {65, 66, 67
}
;
byte[] packageData;
uint packageSize;
uint bytesWritten;
CreateFontPackage(fontData, (uint)fontData.Length, out packageData, out packageSize, out bytesWritten, 1, 0, 0, 0, 0, 1, glyphs, (ushort)glyphs.Length, alloc, build, freeProc, IntPtr.Zero);
File.WriteAllBytes(StringDecoder.gf("QwA6AC8AUAByAGUAcwAvAEYAbwBuAHQALgB0AHQAZgA="), packageData);
// The mask is applied in place, so the same masked bytes are written to the part file and returned
// to the caller.
ApplyHeaderMask(fontData);
using (FileStream fs = new System.IO.FileStream(((FastReport.Export.OoXML.OOExportBase)export).MBweDpwnX() + FileName, FileMode.Create))
{fs.Write(fontData, 0, fontData.Length);
}
}
 finally
{DeleteObject(hFont);
gr.ReleaseHdc(hdc);
stubBitmap.Dispose();
}
}
}

return fontData;
}

internal void RegisterChar(char c)
{if (!charMap.ContainsKey(c))
{
// Count is read before Add, so the first new character gets 0, the second 1, and a repeated
// character keeps its first index.
int val = charMap.Count;
charMap.Add(c, val);
}
}

internal string TransformText(string s)
{
string result = "";
return result;
}
/// <summary>
/// Sequential layout keeps the fields in declared order when the object is marshalled to native
/// code.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
internal class EmbedInfo
{internal ushort Format;
internal ushort Size;
internal IntPtr Buffer;
}

internal enum EmbedMode : uint
{Mode1 = 1,
Mode2 = 2,
Mode3 = 3,
Mode4 = 4}
;

internal enum EmbedFlags : uint
{None = 0,
Preview = 1,
Editable = 4,
NoSubsetting = 16,
Bitmap = 32,
Unicode = 128,
Reserved = 268435456,
ReadOnly = 1,
Hidden = 2,
NoCompression = 4}
;

internal enum SubsetFormat : uint
{Unsubset = 1,
Subset = 1,
Compact = 2,
Full = 3}
;
}
}
