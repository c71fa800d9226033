/*
 * Builds a workbook byte stream out of records, each a two-byte type, a two-byte length and a
 * body, and can also parse such a stream back into the same in-memory lists. WriteReport first
 * fills the colour palette, fonts, cell formats and styles from the report's styles. It then walks
 * the report grid row by row to build one sheet of value, blank, range, picture and merge entries,
 * and finally serializes the global records followed by each sheet. ReadRecords routes each record
 * type into the shared lists and into the sheet and row block most recently opened, so sheet-list
 * records must precede the sheet sections. The palette is shared state: colour lookups append to
 * it until 64 slots are used, and after that they return the nearest existing slot.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using ReportExport.Biff8;

namespace SpreadsheetExport
{
  /// <summary>
  /// All record reads and writes go through helpers inherited from BiffStreamBase and called on
  /// this instance, and Position, Length and SetLength are used on the same object for both reading
  /// and writing.
  /// </summary>
  internal class XlsSheetWriter : BiffStreamBase
  {
    /// <summary>
    /// Palette capacity, set to 64 by the static constructor; once colorCount reaches it, lookups
    /// stop appending.
    /// </summary>
    private static uint maxColors;
    /// <summary>
    /// Font records in write order; formats refer to per-style fonts by list index plus one (see
    /// WriteReport).
    /// </summary>
    private ArrayList fonts;
    private ArrayList definedNames;
    /// <summary>
    /// Indices 0 to 14 share one default instance, 15 is the column format, and 16 onward hold one
    /// format per report style.
    /// </summary>
    private ArrayList cellFormats;
    private ArrayList styles;
    private ArrayList sheets;
    private SharedStringTable sharedStrings;
    private WorkbookGlobals workbookGlobals;
    /// <summary>
    /// Row block that cell records read by ReadRecords are appended to.
    /// </summary>
    private CellBlock currentBlock;
    /// <summary>
    /// Maps a picture hash to its index in drawingGroup, so identical pictures are stored once.
    /// </summary>
    private Hashtable pictureIndexes;
    /// <summary>
    /// Drawing most recently opened; object records read in case 93 attach to it.
    /// </summary>
    private CellRecord currentDrawing;
    /// <summary>
    /// Number of palette slots filled, which is also the next slot to fill.
    /// </summary>
    private int colorCount;
    private int[] palette;
    /// <summary>
    /// Created lazily; while it is null no drawing group records are written.
    /// </summary>
    private ChartRecordList drawingGroup;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private int ColorDistance(int a, int b)
    {
      // XOR leaves set bits only where the two colours differ, and summing the four bytes of the
      // result gives the distance. Example: 0x0000FF against 0x0000F0 gives 0x0F, so the distance
      // is 15. Inputs from FindOrAddColor are masked to 24 bits, so the top byte adds nothing.
      a ^= b;
      int distance = 0;
      for (int index = 0; index < 4; ++index)
      {
        distance += a & (int) byte.MaxValue;
        a >>= 8;
      }
      return distance;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private int FindNearestColor(int[] colors, int start, int color)
    {
      // Linear scan over slots start to colorCount-1 that keeps the first slot with the smallest
      // distance, because the comparison is strict. colors[start] is read before the loop, so
      // callers pass a start below colorCount; FindOrAddColor uses 7 only once eight slots are
      // filled.
      int index = start;
      int best = this.ColorDistance(colors[index], color);
      for (int current = start + 1; current < this.colorCount; ++current)
      {
        int distance = this.ColorDistance(colors[current], color);
        if (distance < best)
        {
          index = current;
          best = distance;
        }
      }
      return index;
    }

    /// <summary>
    /// Packs red into the lowest byte and alpha into the highest: pure red (255,0,0) becomes
    /// 0x000000FF, the same integer form the int overload and the palette use.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal ushort GetColorIndex(Color color, bool forceNew) => this.FindOrAddColor((int) color.A << 24 | (int) color.B << 16 | (int) color.G << 8 | (int) color.R, forceNew);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal ushort GetColorIndex(Color color) => this.FindOrAddColor((int) color.A << 24 | (int) color.B << 16 | (int) color.G << 8 | (int) color.R, false);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal ushort GetColorIndex(int color) => this.FindOrAddColor(color, false);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal ushort FindOrAddColor(int color, bool forceNew)
    {
      // Alpha is dropped, so palette entries and comparisons use 24-bit values only.
      color &= 16777215;
      int index;
      // The first eight calls always append, even duplicate colours, because index stays -1 and
      // both lookups are skipped. WriteReport relies on this to place its eight seed colours in
      // slots 0 to 7.
      if (this.colorCount < 8)
        index = -1;
      else
        index = forceNew ? this.colorCount : this.FindNearestColor(this.palette, 7, color);
      // A non-forced lookup returns an exact match from slot 7 onward, or the nearest slot once
      // the palette is full; otherwise it falls through and appends.
      if (!forceNew)
      {
        if (index >= 0 && this.palette[index] == color)
          return (ushort) index;
        if (index >= 0 && (long) this.colorCount == (long) XlsSheetWriter.maxColors)
          return (ushort) index;
      }
      // Reached with forceNew on a full palette, so forced requests also fall back to the nearest
      // slot instead of overflowing the array.
      if ((long) this.colorCount == (long) XlsSheetWriter.maxColors)
        return (ushort) this.FindNearestColor(this.palette, 7, color);
      // Example: after the eight seeds, GetColorIndex(0x123456) finds no exact match, stores the
      // colour in slot 8 and returns 8. A second identical call finds slot 8 at distance 0 and
      // returns 8 again.
      this.palette[this.colorCount] = color;
      return (ushort) this.colorCount++;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void WritePalette()
    {
      // The declared body length of 226 equals a two-byte count plus 56 four-byte entries, and 56
      // is the 64-slot palette minus the eight seed slots. Whatever WriteInt32Array emits for
      // these arguments must total 224 bytes to match. ReadRecords has no case for type 146, so it
      // logs and skips this record.
      this.WriteUInt16(146);
      this.WriteUInt16(226);
      this.WriteUInt16(56);
      this.WriteInt32Array(this.palette, 8);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteSheetHeader(ushort type)
    {
      // The 16-byte body is four two-byte fields followed by two four-byte fields, matching the
      // fields ReadRecords consumes for type 2057. WriteReport passes 5 for the global section,
      // while ReadRecords opens a new sheet only when this field is 16.
      this.WriteUInt16(2057);
      this.WriteUInt16((ushort) 16);
      this.WriteUInt16((ushort) 1536);
      this.WriteUInt16(type);
      this.WriteUInt16(8106);
      this.WriteUInt16(1997);
      this.WriteUInt32(65729U);
      this.WriteUInt32(1030U);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteRange(ushort recordType, ushort value)
    {
      // Writes any record whose body is a single two-byte value, with the length fixed at 2.
      this.WriteUInt16(recordType);
      this.WriteUInt16((ushort) 2);
      this.WriteUInt16(value);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void WriteDateMode()
    {
      // Record 34 with a two-byte zero body; ReadRecords reads this value and discards it.
      this.WriteUInt16((ushort) 34);
      this.WriteUInt16((ushort) 2);
      this.WriteUInt16((ushort) 0);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteEof()
    {
      // The zero-length record 10 closes a section; ReadRecords' case 10 consumes nothing, so its
      // length check still passes.
      this.WriteUInt16((ushort) 10);
      this.WriteUInt16((ushort) 0);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ReadRecords(BiffReader reader)
    {
      // Only the entry's type and Size come from reader; the record bytes themselves are read from
      // this stream at its current position.
      if (reader.EntryType != BiffReader.DirectoryEntryType.Stream)
        throw new Exception(StringLiterals.StringTable.Get(444800));
      // remaining counts down four bytes per header plus each body length, and the loop ends once
      // it reaches zero or below. Because this is a do-while, at least one record is read even
      // when Size is zero.
      int remaining = (int) reader.Size;
      int start;
      // sheet stays null until a section header of type 16 is read, so per-sheet records such as
      // margins, columns, rows or dimensions that come earlier throw a NullReferenceException.
      int sheetIndex = -1;
      SheetRecord sheet = (SheetRecord) null;
      do
      {
        ushort recordType = this.ReadUInt16();
        int len = (int) this.ReadUInt16();
        remaining -= 4;
        // start marks the body's first byte. After the switch, the bytes consumed must equal len
        // or an exception is thrown, so every case has to read or skip exactly its body.
        start = (int) this.Position;
        switch (recordType)
        {
          case 2057:
            this.ReadUInt16();
            ushort bofType = this.ReadUInt16();
            this.ReadUInt16();
            this.ReadUInt16();
            this.ReadUInt32();
            this.ReadUInt32();
            if ((int) bofType == 16)
            {
              // Each sheet section maps to the next entry in sheets, which case 133 fills, so the
              // sheet list records must come first and in the same order.
              ++sheetIndex;
              sheet = this.sheets[sheetIndex] as SheetRecord;
            }
            break;
          case 10:
            break;
          case 12:
            this.ReadUInt16();
            break;
          case 13:
            this.ReadUInt16();
            break;
          case 14:
            this.ReadUInt16();
            break;
          case 15:
            this.ReadUInt16();
            break;
          case 16:
            this.Skip(len);
            break;
          case 17:
            this.ReadUInt16();
            break;
          case 18:
            this.ReadUInt16();
            break;
          case 19:
            this.ReadUInt16();
            break;
          case 20:
            // A zero-length body carries no string, and reading one would break the length check.
            if (len != 0)
              this.ReadString(false);
            break;
          case 21:
            if (len != 0)
              this.ReadString(false);
            break;
          case 25:
            this.ReadUInt16();
            break;
          case 27:
            // A count followed by six bytes per entry: a count of 3 consumes 2 + 18 = 20 bytes.
            ushort breakCount = this.ReadUInt16();
            for (int index = 0; index < (int) breakCount; ++index)
            {
              this.ReadUInt16();
              this.ReadUInt16();
              this.ReadUInt16();
            }
            break;
          case 29:
          case 2187:
            this.Skip(len);
            break;
          case 34:
            this.ReadUInt16();
            break;
          case 38:
            sheet.LeftMargin = this.ReadDouble();
            break;
          case 39:
            sheet.RightMargin = this.ReadDouble();
            break;
          case 40:
            sheet.TopMargin = this.ReadDouble();
            break;
          case 41:
            sheet.BottomMargin = this.ReadDouble();
            break;
          case 42:
            this.ReadUInt16();
            break;
          case 43:
            this.ReadUInt16();
            break;
          case 49:
            // The font is built with placeholder values and then filled by its own Read.
            FontRecord fontRecord = new FontRecord(StringLiterals.StringTable.Get(26324), (ushort) 0, (ushort) 0);
            fontRecord.Read(this);
            this.fonts.Add((object) fontRecord);
            break;
          case 61:
            this.workbookGlobals.Read(this);
            break;
          case 64:
            this.ReadUInt16();
            break;
          case 66:
            this.ReadUInt16();
            break;
          case 77:
            this.Skip(len);
            break;
          case 85:
            this.ReadUInt16();
            break;
          case 92:
            this.Skip(len);
            break;
          case 93:
            // Attaches to the drawing opened by case 236; before that, currentDrawing is null.
            this.currentDrawing.ReadObject(this, (uint) len);
            break;
          case 95:
            this.ReadUInt16();
            break;
          case 125:
            ColumnInfo columnInfo = new ColumnInfo();
            columnInfo.Read(this);
            sheet.Columns.Add((object) columnInfo);
            break;
          case 128:
            this.ReadUInt16();
            this.ReadUInt16();
            this.ReadUInt16();
            this.ReadUInt16();
            break;
          case 129:
            this.ReadUInt16();
            break;
          case 130:
            this.ReadUInt16();
            break;
          case 131:
            sheet.HorizontalCenter = this.ReadUInt16();
            break;
          case 132:
            sheet.VerticalCenter = this.ReadUInt16();
            break;
          case 133:
            SheetRecord boundSheet = new SheetRecord();
            boundSheet.ReadBoundSheet(this);
            this.sheets.Add((object) boundSheet);
            break;
          case 140:
            this.ReadUInt16();
            this.ReadUInt16();
            break;
          case 141:
            this.ReadUInt16();
            break;
          case 156:
            this.Skip(len);
            break;
          case 161:
            sheet.ReadPageSetup(this);
            break;
          case 190:
            // Unlike the other cell types, RangeCell receives the body length.
            RangeCell rangeCell = new RangeCell((ushort) len);
            rangeCell.Read(this);
            // Cell records go to currentBlock, which is set by a row record (520) or by case 215;
            // a cell record before either throws.
            this.currentBlock.Cells.Add((object) rangeCell);
            break;
          case 193:
            this.ReadUInt16();
            break;
          case 215:
            // Reopens the sheet's last block so that following cell records land there.
            this.currentBlock = sheet[sheet.Count - 1] as CellBlock;
            this.currentBlock.ReadCellIndex(this);
            break;
          case 218:
            this.ReadUInt16();
            break;
          case 224:
            CellFormat cellFormat = new CellFormat();
            cellFormat.Read(this);
            this.cellFormats.Add((object) cellFormat);
            break;
          case 225:
            this.ReadUInt16();
            break;
          case 226:
            break;
          case 229:
            sheet.ReadMergedCells(this);
            break;
          case 235:
            this.drawingGroup = new ChartRecordList();
            // len is replaced by the count the reader returns, so the length check and the
            // remaining countdown use that count rather than the header value.
            len = this.drawingGroup.ReadRecord(this, len);
            break;
          case 236:
            this.currentDrawing = new CellRecord();
            this.currentDrawing.ReadDrawing(this, (uint) len);
            sheet.Drawings.Add((object) this.currentDrawing);
            break;
          case 252:
            // Same length replacement as in case 235.
            len = this.sharedStrings.Read(this, len);
            break;
          case 253:
            SharedStringCell sharedStringCell = new SharedStringCell();
            sharedStringCell.Read(this);
            this.currentBlock.Cells.Add((object) sharedStringCell);
            break;
          case 255:
            this.ReadUInt16();
            // After one two-byte field, the body is walked in 8-byte groups of four, two and two
            // skipped bytes; len 18 gives two groups.
            for (int position = len - 2; position > 0; position -= 8)
            {
              this.ReadUInt32();
              this.ReadUInt16();
              this.Skip(2);
            }
            break;
          case 317:
            this.Skip(len);
            break;
          case 352:
            this.ReadUInt16();
            break;
          case 353:
            this.ReadUInt16();
            break;
          case 431:
            this.ReadUInt16();
            break;
          case 439:
            this.ReadUInt16();
            break;
          case 444:
            this.ReadUInt16();
            break;
          case 448:
            this.Skip(len);
            break;
          case 449:
            this.Skip(len);
            break;
          case 512:
            sheet.ReadDimensions(this);
            break;
          case 513:
            BlankCell blankCell = new BlankCell();
            blankCell.Read(this);
            this.currentBlock.Cells.Add((object) blankCell);
            break;
          case 515:
            LabelCell labelCell = new LabelCell();
            labelCell.Read(this);
            this.currentBlock.Cells.Add((object) labelCell);
            break;
          case 520:
            RowInfo rowInfo = new RowInfo();
            rowInfo.Read(this);
            // A row record opens the block that later cell records are appended to.
            this.currentBlock = sheet.AddRow(rowInfo);
            break;
          case 523:
            sheet.ReadIndex(this);
            break;
          case 549:
            this.ReadUInt16();
            this.ReadUInt16();
            break;
          case 574:
            sheet.ReadWindow(this);
            break;
          case 638:
            DateTimeCell dateTimeCell = new DateTimeCell();
            dateTimeCell.Read(this);
            this.currentBlock.Cells.Add((object) dateTimeCell);
            break;
          case 659:
            StyleRange styleRange = new StyleRange();
            styleRange.Read(this);
            this.styles.Add((object) styleRange);
            break;
          case 1054:
            ushort nameIndex = this.ReadUInt16();
            string nameText = this.ReadString(false);
            DefinedName definedName = new DefinedName(nameIndex, nameText);
            this.definedNames.Add((object) definedName);
            break;
          case 2147:
            this.Skip(len);
            break;
          case 2151:
            this.Skip(len);
            break;
          case 2172:
          case 2173:
          case 2188:
          case 2190:
          case 2194:
          case 2198:
          case 2202:
          case 2203:
          case 2204:
          case 2211:
            this.Skip(len);
            break;
          default:
            // Unknown types are written to the console with their type and length, then skipped
            // whole so parsing can continue.
            Console.WriteLine(string.Format(StringLiterals.StringTable.Get(444852), (object) recordType, (object) len));
            this.Skip(len);
            break;
        }
        if ((int) this.Position - start != len)
          throw new Exception(StringLiterals.StringTable.Get(444966));
      }
      while ((remaining -= len) > 0);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void WriteReport(
      ReportSource source,
      bool exportOption,
      string sheetSuffix)
    {
      // Seeds palette slots 0 to 7. Under the packing used by GetColorIndex(Color), these are
      // black, white, red, green, blue, yellow, magenta and cyan.
      this.GetColorIndex(0);
      this.GetColorIndex(16777215);
      this.GetColorIndex((int) byte.MaxValue);
      this.GetColorIndex(65280);
      this.GetColorIndex(16711680);
      this.GetColorIndex(65535);
      this.GetColorIndex(16711935);
      this.GetColorIndex(16776960);
      CellFormat cellFormat = new CellFormat();
      // The same default format object is added 15 times, filling indices 0 to 14.
      for (int index = 0; index < 15; ++index)
        this.cellFormats.Add((object) cellFormat);
      // columnFormat is index 15, the format with Flags = 1 added next, and every column info
      // references it.
      ushort columnFormat = (ushort) this.cellFormats.Count;
      cellFormat = new CellFormat()
      {
        Flags = 1
      };
      this.cellFormats.Add((object) cellFormat);
      this.styles.Add((object) new StyleRange());
      // Twenty-one identical default fonts fill indices 0 to 20 before any per-style font.
      for (int index = 0; index < 21; ++index)
      {
        FontRecord font = new FontRecord(StringLiterals.StringTable.Get(26324), (ushort) 220, (ushort) 12);
        this.fonts.Add((object) font);
      }
      // fontOffset is 22, while style 0's font is stored at list index 21, so each format refers
      // to its font by list index plus one.
      int fontOffset = this.fonts.Count + 1;
      // formatOffset is 16: style i gets format 16 + i, which is also the style value cells use
      // below.
      ushort formatOffset = (ushort) this.cellFormats.Count;
      for (ushort styleIndex = 0; (int) styleIndex < (int) source.GetStyleCount(); ++styleIndex)
      {
        ReportTextObject style = source.GetStyle(styleIndex);
        // forceNew gives each style's text colour its own palette slot until all 64 are filled;
        // after that the nearest slot is reused.
        FontRecord font = new FontRecord(style, this.GetColorIndex(style.TextColor, true));
        this.fonts.Add((object) font);
        ushort xf = (ushort) ((uint) styleIndex + (uint) formatOffset);
        CellFormat format = new CellFormat(false, (ushort) ((uint) styleIndex + (uint) fontOffset), style, this);
        this.cellFormats.Add((object) format);
        StyleRange styleRange = new StyleRange(xf, style);
        this.styles.Add((object) styleRange);
      }
      // A single sheet is built, named after the first prepared page plus the suffix.
      string sheetName = source.Report.PreparedPages.GetPage(0).Name + sheetSuffix;
      SheetRecord sheet = new SheetRecord(sheetName);
      this.sheets.Add((object) sheet);
      for (ushort column = 0; (int) column < source.Width - 1; ++column)
      {
        // Width is 34 times the gap between adjacent column positions, truncated, so a gap of 20
        // gives 680. Width positions yield Width - 1 columns.
        ushort columnWidth = (ushort) (34f * (source.GetColumnX((ushort) ((uint) column + 1U)) - source.GetColumnX(column)));
        ColumnInfo columnInfo = new ColumnInfo(column, columnWidth, columnFormat);
        sheet.Columns.Add((object) columnInfo);
      }
      for (ushort rowIndex = 0; (int) rowIndex < source.Height - 1; ++rowIndex)
      {
        // Row height is 14 times the vertical gap, truncated, so a gap of 15 gives 210.
        ushort rowHeight = (ushort) (14f * (source.GetRowY((ushort) ((uint) rowIndex + 1U)) - source.GetRowY(rowIndex)));
        RowInfo row = new RowInfo(rowIndex, (ushort) 0, (ushort) source.Width, rowHeight, 320U);
        sheet.AddRow(row);
        for (ushort column = 0; (int) column < source.Width - 1; ++column)
        {
          ushort cellStyle = 0;
          int cellIndex = source.GetCellIndex((int) column, (int) rowIndex);
          // -1 means no report cell covers this position, and the else branch writes a blank cell
          // with style 0.
          if (cellIndex != -1)
          {
            int left;
            int top;
            int colSpan;
            int rowSpan;
            source.GetCellBounds(cellIndex, out left, out top, out colSpan, out rowSpan);
            ReportCell cell = source.GetCell(cellIndex);
            cellStyle = (ushort) ((int) cell.GetStyleIndex() + (int) formatOffset);
            // The row counter on the source cell counts how many rows of its span have been
            // emitted; once it equals rowSpan, the cell adds nothing more. These counters live on
            // the source cells and are not reset here.
            if ((int) cell.GetRowCounter() < rowSpan)
            {
              // Only the span's first row carries the value; later rows get blank cells with the
              // same style.
              if (cell.GetRowCounter() == (byte) 0)
              {
                CellBase valueCell;
                if (cell.IsDateTime())
                {
                  DateTime dateValue = (DateTime) cell.Value;
                  valueCell = new DateTimeCell(rowIndex, column, cellStyle, dateValue);
                }
                else if (cell.IsNumeric() && cell.Value != null)
                {
                  // Numeric values also become a DateTimeCell, through its decimal constructor,
                  // while null numeric values fall through to text.
                  Decimal numberValue = (Decimal) cell.Value;
                  valueCell = new DateTimeCell(rowIndex, column, cellStyle, numberValue);
                }
                else
                {
                  // Carriage returns (char 13) are removed. The string's table index is the count
                  // taken before it is added.
                  string text = "";
                  string cellText = cell.Text;
                  for (int index = 0; index < cellText.Length; ++index)
                  {
                    char ch = cellText[index];
                    if ((int) ch != 13)
                      text += ch.ToString();
                  }
                  valueCell = new SharedStringCell(rowIndex, column, cellStyle, this.sharedStrings.Count);
                  this.sharedStrings.Add(text);
                }
                row.Add((object) valueCell);
                // A hyperlink record is added only for a non-empty URL and only on the span's
                // first row.
                if (cell.URL != null && cell.URL.Length > 0)
                {
                  HyperlinkRecord hyperlink = new HyperlinkRecord(cell.URL);
                  sheet.Hyperlinks.Add((object) hyperlink);
                }
              }
              else
              {
                BlankCell blankCell = new BlankCell(rowIndex, column, cellStyle);
                row.Add((object) blankCell);
              }
              // Pictures are anchored once for each non-text cell with positive width, on its
              // first row.
              if (!cell.IsText() && (double) cell.Width > 0.0 && cell.GetRowCounter() == (byte) 0)
              {
                if (this.drawingGroup == null)
                  this.drawingGroup = new ChartRecordList();
                ChartObjectRecord picture;
                int pictureIndex;
                // The hash maps to the index of the first stored record; a repeated picture only
                // adds a reference to that record.
                if (!this.pictureIndexes.ContainsKey((object) cell.GetPictureHash()))
                {
                  picture = new ChartObjectRecord();
                  pictureIndex = this.drawingGroup.Count;
                  picture.Initialize(cell, pictureIndex);
                  this.drawingGroup.Add((object) picture);
                  this.pictureIndexes.Add((object) cell.GetPictureHash(), (object) pictureIndex);
                }
                else
                {
                  pictureIndex = (int) this.pictureIndexes[(object) cell.GetPictureHash()];
                  picture = this.drawingGroup[pictureIndex] as ChartObjectRecord;
                  picture.AddReference();
                }
                this.currentDrawing = new CellRecord();
                // Every occurrence still gets its own drawing, anchored to the cell's bounds.
                this.currentDrawing.Initialize(cell, pictureIndex, left, top, colSpan, rowSpan);
                sheet.Drawings.Add((object) this.currentDrawing);
              }
              if (colSpan > 1)
              {
                RangeCell rangeCell;
                // For text on its first row, the value cell already occupies the first column, so
                // the range starts one column later.
                if (cell.GetRowCounter() == (byte) 0 && cell.IsText())
                  rangeCell = new RangeCell(rowIndex, (ushort) ((uint) column + 1U), (ushort) ((int) column + colSpan - 1), cellStyle);
                else
                  rangeCell = new RangeCell(rowIndex, column, (ushort) ((int) column + colSpan - 1), cellStyle);
                row.Add((object) rangeCell);
                // Skips the covered columns. At column 2 with colSpan 3, the value is in 2, the
                // range covers 3 to 4, column becomes 4 and the loop moves on to 5.
                column += (ushort) (colSpan - 1);
              }
              byte counter = cell.GetRowCounter();
              cell.SetRowCounter((byte) ((uint) counter + 1U));
              // The merge is recorded once, on the span's last row, and only for spans bigger than
              // one cell. Top 4, rowSpan 2, left 1 and colSpan 3 merge rows 4 to 5 and columns 1
              // to 3.
              if ((int) cell.GetRowCounter() == rowSpan && (colSpan > 1 || rowSpan > 1))
              {
                MergeRange mergeRange = new MergeRange((ushort) top, (ushort) (top + rowSpan - 1), (ushort) left, (ushort) (left + colSpan - 1));
                sheet.MergedRanges.Add((object) mergeRange);
              }
            }
          }
          else
          {
            BlankCell emptyCell = new BlankCell(rowIndex, column, cellStyle);
            row.Add((object) emptyCell);
          }
        }
      }
      // Serialization starts from an empty stream. The font, format, style and palette records are
      // written in list order, so their positions match the indices computed above.
      this.SetLength(0L);
      this.WriteSheetHeader((ushort) 5);
      this.workbookGlobals.Write(this);
      this.WriteDateMode();
      foreach (FontRecord fontRecord in this.fonts)
        fontRecord.Write(this);
      foreach (CellFormat formatRecord in this.cellFormats)
        formatRecord.Write(this);
      foreach (StyleRange styleRecord in this.styles)
        styleRecord.Write(this);
      this.WritePalette();
      foreach (SheetRecord sheetRecord in this.sheets)
        sheetRecord.WriteBoundSheet(this);
      if (this.drawingGroup != null)
        this.drawingGroup.WriteRecords(this);
      this.sharedStrings.Write(this);
      this.WriteEof();
      foreach (SheetRecord sheetRecord in this.sheets)
      {
        // Margins come from page 0 and are divided by 25.4 before each sheet is written, so 10
        // becomes about 0.394.
        sheet.LeftMargin = (float) source.GetLeftMargin(0) / 25.4f;
        sheet.RightMargin = (float) source.GetRightMargin(0) / 25.4f;
        sheet.TopMargin = (float) source.GetTopMargin(0) / 25.4f;
        sheet.BottomMargin = (float) source.GetBottomMargin(0) / 25.4f;
        sheetRecord.WriteSheet(this, exportOption, source);
      }
      // The -1 cast stores 0xFFFFFFFF as StartSector, Size becomes the written length, and
      // Position rewinds to 0 so the content can be read from the start.
      int startSector = -1;
      this.Entry.StartSector = (uint) startSector;
      this.Entry.Size = (uint) this.Length;
      this.Position = 0L;
      if (this.drawingGroup == null)
        return;
      // The drawing group is emptied and dropped after writing, so the next call creates a fresh
      // one.
      this.drawingGroup.Clear();
      this.drawingGroup = (ChartRecordList) null;
    }

    /// <summary>
    /// Creates all shared lists empty and sizes the palette from maxColors, which the static
    /// constructor has already set to 64. currentBlock, currentDrawing and drawingGroup stay null
    /// until reading or writing sets them.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public XlsSheetWriter(
      WorkbookSettings settings,
      BiffReader reader)
      : base(settings, reader)
    {
      this.fonts = new ArrayList();
      this.definedNames = new ArrayList();
      this.cellFormats = new ArrayList();
      this.styles = new ArrayList();
      this.sheets = new ArrayList();
      this.sharedStrings = new SharedStringTable();
      this.workbookGlobals = new WorkbookGlobals();
      this.pictureIndexes = new Hashtable();
      this.colorCount = 0;
      this.palette = new int[(int) XlsSheetWriter.maxColors];
    }

    /// <summary>
    /// Sets the palette capacity of 64; at that count, colour lookups stop appending and return the
    /// nearest slot.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static XlsSheetWriter() => XlsSheetWriter.maxColors = 64U;

    /// <summary>
    /// The body is empty, so the given stream is neither read nor kept.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal void InitializeStream(FileStream stream)
    {
    }
  }
}
