/*
 * Reads a string from a resource table held in unmanaged memory. Load finds the table at an offset
 * from a given pointer and marshals its header. It passes each header field through C7ovQqKux,
 * then records where the entries and the data area begin. The indexer scans the entries one by
 * one, passing each field through the same conversion. It decodes the first match's bytes as
 * big-endian UTF-16 (code page 1201). Load must run before the indexer is used.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ResourceReading
{
  internal class ResourceStringTable : ResourceSectionBase
  {
    /// <summary>
    /// After Load, these fields hold the values already passed through C7ovQqKux.
    /// </summary>
    private ResourceStringTable.ResourceTableHeader header;
    private IntPtr entriesPtr;
    private IntPtr dataPtr;

    public ResourceStringTable(ResourceSectionBase src)
      : base(src)
    {
    }

    private void SwapHeader()
    {
      // Load calls this immediately after marshalling, before EntryCount and DataOffset are used
      // to walk the table.
      this.header.Version = this.C7ovQqKux(this.header.Version);
      this.header.EntryCount = this.C7ovQqKux(this.header.EntryCount);
      this.header.DataOffset = this.C7ovQqKux(this.header.DataOffset);
    }

    internal override void Load(IntPtr a)
    {
      IntPtr ptr = this.boj(a, (int) YHG4IK682.FDqJlsuXJ);
      this.header = (ResourceStringTable.ResourceTableHeader) Marshal.PtrToStructure(ptr, typeof (ResourceStringTable.ResourceTableHeader));
      this.SwapHeader();
      // Entries start right after the 6-byte header, while DataOffset is counted from the header's
      // start, not from the entries.
      this.entriesPtr = this.boj(ptr, Marshal.SizeOf((object) this.header));
      this.dataPtr = this.boj(ptr, this.header.DataOffset);
    }

    public string this[ResourceStringTable.ResourceType type]
    {
      get
      {
        IntPtr ptr1 = this.entriesPtr;
        // Linear scan: the pointer advances by one 12-byte entry before that entry's fields are
        // converted. The result is null when nothing matches, including when EntryCount is zero.
        for (int index = 0; index < this.header.EntryCount; ++index)
        {
          ResourceStringTable.ResourceEntry structure = (ResourceStringTable.ResourceEntry) Marshal.PtrToStructure(ptr1, typeof (ResourceStringTable.ResourceEntry));
          ptr1 = this.boj(ptr1, Marshal.SizeOf((object) structure));
          structure.Type = this.C7ovQqKux(structure.Type);
          structure.Level = this.C7ovQqKux(structure.Level);
          structure.Id = this.C7ovQqKux(structure.Id);
          structure.Name = this.C7ovQqKux(structure.Name);
          structure.Size = this.C7ovQqKux(structure.Size);
          structure.DataRva = this.C7ovQqKux(structure.DataRva);
          // An entry matches if it has Type 3 with Level 1, or Type 0, and its Name equals the
          // requested value. For example, asking for Version (16) matches an entry with Type 0 and
          // Name 16.
          if ((structure.Type == 3 && structure.Level == 1 || structure.Type == 0) && structure.Name == (int) type)
          {
            // Size bytes are copied from DataRva, which is counted from the data area's start.
            byte[] destination = new byte[structure.Size];
            IntPtr ptr2 = this.boj(this.dataPtr, structure.DataRva);
            Marshal.Copy(ptr2, destination, 0, destination.Length);
            return Encoding.GetEncoding(1201).GetString(destination);
          }
        }
        return null;
      }
    }

    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public struct ResourceEntry
    {
      [FieldOffset(0)]
      public ushort Type;
      [FieldOffset(2)]
      public ushort Level;
      [FieldOffset(4)]
      public ushort Id;
      [FieldOffset(6)]
      public ushort Name;
      [FieldOffset(8)]
      public ushort Size;
      [FieldOffset(10)]
      public ushort DataRva;
    }

    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    public struct ResourceTableHeader
    {
      [FieldOffset(0)]
      public ushort Version;
      [FieldOffset(2)]
      public ushort EntryCount;
      [FieldOffset(4)]
      public ushort DataOffset;
    }

    public enum ResourceType
    {
      Unspecified = 0,
      Cursor = 1,
      Bitmap = 2,
      Icon = 3,
      Menu = 4,
      Dialog = 5,
      String = 6,
      FontDir = 7,
      Font = 8,
      Accelerator = 9,
      RcData = 10,
      MessageTable = 11,
      GroupCursor = 12,
      Reserved13 = 13,
      GroupIcon = 14,
      Version = 16,
      DialogInclude = 17,
      Reserved18 = 18,
      PlugAndPlay = 19,
      Vxd = 20,
      AnimatedCursor = 21,
      AnimatedIcon = 22,
    }
  }
}
