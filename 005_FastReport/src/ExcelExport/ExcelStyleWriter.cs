/*
 * Collects report text-object styles into an ordered list and turns them into one spreadsheet
 * style part, which is added to the export's zip package. AddStylesFromMatrix fills the list with
 * a borderless default style at index 0, followed by the matrix styles. ExportWorkbook then writes
 * every section in a fixed order into an in-memory stream. The list index is the key shared by all
 * sections: style i owns font i, border i and cell format i, while its fill is at i + 2 because
 * two fixed fills come first. Number formats with no built-in id get custom ids above
 * customFormatBase.
 */
namespace ExcelExport {
  internal class ExcelStyleWriter : EmbeddedFiles.EmbeddedFileBase {
    /// <summary>
    /// Ordered style list; a style's position is its id in the font, border and cell-format
    /// sections, and its fill id is that position plus 2, so entries must not be reordered or
    /// removed between writing sections.
    /// </summary>
    private System.Collections.Generic.List<WNNxUoszii6AGKSg45U.ReportTextObject> styles;

    /// <summary>
    /// Custom number-format ids are customFormatBase plus a 1-based running count, so with 164 the
    /// first custom format gets 165 and the next 166.
    /// </summary>
    private int customFormatBase;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), System.Runtime.CompilerServices.SpecialName()] 
    public override string ContentTypeName() {
      return StringLiterals.StringTable.Get(339476);
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining), System.Runtime.CompilerServices.SpecialName()] 
    public override string ExtensionName() {
      return StringLiterals.StringTable.Get(402278);
    }

    /// <summary>
    /// Also used by ExportWorkbook as the last part of the zip entry path.
    /// </summary>
    public override string FileName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
      get {
        return StringLiterals.StringTable.Get(402422);
      }
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private string ColorToHex(System.Drawing.Color color) {
      return StringLiterals.StringTable.Get(6402) + FastReport.Export.ExportUtils.ByteToHex(color.A) + FastReport.Export.ExportUtils.ByteToHex(color.R) + FastReport.Export.ExportUtils.ByteToHex(color.G) + FastReport.Export.ExportUtils.ByteToHex(color.B) + StringLiterals.StringTable.Get(6402);
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private string HorzAlignToString(FastReport.HorzAlign align) {
      switch (align) {
        case FastReport.HorzAlign.Center :
          return StringLiterals.StringTable.Get(337334);
        
        case FastReport.HorzAlign.Left :
          return StringLiterals.StringTable.Get(38620);
        
        case FastReport.HorzAlign.Right :
          return StringLiterals.StringTable.Get(38712);
        
        case FastReport.HorzAlign.Justify :
          return StringLiterals.StringTable.Get(402446);
      }

      return "";
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private string VertAlignToString(FastReport.VertAlign align) {
      switch (align) {
        case FastReport.VertAlign.Bottom :
          return StringLiterals.StringTable.Get(365798);
        
        case FastReport.VertAlign.Center :
          return StringLiterals.StringTable.Get(337334);
        
        case FastReport.VertAlign.Top :
          return StringLiterals.StringTable.Get(365788);
      }

      return "";
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private string BorderStyleToString(FastReport.LineStyle style, float width) {
      if (width < 2) {
        switch (style) {
          case FastReport.LineStyle.Solid :
            return StringLiterals.StringTable.Get(402464);
          
          case FastReport.LineStyle.Double :
            return StringLiterals.StringTable.Get(402480);
          
          case FastReport.LineStyle.Dot :
            return StringLiterals.StringTable.Get(402500);
          
          case FastReport.LineStyle.DashDotDot :
            return StringLiterals.StringTable.Get(402520);
          
          case FastReport.LineStyle.DashDot :
            return StringLiterals.StringTable.Get(402548);
          
          case FastReport.LineStyle.Dash :
            return StringLiterals.StringTable.Get(402570);
        }

      } else if (width < 3.5) {
        switch (style) {
          case FastReport.LineStyle.Solid :
            return StringLiterals.StringTable.Get(402590);
          
          case FastReport.LineStyle.Double :
            return StringLiterals.StringTable.Get(402480);
          
          case FastReport.LineStyle.Dot :
            return StringLiterals.StringTable.Get(402610);
          
          case FastReport.LineStyle.DashDotDot :
            return StringLiterals.StringTable.Get(402642);
          
          case FastReport.LineStyle.DashDot :
            return StringLiterals.StringTable.Get(402682);
          
          case FastReport.LineStyle.Dash :
            return StringLiterals.StringTable.Get(402610);
        }

      } else {
        switch (style) {
          case FastReport.LineStyle.Solid :
            return StringLiterals.StringTable.Get(402716);
          
          case FastReport.LineStyle.Double :
            return StringLiterals.StringTable.Get(402480);
          
          case FastReport.LineStyle.Dot :
            return StringLiterals.StringTable.Get(402610);
          
          case FastReport.LineStyle.DashDotDot :
            return StringLiterals.StringTable.Get(402642);
          
          case FastReport.LineStyle.DashDot :
            return StringLiterals.StringTable.Get(402734);
          
          case FastReport.LineStyle.Dash :
            return StringLiterals.StringTable.Get(402610);
        }
      }

      return "";
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private string AngleToRotation(int angle) {
      if (angle != 0 && !(angle > 90)) {
        angle = 90 + angle;
      } else if (!(angle < 270)) {
        angle = 360 - angle;
      } else {
        angle = 0;
      }

      return angle.ToString();
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private void WriteNumberFormats(System.IO.Stream stream) {
      System.Text.StringBuilder sb = new System.Text.StringBuilder();
      int count = 0;
      for (int i = 0; i < styles.Count; i++) {
        WNNxUoszii6AGKSg45U.ReportTextObject style = styles[i];
        FastReport.Format.FormatBase format = style.Format;
        if ((format is FastReport.Format.CurrencyFormat) || ((format is FastReport.Format.NumberFormat) || ((format is FastReport.Format.DateFormat) || (format is FastReport.Format.PercentFormat)))) {
          // Increments the count before using it, in step with GetFormatId, so the nth custom
          // format found here gets customFormatBase + n. Each style's entry is built with the
          // invariant culture.
          if (GetBuiltInFormatId(format) == -1) {
            count++;
            sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, StringLiterals.StringTable.Get(402766), new object[] {customFormatBase + count, FastReport.Export.ExportUtils.GetExcelFormat(format)});
          }
        }
      }

      // The count written in the header equals the number of entries appended above.
      if (count > 0) {
        FastReport.Export.ExportUtils.WriteLn(stream, StringLiterals.StringTable.Get(402854) + count + StringLiterals.StringTable.Get(39236));
        FastReport.Export.ExportUtils.WriteLn(stream, sb.ToString());
        FastReport.Export.ExportUtils.WriteLn(stream, StringLiterals.StringTable.Get(402890));
      }
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private int GetBuiltInFormatId(FastReport.Format.FormatBase format) {
      if (format is FastReport.Format.NumberFormat) {
        FastReport.Format.NumberFormat numberFormat = (format as FastReport.Format.NumberFormat);
        // Matches the spreadsheet standard's built-in ids. Ids 1 and 2 need an empty
        // GroupSeparator, NegativePattern 1 and 0 or 2 decimals. Ids 3 and 4 are the same cases
        // with one particular separator string. Ids 37 and 39 use that separator with
        // NegativePattern 0. For example, 2 decimals, that separator and pattern 0 give 39; any
        // other combination gives -1.
        if ((numberFormat.DecimalDigits == 0) && ((numberFormat.GroupSeparator == "") && (numberFormat.NegativePattern == 1)))
          return 1;
        else if ((numberFormat.DecimalDigits == 2) && ((numberFormat.GroupSeparator == "") && (numberFormat.NegativePattern == 1)))
          return 2;
        else if ((numberFormat.DecimalDigits == 0) && (numberFormat.GroupSeparator == StringLiterals.StringTable.Get(4464) && (numberFormat.NegativePattern == 1)))
          return 3;
        else if ((numberFormat.DecimalDigits == 2) && (numberFormat.GroupSeparator == StringLiterals.StringTable.Get(4464) && (numberFormat.NegativePattern == 1)))
          return 4;
        else if ((numberFormat.DecimalDigits == 0) && (numberFormat.GroupSeparator == StringLiterals.StringTable.Get(4464) && (numberFormat.NegativePattern == 0)))
          return 37;
        else if ((numberFormat.DecimalDigits == 2) && (numberFormat.GroupSeparator == StringLiterals.StringTable.Get(4464) && (numberFormat.NegativePattern == 0)))
          return 39;
        else
          return -1;
      } else
        return -1;
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private int GetFormatId(WNNxUoszii6AGKSg45U.ReportTextObject style) {
      // Must count custom formats in exactly the same order as WriteNumberFormats, or cell formats
      // will point at the wrong custom format.
      int customCount = 0;
      for (int i = 0; i < styles.Count; i++) {
        WNNxUoszii6AGKSg45U.ReportTextObject item = styles[i];
        FastReport.Format.FormatBase format = item.Format;
        if ((format is FastReport.Format.CurrencyFormat) || ((format is FastReport.Format.NumberFormat) || ((format is FastReport.Format.DateFormat) || (format is FastReport.Format.PercentFormat)))) {
          int builtInId = GetBuiltInFormatId(format);
          bool isBuiltIn = !(builtInId == -1);
          if (!(isBuiltIn))
            customCount++;
          // The custom count has already been incremented for this entry, so the first custom
          // style returns customFormatBase + 1.
          if (((object) style) == ((object) styles[i])) {
            if (isBuiltIn)
              return builtInId;
            else
              return customFormatBase + customCount;
          }
        }
      }

      // Returned when the style's format is none of the four handled kinds; 0 is the built-in
      // general format id.
      return 0;
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private void WriteFonts(System.IO.Stream stream) {
      System.Text.StringBuilder sb = new System.Text.StringBuilder(4096);
      // The count in the header is styles.Count and matches the loop below.
      sb.Append(StringLiterals.StringTable.Get(402914)).Append(styles.Count.ToString()).AppendLine(StringLiterals.StringTable.Get(39236));
      System.Globalization.NumberFormatInfo invariant = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
      for (int i = 0; i < styles.Count; i++) {
        WNNxUoszii6AGKSg45U.ReportTextObject style = styles[i];
        System.Drawing.Font font = style.Font;
        sb.Append(StringLiterals.StringTable.Get(402946));
        if (font.Bold)
          sb.Append(StringLiterals.StringTable.Get(402962));
        if (font.Italic)
          sb.Append(StringLiterals.StringTable.Get(402974));
        if (font.Underline)
          sb.Append(StringLiterals.StringTable.Get(402986));
        if (font.Strikeout)
          sb.Append(StringLiterals.StringTable.Get(402998));
        // Formats the size with the invariant culture, so 10.5 is written with a period whatever
        // the current culture.
        sb.Append(StringLiterals.StringTable.Get(403036)).Append(((float)font.Size).ToString(invariant)).AppendLine(StringLiterals.StringTable.Get(362632));
        System.Drawing.Color textColor = style.TextColor;
        // Alpha 0 with full white is the ARGB value of Color.Transparent; such a text colour is
        // written as black.
        if ((textColor.A == 0) && ((textColor.R == 255) && ((textColor.G == 255) && (textColor.B == 255))))
          textColor = System.Drawing.Color.Black;
        sb.Append(StringLiterals.StringTable.Get(403058)).Append(ColorToHex(textColor)).AppendLine(StringLiterals.StringTable.Get(332824));
        sb.Append(StringLiterals.StringTable.Get(403084)).Append(font.Name).AppendLine(StringLiterals.StringTable.Get(362632));
        sb.AppendLine(StringLiterals.StringTable.Get(239290));
      }

      sb.AppendLine(StringLiterals.StringTable.Get(403110));
      FastReport.Export.ExportUtils.Write(stream, sb.ToString());
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private void WriteFills(System.IO.Stream stream) {
      System.Text.StringBuilder sb = new System.Text.StringBuilder(4096);
      // The count includes the two fixed fills written next.
      sb.Append(StringLiterals.StringTable.Get(403130)).Append((styles.Count + 2).ToString()).AppendLine(StringLiterals.StringTable.Get(39236));
      sb.AppendLine(StringLiterals.StringTable.Get(403162));
      sb.AppendLine(StringLiterals.StringTable.Get(403258));
      for (int i = 0; i < styles.Count; i++) {
        WNNxUoszii6AGKSg45U.ReportTextObject style = styles[i];
        sb.AppendLine(StringLiterals.StringTable.Get(403360));
        // A gradient fill writes its angle and two stops, the start colour and then the end
        // colour.
        if (style.Fill is FastReport.LinearGradientFill) {
          FastReport.LinearGradientFill gradient = (style.Fill as FastReport.LinearGradientFill);
          sb.Append(StringLiterals.StringTable.Get(403376)).Append(gradient.Angle).AppendLine(StringLiterals.StringTable.Get(39236));
          sb.AppendLine(StringLiterals.StringTable.Get(403424));
          sb.Append(StringLiterals.StringTable.Get(403058)).Append(ColorToHex(gradient.StartColor)).AppendLine(StringLiterals.StringTable.Get(336274));
          sb.AppendLine(StringLiterals.StringTable.Get(403466));
          sb.AppendLine(StringLiterals.StringTable.Get(403484));
          sb.Append(StringLiterals.StringTable.Get(403058)).Append(ColorToHex(gradient.EndColor)).AppendLine(StringLiterals.StringTable.Get(336274));
          sb.AppendLine(StringLiterals.StringTable.Get(403466));
          sb.AppendLine(StringLiterals.StringTable.Get(403526));
        } else if (style.Fill is FastReport.HatchFill) {
          bool swapColors = false;
          // This default pattern is kept for any hatch style that the switch does not list.
          string pattern = StringLiterals.StringTable.Get(12268);
          FastReport.HatchFill hatch = (style.Fill as FastReport.HatchFill);
          // Each pair of hatch styles that shares a pattern differs only in swapColors:
          // DarkUpwardDiagonal and BackwardDiagonal share one pattern, and ForwardDiagonal and
          // DarkDownwardDiagonal share another. Cross and SmallGrid share a third.
          switch (hatch.Style) {
            case System.Drawing.Drawing2D.HatchStyle.DarkUpwardDiagonal :
              pattern = StringLiterals.StringTable.Get(403560);
              swapColors = true;
              break;
            
            case System.Drawing.Drawing2D.HatchStyle.BackwardDiagonal :
              pattern = StringLiterals.StringTable.Get(403560);
              break;
            
            case System.Drawing.Drawing2D.HatchStyle.Cross :
            case System.Drawing.Drawing2D.HatchStyle.SmallGrid :
              pattern = StringLiterals.StringTable.Get(403578);
              break;
            
            case System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal :
              swapColors = true;
              pattern = StringLiterals.StringTable.Get(403600);
              break;
            
            case System.Drawing.Drawing2D.HatchStyle.DarkDownwardDiagonal :
              pattern = StringLiterals.StringTable.Get(403600);
              break;
            
            case System.Drawing.Drawing2D.HatchStyle.DarkHorizontal :
              pattern = StringLiterals.StringTable.Get(403620);
              break;
            
            case System.Drawing.Drawing2D.HatchStyle.LightHorizontal :
              pattern = StringLiterals.StringTable.Get(403652);
              break;
            
            case System.Drawing.Drawing2D.HatchStyle.LightVertical :
              pattern = StringLiterals.StringTable.Get(403686);
              break;
            
            case System.Drawing.Drawing2D.HatchStyle.DarkVertical :
              pattern = StringLiterals.StringTable.Get(403716);
              break;
            
            case System.Drawing.Drawing2D.HatchStyle.Trellis :
              pattern = StringLiterals.StringTable.Get(403744);
              break;
            
            case System.Drawing.Drawing2D.HatchStyle.Percent05 :
              pattern = StringLiterals.StringTable.Get(403770);
              break;
          }

          sb.Append(StringLiterals.StringTable.Get(403790)).Append(Quoted(pattern)).AppendLine(StringLiterals.StringTable.Get(381632));
          // When swapColors is set, BackColor goes in the first colour slot and ForeColor in the
          // second, which reverses the normal order.
          if (!(swapColors)) {
            sb.Append(StringLiterals.StringTable.Get(403844)).Append(ColorToHex(hatch.ForeColor)).AppendLine(StringLiterals.StringTable.Get(60370));
            sb.Append(StringLiterals.StringTable.Get(403874)).Append(ColorToHex(hatch.BackColor)).Append(StringLiterals.StringTable.Get(60370));
          } else {
            sb.Append(StringLiterals.StringTable.Get(403844)).Append(ColorToHex(hatch.BackColor)).AppendLine(StringLiterals.StringTable.Get(60370));
            sb.Append(StringLiterals.StringTable.Get(403874)).Append(ColorToHex(hatch.ForeColor)).AppendLine(StringLiterals.StringTable.Get(60370));
          }

          sb.AppendLine(StringLiterals.StringTable.Get(403904));
        } else {if (style.FillColor == System.Drawing.Color.Transparent) sb.AppendLine(StringLiterals.StringTable.Get(403936));
          else {sb.AppendLine(StringLiterals.StringTable.Get(404006));
            // Solid fill case. The == test on System.Drawing.Color also compares known-colour
            // identity, so only a colour that is Transparent by name takes the no-fill branch
            // above. A colour with the same ARGB value made another way gets a solid fill.
            sb.Append(StringLiterals.StringTable.Get(403844)).Append(ColorToHex(style.FillColor)).AppendLine(StringLiterals.StringTable.Get(60370));
            sb.AppendLine(StringLiterals.StringTable.Get(403904));
          }
        }

        sb.AppendLine(StringLiterals.StringTable.Get(404076));
      }

      sb.AppendLine(StringLiterals.StringTable.Get(404094));
      FastReport.Export.ExportUtils.WriteLn(stream, sb.ToString());
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private void WriteBorders(System.IO.Stream stream) {
      System.Text.StringBuilder sb = new System.Text.StringBuilder(256);
      sb.Append(StringLiterals.StringTable.Get(404114)).Append(styles.Count.ToString()).AppendLine(StringLiterals.StringTable.Get(39236));
      for (int i = 0; i < styles.Count; i++) {
        FastReport.Border border = styles[i].Border;
        sb.AppendLine(StringLiterals.StringTable.Get(404150));
        // A side whose flag is missing from Lines gets the empty-side string, whatever that line's
        // style or colour is.
        if ((border.Lines & FastReport.BorderLines.Left) != 0)
          sb.AppendLine(StringLiterals.StringTable.Get(404170) + BorderStyleToString(border.LeftLine.Style, border.LeftLine.Width) + StringLiterals.StringTable.Get(404198) + ColorToHex(border.LeftLine.Color) + StringLiterals.StringTable.Get(404226));
        else
          sb.AppendLine(StringLiterals.StringTable.Get(404250));
        if ((border.Lines & FastReport.BorderLines.Right) != 0)
          sb.AppendLine(StringLiterals.StringTable.Get(404270) + BorderStyleToString(border.RightLine.Style, border.RightLine.Width) + StringLiterals.StringTable.Get(404198) + ColorToHex(border.RightLine.Color) + StringLiterals.StringTable.Get(404300));
        else
          sb.AppendLine(StringLiterals.StringTable.Get(404326));
        if ((border.Lines & FastReport.BorderLines.Top) != 0)
          sb.AppendLine(StringLiterals.StringTable.Get(404348) + BorderStyleToString(border.TopLine.Style, border.TopLine.Width) + StringLiterals.StringTable.Get(404198) + ColorToHex(border.TopLine.Color) + StringLiterals.StringTable.Get(404374));
        else
          sb.AppendLine(StringLiterals.StringTable.Get(404396));
        if ((border.Lines & FastReport.BorderLines.Bottom) != 0)
          sb.AppendLine(StringLiterals.StringTable.Get(404414) + BorderStyleToString(border.BottomLine.Style, border.BottomLine.Width) + StringLiterals.StringTable.Get(404198) + ColorToHex(border.BottomLine.Color) + StringLiterals.StringTable.Get(404446));
        else
          sb.AppendLine(StringLiterals.StringTable.Get(404474));
        // These two fixed lines follow the four sides of every border.
        sb.AppendLine(StringLiterals.StringTable.Get(404498));
        sb.AppendLine(StringLiterals.StringTable.Get(404526));
      }

      sb.AppendLine(StringLiterals.StringTable.Get(404548));
      FastReport.Export.ExportUtils.WriteLn(stream, sb.ToString());
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private FastReport.VertAlign HorzToVertAt270(FastReport.HorzAlign align) {
      switch (align) {
        case FastReport.HorzAlign.Left :
          return FastReport.VertAlign.Bottom;
        
        case FastReport.HorzAlign.Right :
          return FastReport.VertAlign.Top;
        
        default :
          return FastReport.VertAlign.Center;
      
      }
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private FastReport.HorzAlign VertToHorzAt270(FastReport.VertAlign align) {
      switch (align) {
        case FastReport.VertAlign.Top :
          return FastReport.HorzAlign.Left;
        
        case FastReport.VertAlign.Bottom :
          return FastReport.HorzAlign.Right;
        
        default :
          return FastReport.HorzAlign.Center;
      
      }
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private FastReport.VertAlign HorzToVertAt90(FastReport.HorzAlign align) {
      switch (align) {
        case FastReport.HorzAlign.Left :
          return FastReport.VertAlign.Top;
        
        case FastReport.HorzAlign.Right :
          return FastReport.VertAlign.Bottom;
        
        default :
          return FastReport.VertAlign.Center;
      
      }
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private FastReport.HorzAlign VertToHorzAt90(FastReport.VertAlign align) {
      switch (align) {
        case FastReport.VertAlign.Top :
          return FastReport.HorzAlign.Right;
        
        case FastReport.VertAlign.Bottom :
          return FastReport.HorzAlign.Left;
        
        default :
          return FastReport.HorzAlign.Center;
      
      }
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private FastReport.VertAlign FlipVertAlign(FastReport.VertAlign align) {
      switch (align) {
        case FastReport.VertAlign.Top :
          return FastReport.VertAlign.Bottom;
        
        case FastReport.VertAlign.Bottom :
          return FastReport.VertAlign.Top;
        
        default :
          return FastReport.VertAlign.Center;
      
      }
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private FastReport.HorzAlign FlipHorzAlign(FastReport.HorzAlign align) {
      switch (align) {
        case FastReport.HorzAlign.Left :
          return FastReport.HorzAlign.Right;
        
        case FastReport.HorzAlign.Right :
          return FastReport.HorzAlign.Left;
        
        default :
          return FastReport.HorzAlign.Center;
      
      }
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private void WriteAlignment(System.Text.StringBuilder sb, WNNxUoszii6AGKSg45U.ReportTextObject style) {
      FastReport.HorzAlign horz = style.GetHorzAlign();
      FastReport.VertAlign vert = style.GetVertAlign();
      // Exact angles 90, 180 and 270 remap the alignments. Other angles below 90 or above 270
      // centre both axes. Angles strictly between 90 and 270, other than 180, keep the style's own
      // alignment.
      if (style.Angle != 0) {
        if (style.Angle == 90) {
          vert = HorzToVertAt90(style.GetHorzAlign());
          horz = VertToHorzAt90(style.GetVertAlign());
        } else if (style.Angle == 180) {
          vert = FlipVertAlign(style.GetVertAlign());
          horz = FlipHorzAlign(style.GetHorzAlign());
        } else if (style.Angle == 270) {
          vert = HorzToVertAt270(style.GetHorzAlign());
          horz = VertToHorzAt270(style.GetVertAlign());
        } else if (style.Angle < 90) {
          horz = FastReport.HorzAlign.Center;
          vert = FastReport.VertAlign.Center;
        } else if (style.Angle > 270) {
          horz = FastReport.HorzAlign.Center;
          vert = FastReport.VertAlign.Center;
        }
      }

      // Indent applies only to left or right alignment and uses the padding on that side.
      int indent = 0;
      if (horz == FastReport.HorzAlign.Left)
        indent = style.Padding.Left;
      else if (horz == FastReport.HorzAlign.Right)
        indent = style.Padding.Right;
      // The indent is the padding divided by 10 and rounded with Math.Round's default to-even
      // rule. Padding 25 gives 2.5, which rounds to 2, while padding 35 gives 3.5, which rounds to
      // 4.
      sb.Append(StringLiterals.StringTable.Get(404572)).Append(HorzAlignToString(horz)).Append(StringLiterals.StringTable.Get(404622)).Append(VertAlignToString(vert)).Append(StringLiterals.StringTable.Get(404650)).Append(AngleToRotation(style.Angle)).Append(StringLiterals.StringTable.Get(404686)).Append(StringLiterals.StringTable.Get(404716)).Append(StringLiterals.StringTable.Get(404752)).Append((int) (System.Math.Round(indent / 10d))).AppendLine(StringLiterals.StringTable.Get(362632));
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private void WriteCellFormats(System.IO.Stream stream) {
      System.Text.StringBuilder sb = new System.Text.StringBuilder(4096);
      sb.Append(StringLiterals.StringTable.Get(404776)).Append(styles.Count.ToString()).AppendLine(StringLiterals.StringTable.Get(39236));
      for (int i = 0; i < styles.Count; i++) {
        WNNxUoszii6AGKSg45U.ReportTextObject style = styles[i];
        // GetFormatId rescans the whole list for each style, so the work grows with the square of
        // the style count.
        sb.Append(StringLiterals.StringTable.Get(404812)).Append(GetFormatId(style)).AppendLine(StringLiterals.StringTable.Get(6402));
        sb.Append(StringLiterals.StringTable.Get(404844)).Append(i.ToString()).AppendLine(StringLiterals.StringTable.Get(320098));
        // The + 2 skips the two fixed fills written first by WriteFills.
        sb.Append(StringLiterals.StringTable.Get(404864)).Append((i + 2).ToString()).Append(StringLiterals.StringTable.Get(320098));
        sb.Append(StringLiterals.StringTable.Get(404884)).Append(i.ToString()).AppendLine(StringLiterals.StringTable.Get(320098));
        sb.AppendLine(StringLiterals.StringTable.Get(404908));
        sb.AppendLine(StringLiterals.StringTable.Get(404930));
        sb.AppendLine(StringLiterals.StringTable.Get(404962));
        sb.AppendLine(StringLiterals.StringTable.Get(404994));
        sb.AppendLine(StringLiterals.StringTable.Get(405030));
        // Alignment is written inside this style's cell-format entry, before the closing string.
        WriteAlignment(sb, style);
        sb.AppendLine(StringLiterals.StringTable.Get(405072));
      }

      sb.AppendLine(StringLiterals.StringTable.Get(405086));
      FastReport.Export.ExportUtils.Write(stream, sb.ToString());
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private void WriteCellStyleFormats(System.IO.Stream stream) {
      System.Text.StringBuilder sb = new System.Text.StringBuilder(4096);
      sb.Append(StringLiterals.StringTable.Get(405110));
      sb.Append(StringLiterals.StringTable.Get(405162));
      sb.Append(StringLiterals.StringTable.Get(405200));
      sb.Append(StringLiterals.StringTable.Get(405226));
      sb.Append(StringLiterals.StringTable.Get(405252));
      sb.AppendLine(StringLiterals.StringTable.Get(405282));
      sb.AppendLine(StringLiterals.StringTable.Get(405304));
      sb.AppendLine(StringLiterals.StringTable.Get(405072));
      sb.AppendLine(StringLiterals.StringTable.Get(405380));
      FastReport.Export.ExportUtils.Write(stream, sb.ToString());
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private void WriteCellStyles(System.IO.Stream stream) {
      System.Text.StringBuilder sb = new System.Text.StringBuilder(4096);
      sb.Append(StringLiterals.StringTable.Get(405586));
      FastReport.Export.ExportUtils.Write(stream, sb.ToString());
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private void WriteDifferentialFormats(System.IO.Stream stream) {
      System.Text.StringBuilder sb = new System.Text.StringBuilder(4096);
      sb.Append(StringLiterals.StringTable.Get(405626));
      FastReport.Export.ExportUtils.Write(stream, sb.ToString());
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    private void WriteTableStyles(System.IO.Stream stream) {
      System.Text.StringBuilder sb = new System.Text.StringBuilder(4096);
      sb.Append(StringLiterals.StringTable.Get(405832));
      sb.AppendLine(StringLiterals.StringTable.Get(405852));
      sb.Append(StringLiterals.StringTable.Get(406104));
      sb.Append(StringLiterals.StringTable.Get(406224));
      sb.AppendLine(StringLiterals.StringTable.Get(406240));
      FastReport.Export.ExportUtils.Write(stream, sb.ToString());
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public void ExportWorkbook(FastReport.Export.OoXML.Excel2007Export export) {
      // The whole part is built in memory and handed to the zip as one stream.
      System.IO.Stream stream = new FastReport.MemoryTributary();
      FastReport.Export.ExportUtils.WriteLn(stream, StringLiterals.StringTable.Get(331740));
      FastReport.Export.ExportUtils.WriteLn(stream, StringLiterals.StringTable.Get(406262));
      // Section order is fixed here, so sections written later can refer to the index layout of
      // earlier ones.
      WriteNumberFormats(stream);
      WriteFonts(stream);
      WriteFills(stream);
      WriteBorders(stream);
      WriteCellStyleFormats(stream);
      WriteCellFormats(stream);
      WriteCellStyles(stream);
      WriteDifferentialFormats(stream);
      WriteTableStyles(stream);
      FastReport.Export.ExportUtils.WriteLn(stream, StringLiterals.StringTable.Get(406422));
      // Rewinds the stream so the zip reads it from the start instead of from the end of the
      // written data.
      stream.Position = 0;
      // The entry path is a fixed prefix joined to FileName.
      export.GetZip().AddStream(StringLiterals.StringTable.Get(333788) + FileName, stream);
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    public ExcelStyleWriter() {
      styles = (new System.Collections.Generic.List<WNNxUoszii6AGKSg45U.ReportTextObject>());
      // Ids up to this value are left to built-in formats, and custom ids start one above it.
      customFormatBase = 164;
    }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] 
    internal int AddStylesFromMatrix(TableMatrixSources.TableMatrixSource source) {
      WNNxUoszii6AGKSg45U.ReportTextObject defaultStyle = new WNNxUoszii6AGKSg45U.ReportTextObject();
      // The border colour is set, but with Lines set to None, WriteBorders writes all four sides
      // as empty, so the colour does not reach the output.
      defaultStyle.Border.Color = System.Drawing.Color.Red;
      defaultStyle.Border.Lines = FastReport.BorderLines.None;
      styles.Add(defaultStyle);
      styles.AddRange(source.Matrix.Styles);
      // Returns the cumulative count, which includes every default style added so far.
      return styles.Count;
    }
  }
}
