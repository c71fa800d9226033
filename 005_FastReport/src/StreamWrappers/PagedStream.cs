/*
 * Holds a whole stream of a sector-based container in memory. The constructor follows the stream's
 * sector chain through Context and copies its bytes in, and CopyToBackingStore writes the
 * in-memory bytes out into a newly allocated chain. Streams smaller than Context.MiniStreamCutoff
 * go in mini sectors inside Context.MiniStream, and larger ones in regular sectors. Descriptor
 * gives the start sector and size when reading and receives the new start sector when writing.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using FastReport.Dialog;
using FastReport.Barcode;
using FastReport.Table;
using FastReport.Utils;
using FastReport.Export.BIFF8;
using luyyfXkGb8TFU7VNgrL;
using yci7VVkdcqh6q1mI7Sd;

namespace StreamWrappers
{
    internal class PagedStream : StreamHelper
    {
        internal StreamDescriptor Descriptor;
        internal StreamContext Context;

        private int MiniSectorSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Context.GetMiniSectorSize();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CopyToBackingStore()
        {
            // Rewinds so the whole in-memory content is copied from the start.
            Position = 0L;
            int remaining = (int)Length;
            if (remaining < Context.MiniStreamCutoff)
            {
                Descriptor.StartSector = (uint)Context.AllocateMiniSector();
                int sector = (int)Descriptor.StartSector;
                while (remaining > 0)
                {
                    // Each pass reads a full mini sector's worth but writes only chunk bytes, so
                    // the last sector gets just the remainder; 150 bytes with 64-byte mini sectors
                    // are written as 64, 64 and 22.
                    int chunk = (remaining >= MiniSectorSize) ? MiniSectorSize : remaining;
                    byte[] buffer = ReadBytes(Context.GetMiniSectorSize());
                    Context.MiniStream.Position = Context.GetMiniSectorOffset(sector);
                    Context.MiniStream.Write(buffer, 0, chunk);
                    remaining -= chunk;
                    // A further sector is allocated only while data remains, so the chain holds
                    // only as many sectors as the data needs.
                    if (remaining <= 0)
                    {
                        break;
                    }
                    sector = Context.AllocateNextMiniSector(sector);
                }
                return;
            }
            Descriptor.StartSector = (uint)Context.AllocateSector();
            int bigSector = (int)Descriptor.StartSector;
            while (remaining > 0)
            {
                // Regular sectors are always written whole, including the last, partly filled one.
                Context.SeekSector(bigSector);
                byte[] buffer2 = ReadBytes(Context.GetSectorSize());
                Context.Write(buffer2, 0, Context.GetSectorSize());
                remaining -= Context.GetSectorSize();
                if (remaining <= 0)
                {
                    break;
                }
                bigSector = Context.AllocateNextSector(bigSector);
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PagedStream(StreamContext context, StreamDescriptor descriptor)
		{
			Descriptor = descriptor;
			Context = context;
			int sector = (int)descriptor.StartSector;
			int remaining = (int)descriptor.StreamSize;
			// A size below the cutoff means the data lives in the mini stream, reached by
			// mini-sector offsets and the mini-sector chain.
			if (remaining < Context.MiniStreamCutoff)
			{
				while (remaining > 0)
				{
					int chunk = (remaining >= MiniSectorSize) ? MiniSectorSize : remaining;
					Context.MiniStream.Position = Context.GetMiniSectorOffset(sector);
					byte[] buffer = Context.MiniStream.ReadBytes(chunk);
					Write(buffer, 0, chunk);
					sector = Context.GetNextMiniSector(sector);
					remaining -= chunk;
				}
			}
			else
			{
				while (remaining > 0)
				{
					Context.SeekSector(sector);
					if (remaining >= Context.GetSectorSize())
					{
						byte[] buffer2 = Context.ReadBytes(Context.GetSectorSize());
						base.Write(buffer2, 0, Context.GetSectorSize());
						remaining -= Context.GetSectorSize();
					}
					else
					{
						// The last partial sector reads only the remaining bytes; subtracting a
						// full sector size then takes remaining to zero or below and ends the
						// loop. For 5000 bytes with 512-byte sectors that is nine full sectors and
						// then 392 bytes.
						byte[] buffer3 = Context.ReadBytes(remaining);
						base.Write(buffer3, 0, remaining);
						remaining -= Context.GetSectorSize();
					}
					sector = Context.GetNextSector(sector);
				}
			}
			// Rewinds after filling so reads begin at the start of the data.
			base.Position = 0L;
		}
    }
}
