using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace System.Drawing.Printing
{
    /// <summary>
    /// Specifies the settings of a printer.
    /// </summary>
    public class PrinterSettings : ICloneable
    {
        #region Fields

        /// <summary>
        /// Filled once by LoadPrinterSettings in the constructor and never replaced afterwards, so
        /// every caller of PaperSizes sees the same collection instance for the life of this
        /// object.
        /// </summary>
        PaperSizeCollection paper_sizes;
        /// <summary>
        /// Holds a single automatic-feed entry, also built once in the constructor; callers that
        /// add to it through Add change what every later reader of PaperSources sees.
        /// </summary>
        PaperSourceCollection paper_sources;
        /// <summary>
        /// Created lazily on first read of DefaultPageSettings and cached, so repeated reads return
        /// the same PageSettings object and changes made to it persist.
        /// </summary>
        PageSettings default_pagesettings;

        /// <summary>
        /// The only printer name this class ever reports: PrinterName, InstalledPrinters and
        /// ToString all read this constant.
        /// </summary>
        const string defaultPrinterName = "PDF";

        #endregion

        #region Contructor

        /// <summary>
        /// Initializes a new instance of the System.Drawing.Printing.PrinterSettings class.
        /// </summary>
        public PrinterSettings()
        {
            // The setter ignores the value, so this assignment has no effect; PrinterName always
            // returns the constant.
            PrinterName = defaultPrinterName;

            // Must run in the constructor because PaperSizes and PaperSources return the fields
            // directly and would be null without it.
            LoadPrinterSettings();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the default page settings for this printer.
        /// </summary>
        public PageSettings DefaultPageSettings
        {
            get
            {
                if (default_pagesettings == null)
                {
                    // The default is A4 at 827 by 1169 hundredths of an inch (8.27 by 11.69
                    // inches), matching the A4 entry in the paper list, with a form-source tray
                    // named "Tray". That tray is not the "Auto" entry held in PaperSources.
                    default_pagesettings = new PageSettings(this, false,
                        new PaperSize(PaperKind.A4, "A4", 827, 1169),
                        new PaperSource(PaperSourceKind.FormSource, "Tray"));
                }
                return default_pagesettings;
            }
        }

        /// <summary>
        /// Gets or sets the duplex mode.
        /// </summary>
        public Duplex Duplex
        {
            // Stored only; nothing in this class reads it back.
            get;
            set;
        }

        /// <summary>
        /// Gets the names of all printers installed on the computer.
        /// </summary>
        public static StringCollection InstalledPrinters
        {
            get
            {
                // A new collection is built on every read, so adding names to the returned object
                // does not affect later reads.
                return new StringCollection(new[] { defaultPrinterName });
            }
        }

        /// <summary>
        /// Gets a value indicating whether the printer is the default printer.
        /// </summary>
        public bool IsDefaultPrinter
        {
            get
            {
                // Always true because this class only ever describes the one fixed printer.
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the printer is valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Always true; no printer lookup happens, so there is nothing that can be invalid.
                return true;
            }
        }

        /// <summary>
        /// Gets the paper sizes supported by this printer.
        /// </summary>
        public PaperSizeCollection PaperSizes
        {
            get
            {
                return paper_sizes;
            }
        }

        /// <summary>
        /// Gets the paper trays available on the printer.
        /// </summary>
        public PaperSourceCollection PaperSources
        {
            get
            {
                return paper_sources;
            }
        }

        /// <summary>
        /// Gets or sets the name of the output file.
        /// </summary>
        public string PrintFileName
        {
            // Stored only; the print controller takes its output path from the document, not from
            // this property.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the printer.
        /// </summary>
        public string PrinterName
        {
            get
            {
                // Returns the constant whatever was assigned, so code that sets a printer name and
                // reads it back will not see its own value.
                return defaultPrinterName;
            }
            // Deliberately empty; assignments are accepted and dropped.
            set
            { }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the output is printed to a file.
        /// </summary>
        public bool PrintToFile
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number of copies to print.
        /// </summary>
        public int Copies
        {
            // Stored only; its default is 0 and nothing here uses it to repeat output.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to assemble output.
        /// </summary>
        public bool Collate
        {
            get;
            set;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fills paper_sizes and paper_sources. The order of the list is the index order callers
        /// see through the collection indexers.
        /// </summary>
        void LoadPrinterSettings()
        {
            /* Paper Data */
            var up = new List<PaperSize>
            {
                /* Sizes in hundredths of an inch */
                new PaperSize (PaperKind.Letter, "Letter", 850, 1100),
                new PaperSize (PaperKind.LetterSmall, "Letter Small", 850, 1100),
                new PaperSize (PaperKind.Tabloid, "Tabloid", 1100, 1700),
                new PaperSize (PaperKind.Ledger, "Ledger", 1700, 1100),
                new PaperSize (PaperKind.Legal, "Legal", 850, 1400),
                new PaperSize (PaperKind.Statement, "Statement", 550, 850),
                new PaperSize (PaperKind.Executive, "Executive", 725, 1050),
                new PaperSize (PaperKind.A3, "A3", 1169, 1654),
                new PaperSize (PaperKind.A4, "A4", 827, 1169),
                new PaperSize (PaperKind.A4Small, "A4 Small", 827, 1169),
                new PaperSize (PaperKind.A5, "A5", 583, 827),
                new PaperSize (PaperKind.B4, "B4 (JIS)", 1012, 1433),
                new PaperSize (PaperKind.B5, "B5 (JIS)", 717, 1012),
                new PaperSize (PaperKind.Folio, "Folio", 850, 1300),
                new PaperSize (PaperKind.Quarto, "Quarto", 846, 1083),
                new PaperSize (PaperKind.Standard10x14, "10×14", 1000, 1400),
                new PaperSize (PaperKind.Standard11x17, "11×17", 1100, 1700),
                new PaperSize (PaperKind.Note, "Note", 850, 1100),
                new PaperSize (PaperKind.Number9Envelope, "Envelope #9", 387, 887),
                new PaperSize (PaperKind.Number10Envelope, "Envelope #10", 412, 950),
                new PaperSize (PaperKind.Number11Envelope, "Envelope #11", 450, 1037),
                new PaperSize (PaperKind.Number12Envelope, "Envelope #12", 475, 1100),
                new PaperSize (PaperKind.Number14Envelope, "Envelope #14", 500, 1150),
                new PaperSize (PaperKind.CSheet, "C size sheet", 1700, 2200),
                new PaperSize (PaperKind.DSheet, "D size sheet", 2200, 3400),
                new PaperSize (PaperKind.ESheet, "E size sheet", 3400, 4400),
                new PaperSize (PaperKind.DLEnvelope, "Envelope DL", 433, 866),
                new PaperSize (PaperKind.C5Envelope, "Envelope C5", 638, 902),
                new PaperSize (PaperKind.C3Envelope, "Envelope C3", 1276, 1803),
                new PaperSize (PaperKind.C4Envelope, "Envelope C4", 902, 1276),
                new PaperSize (PaperKind.C6Envelope, "Envelope C6", 449, 638),
                new PaperSize (PaperKind.C65Envelope, "Envelope C65", 449, 902),
                new PaperSize (PaperKind.B4Envelope, "Envelope B4", 984, 1390),
                new PaperSize (PaperKind.B5Envelope, "Envelope B5", 693, 984),
                new PaperSize (PaperKind.B6Envelope, "Envelope B6", 693, 492),
                new PaperSize (PaperKind.ItalyEnvelope, "Envelope", 433, 906),
                new PaperSize (PaperKind.MonarchEnvelope, "Envelope Monarch", 387, 750),
                new PaperSize (PaperKind.PersonalEnvelope, "6 3/4 Envelope", 362, 650),
                new PaperSize (PaperKind.USStandardFanfold, "US Std Fanfold", 1487, 1100),
                new PaperSize (PaperKind.GermanStandardFanfold, "German Std Fanfold", 850, 1200),
                new PaperSize (PaperKind.GermanLegalFanfold, "German Legal Fanfold", 850, 1300),
                new PaperSize (PaperKind.IsoB4, "B4 (ISO)", 984, 1390),
                new PaperSize (PaperKind.JapanesePostcard, "Japanese Postcard", 394, 583),
                new PaperSize (PaperKind.Standard9x11, "9×11", 900, 1100),
                new PaperSize (PaperKind.Standard10x11, "10×11", 1000, 1100),
                new PaperSize (PaperKind.Standard15x11, "15×11", 1500, 1100),
                new PaperSize (PaperKind.InviteEnvelope, "Envelope Invite", 866, 866),
                new PaperSize (PaperKind.LetterExtra, "Letter Extra", 950, 1200),
                new PaperSize (PaperKind.LegalExtra, "Legal Extra", 950, 1500),
                new PaperSize (PaperKind.A4Extra, "A4 Extra", 927, 1269),
                new PaperSize (PaperKind.LetterTransverse, "Letter Transverse", 850, 1100),
                new PaperSize (PaperKind.A4Transverse, "A4 Transverse", 827, 1169),
                new PaperSize (PaperKind.LetterExtraTransverse, "Letter Extra Transverse", 950, 1200),
                new PaperSize (PaperKind.APlus, "Super A", 894, 1402),
                new PaperSize (PaperKind.BPlus, "Super B", 1201, 1917),
                new PaperSize (PaperKind.LetterPlus, "Letter Plus", 850, 1269),
                new PaperSize (PaperKind.A4Plus, "A4 Plus", 827, 1299),
                new PaperSize (PaperKind.A5Transverse, "A5 Transverse", 583, 827),
                new PaperSize (PaperKind.B5Transverse, "B5 (JIS) Transverse", 717, 1012),
                new PaperSize (PaperKind.A3Extra, "A3 Extra", 1268, 1752),
                new PaperSize (PaperKind.A5Extra, "A5 Extra", 685, 925),
                new PaperSize (PaperKind.B5Extra, "B5 (ISO) Extra", 791, 1087),
                new PaperSize (PaperKind.A2, "A2", 1654, 2339),
                new PaperSize (PaperKind.A3Transverse, "A3 Transverse", 1169, 1654),
                new PaperSize (PaperKind.A3ExtraTransverse, "A3 Extra Transverse", 1268, 1752),
                new PaperSize (PaperKind.JapaneseDoublePostcard, "Japanese Double Postcard", 787, 583),
                new PaperSize (PaperKind.A6, "A6", 413, 583),
                new PaperSize (PaperKind.JapaneseEnvelopeKakuNumber2, "Japanese Envelope Kaku #2", 945, 1307),
                new PaperSize (PaperKind.JapaneseEnvelopeKakuNumber3, "Japanese Envelope Kaku #3", 850, 1091),
                new PaperSize (PaperKind.JapaneseEnvelopeChouNumber3, "Japanese Envelope Chou #3", 472, 925),
                new PaperSize (PaperKind.JapaneseEnvelopeChouNumber4, "Japanese Envelope Chou #4", 354, 807),
                new PaperSize (PaperKind.LetterRotated, "Letter Rotated", 1100, 850),
                new PaperSize (PaperKind.A3Rotated, "A3 Rotated", 1654, 1169),
                new PaperSize (PaperKind.A4Rotated, "A4 Rotated", 1169, 827),
                new PaperSize (PaperKind.A5Rotated, "A5 Rotated", 827, 583),
                new PaperSize (PaperKind.B4JisRotated, "B4 (JIS) Rotated", 1433, 1012),
                new PaperSize (PaperKind.B5JisRotated, "B5 (JIS) Rotated", 1012, 717),
                new PaperSize (PaperKind.JapanesePostcardRotated, "Japanese Postcard Rotated", 583, 394),
                new PaperSize (PaperKind.JapaneseDoublePostcardRotated, "Double Japan Postcard Rotated", 583, 787),
                new PaperSize (PaperKind.A6Rotated, "A6 Rotated", 583, 413),
                new PaperSize (PaperKind.JapaneseEnvelopeKakuNumber2Rotated, "Japan Envelope Kaku #2 Rotated", 1307, 945),
                new PaperSize (PaperKind.JapaneseEnvelopeKakuNumber3Rotated, "Japan Envelope Kaku #3 Rotated", 1091, 850),
                new PaperSize (PaperKind.JapaneseEnvelopeChouNumber3Rotated, "Japan Envelope Chou #3 Rotated", 925, 472),
                new PaperSize (PaperKind.JapaneseEnvelopeChouNumber4Rotated, "Japan Envelope Chou #4 Rotated", 807, 354),
                new PaperSize (PaperKind.B6Jis, "B6 (JIS)", 504, 717),
                new PaperSize (PaperKind.B6JisRotated, "B6 (JIS) Rotated", 717, 504),
                new PaperSize (PaperKind.Standard12x11, "12×11", 1200, 1100),
                new PaperSize (PaperKind.JapaneseEnvelopeYouNumber4, "Japan Envelope You #4", 413, 925),
                new PaperSize (PaperKind.JapaneseEnvelopeYouNumber4Rotated, "Japan Envelope You #4 Rotated", 925, 413),
                new PaperSize (PaperKind.PrcEnvelopeNumber1, "PRC Envelope #1", 402, 650),
                new PaperSize (PaperKind.PrcEnvelopeNumber3, "PRC Envelope #3", 492, 693),
                new PaperSize (PaperKind.PrcEnvelopeNumber4, "PRC Envelope #4", 433, 819),
                new PaperSize (PaperKind.PrcEnvelopeNumber5, "PRC Envelope #5", 433, 866),
                new PaperSize (PaperKind.PrcEnvelopeNumber6, "PRC Envelope #6", 472, 906),
                new PaperSize (PaperKind.PrcEnvelopeNumber7, "PRC Envelope #7", 630, 906),
                new PaperSize (PaperKind.PrcEnvelopeNumber8, "PRC Envelope #8", 472, 1217),
                new PaperSize (PaperKind.PrcEnvelopeNumber9, "PRC Envelope #9", 902, 1276),
                new PaperSize (PaperKind.PrcEnvelopeNumber10, "PRC Envelope #10", 1276, 1803),
                new PaperSize (PaperKind.PrcEnvelopeNumber1Rotated, "PRC Envelope #1 Rotated", 650, 402),
                new PaperSize (PaperKind.PrcEnvelopeNumber3Rotated, "PRC Envelope #3 Rotated", 693, 492),
                new PaperSize (PaperKind.PrcEnvelopeNumber4Rotated, "PRC Envelope #4 Rotated", 819, 433),
                new PaperSize (PaperKind.PrcEnvelopeNumber5Rotated, "PRC Envelope #5 Rotated", 866, 433),
                new PaperSize (PaperKind.PrcEnvelopeNumber6Rotated, "PRC Envelope #6 Rotated", 906, 472),
                new PaperSize (PaperKind.PrcEnvelopeNumber7Rotated, "PRC Envelope #7 Rotated", 906, 630),
                new PaperSize (PaperKind.PrcEnvelopeNumber8Rotated, "PRC Envelope #8 Rotated", 1217, 472),
                new PaperSize (PaperKind.PrcEnvelopeNumber9Rotated, "PRC Envelope #9 Rotated", 1276, 902)
            };

            // Papers
            paper_sizes = new PaperSizeCollection(up.ToArray());

            /* Paper Source Data */
            var uswPaperSource = new List<PaperSource>
            {
                new (PaperSourceKind.AutomaticFeed, "Auto")
            };
            // Only one source exists, so index 0 is the only valid index into PaperSources.
            paper_sources = new PaperSourceCollection(uswPaperSource.ToArray());
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Creates a copy of the System.Drawing.Printing.PrinterSettings.
        /// </summary>
        /// <returns>
        /// A copy of the System.Drawing.Printing.PrinterSettings.
        /// </returns>
        public object Clone()
        {
            // Shallow copy: Duplex, Copies, Collate, PrintToFile and PrintFileName are copied,
            // while DefaultPageSettings and the paper collections are shared with this instance.
            return MemberwiseClone();
        }

        /// <summary>
        /// Converts this PrinterSettings to a human readable string.
        /// </summary>
        /// <returns>
        /// A System.String that represents this PrinterSettings.
        /// </returns>
        public override string ToString()
        {
            // For example, this produces "Printer [PrinterSettings PDF]".
            return "Printer [PrinterSettings " + PrinterName + "]";
        }

        #endregion

        #region PaperSourceCollection class

        /// <summary>
        /// Defines the collection of printer paper tray sources
        /// used by the System.Drawing.Printing.PrinterSettings.
        /// </summary>
        public class PaperSourceCollection : ICollection
        {
            ArrayList _PaperSources = new ArrayList();

            /// <summary>
            /// Initializes a new instance of the
            /// System.Drawing.Printing.PrinterSettings+PaperSourceCollection class.
            /// </summary>
            /// <param name="array">
            /// An array of System.Drawing.Printing.PaperSource objects that represent
            /// the paper trays available on the printer.
            /// </param>
            public PaperSourceCollection(PaperSource[] array)
            {
                // Entries are copied in array order, and null entries are kept as they are. A null
                // array throws when the loop starts.
                foreach (var i in array) _PaperSources.Add(i);
            }
            /// <summary>
            /// Gets the number of paper sources in the collection.
            /// </summary>
            public int Count
            {
                get { return _PaperSources.Count; }
            }

            int ICollection.Count
            {
                get { return _PaperSources.Count; }
            }

            bool ICollection.IsSynchronized
            {
                get { return false; }
            }

            object ICollection.SyncRoot
            {
                get { return this; }
            }

            /// <summary>
            /// Hidden from the editor but still public; it appends to the end and returns the new
            /// zero-based index.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            public int Add(PaperSource paperSource)
            {
                return _PaperSources.Add(paperSource);
            }

            /// <summary>
            /// Gets the paper source at the specified indexed location
            /// in the collection.
            /// </summary>
            /// <param name="index">
            /// An integer representing the zero-based index into the collection.
            /// </param>
            public virtual PaperSource this[int index]
            {
                // An index outside 0 to Count-1 throws from the ArrayList, and the "as" cast
                // yields null for a stored element that is not a PaperSource.
                get { return _PaperSources[index] as PaperSource; }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return _PaperSources.GetEnumerator();
            }

            /// <summary>
            /// Provides an enumerator for the iteration of the paper source objects
            /// stored within this collection.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return _PaperSources.GetEnumerator();
            }

            void ICollection.CopyTo(Array array, int index)
            {
                _PaperSources.CopyTo(array, index);
            }

            /// <summary>
            /// Internal only, so outside code cannot empty the collection.
            /// </summary>
            internal void Clear()
            {
                _PaperSources.Clear();
            }
        }

        #endregion PaperSourceCollection class

        #region PaperSizeCollection class

        /// <summary>
        /// Defines the collection of paper sizes used by the System.Drawing.Printing.PrinterSettings.
        /// </summary>
        public class PaperSizeCollection : ICollection
        {
            ArrayList _PaperSizes = new ArrayList();

            /// <summary>
            /// Initializes a new instance of the System.Drawing.Printing.PrinterSettings+PaperSizeCollection
            /// class.
            /// </summary>
            /// <param name="array">
            /// An array of System.Drawing.Printing.PaperSize objects that represent
            /// the paper sizes supported by the printer.
            /// </param>
            public PaperSizeCollection(PaperSize[] array)
            {
                // Keeps the given order and any duplicates or nulls. A null array throws.
                foreach (var paper in array) _PaperSizes.Add(paper);
            }

            /// <summary>
            /// Gets a count of the paper size objects in the collection.
            /// </summary>
            public int Count
            {
                get { return _PaperSizes.Count; }
            }

            int ICollection.Count
            {
                get { return _PaperSizes.Count; }
            }

            bool ICollection.IsSynchronized
            {
                get { return false; }
            }

            object ICollection.SyncRoot
            {
                get { return this; }
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            public int Add(PaperSize paperSize)
            {
                return _PaperSizes.Add(paperSize);
            }

            /// <summary>
            /// Gets the paper size at the specified indexed location in the collection.
            /// </summary>
            /// <param name="index">
            /// An integer representing the zero-based index into
            /// the collection.
            /// </param>
            public virtual PaperSize this[int index]
            {
                // An index out of range throws; the "as" cast returns null rather than throwing on
                // a wrong element type.
                get { return _PaperSizes[index] as PaperSize; }
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return _PaperSizes.GetEnumerator();
            }

            /// <summary>
            /// Provides an enumerator for the iteration of the paper size objects
            /// stored within this collection.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return _PaperSizes.GetEnumerator();
            }

            void ICollection.CopyTo(Array array, int index)
            {
                _PaperSizes.CopyTo(array, index);
            }

            internal void Clear()
            {
                _PaperSizes.Clear();
            }
        }

        #endregion PaperSizeCollection class

        #region StringCollection class

        /// <summary>
        /// Represents a collection of installed printer names.
        /// </summary>
        public class StringCollection : ICollection
        {
            ArrayList _Strings = new ArrayList();

            /// <summary>
            /// Initializes a new instance of the System.Drawing.Printing.PrinterSettings+StringCollection
            /// class.
            /// </summary>
            /// <param name="array">
            /// An array of strings to be placed in the
            /// collection.
            /// </param>
            public StringCollection(string[] array)
            {
                // Keeps the array order, including null strings and duplicates.
                foreach (var str in array) _Strings.Add(str);
            }

			/// <summary>
			/// Gets a count of the strings in the collection.
			/// </summary>
			public int Count
            {
                get
                {
                    return _Strings.Count;
                }
            }

            int ICollection.Count
            {
                get { return _Strings.Count; }
            }

            bool ICollection.IsSynchronized
            {
                get { return false; }
            }

            object ICollection.SyncRoot
            {
                get { return this; }
            }

            /// <summary>
            /// Gets the string at the specified indexed location in the
            /// collection.
            /// </summary>
            /// <param name="index">
            /// An integer representing the zero-based index into the
            /// collection.
            /// </param>
            public virtual string this[int index]
            {
                // An index out of range throws from the underlying ArrayList.
                get { return _Strings[index] as string; }
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            public int Add(string value)
            {
                return _Strings.Add(value);
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return _Strings.GetEnumerator();
            }

            /// <summary>
            /// Provides an enumerator for the iteration of the string objects
            /// stored within this collection.
            /// </summary>
            public IEnumerator GetEnumerator()
            {
                return _Strings.GetEnumerator();
            }

            void ICollection.CopyTo(Array array, int index)
            {
                _Strings.CopyTo(array, index);
            }
        }

        #endregion
    }
}
