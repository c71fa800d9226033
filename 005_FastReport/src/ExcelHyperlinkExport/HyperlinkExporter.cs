/*
 * Collects hyperlinks for an Excel 2007 export and writes them as two matching XML fragments.
 * AddHyperlink stores each cell position and target with a relationship number. BuildHyperlinksXml
 * writes the sheet's hyperlinks element, which points each cell at its number.
 * BuildRelationshipsXml writes the relationship entries that map the same numbers to external
 * targets. Both builders walk the same list in the same order, so the two fragments stay in step.
 */
using System;
using System.Text;
using HyperlinkExporting;

namespace ExcelHyperlinkExport
{
	internal class HyperlinkExporter : HyperlinkExportBase
	{
		/// <summary>
		/// One recorded link: its relationship number, the row and column as passed to
		/// AddHyperlink, and the external target.
		/// </summary>
		private struct HyperlinkEntry
		{
			internal int Id;
			internal int Row;
			internal int Column;
			internal string Target;
			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			internal HyperlinkEntry(int id, int row, int column, string target)
			{
                unchecked { this.Id = id; }
                unchecked { this.Row = row; }
                unchecked { this.Column = column; }
                this.Target = target;
			}
		}

		
		
		private System.Collections.Generic.List<HyperlinkEntry> hyperlinks = new System.Collections.Generic.List<HyperlinkEntry>();
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string GetTargetUrl()
		{
            throw new Exception("Not decalred");
		}
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string GetDisplayText()
		{
            throw new Exception("Not decalred");
		}
        
        public override string FileName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                throw new Exception("Not decalred");
            }
        }
        
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal void AddHyperlink(int row, int column, string target)
		{
			// Numbers start at 2 and grow with the list, so the first link gets rId2 and the
			// second rId3; they stay unique because the shown code only ever adds entries.
			int id = this.hyperlinks.Count + 2;
			this.hyperlinks.Add(new HyperlinkEntry(id, row, column, target));
		}

		internal int Count
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.hyperlinks.Count;
            }
        }
        
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal StringBuilder BuildHyperlinksXml(FastReport.Export.OoXML.Excel2007Export export)
		{
			StringBuilder stringBuilder = new StringBuilder(512);
			// With no links this still yields an empty hyperlinks element.
			stringBuilder.Append("<hyperlinks>");
			foreach (HyperlinkEntry current in this.hyperlinks)
			{
				// The column is shifted by one before the cell reference is built, so a link added
				// at column 0 is passed to GetCellReference as column 1.
				stringBuilder.AppendFormat("<hyperlink ref=\"{0}\" r:id=\"{1}{2}\"/>",
					export.GetCellReference(current.Row, current.Column + 1),
					"rId", current.Id.ToString());
			}
			stringBuilder.Append("</hyperlinks>\n");
			return stringBuilder;
		}
        
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal StringBuilder BuildRelationshipsXml()
		{
			StringBuilder stringBuilder = new StringBuilder(256);
			foreach (HyperlinkEntry current in this.hyperlinks)
			{
				// Target and Id come from QuoteAttributeValue and sit right after the equals sign
				// with no quotes of their own; the Id text matches the r:id written by
				// BuildHyperlinksXml for the same entry.
				stringBuilder.AppendFormat("<Relationship TargetMode=\"External\" Target={0} Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink\" Id={1}/>",
					QuoteAttributeValue(current.Target),
					QuoteAttributeValue("rId" + current.Id.ToString()));
			}
			return stringBuilder;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public HyperlinkExporter()
		{
		}
	}
}
