// Stand-in for the missing report engine: barcode objects and the barcode kinds the label wizard
// offers. The symbols are encoded with ZXing.Net, so their sizes are those of the real symbols;
// MaxiCode, which ZXing.Net cannot write, has its fixed size of 30 x 33 modules. A report file
// keeps the kind by its name in Barcodes (attribute BarcodeType).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using FastReport.Barcode;
using ZXing;
using ZXing.Common;

namespace FastReport.Barcode
{
    public abstract partial class BarcodeBase
    {
        private string text = "";
        private int angle;
        private float zoom = 1;

        /// <summary>The encoded symbol: true where a module is dark; null for MaxiCode or data the kind cannot encode.</summary>
        internal BitMatrix Matrix { get; private set; }

        /// <summary>Why the data could not be encoded; empty when they could.</summary>
        internal string Error { get; private set; } = "";

        /// <summary>The ZXing format of the kind; null when ZXing.Net cannot write it.</summary>
        internal abstract BarcodeFormat? Format { get; }

        /// <summary>The width of a module, in report pixels.</summary>
        internal virtual float ModuleSize => 2;

        internal virtual Dictionary<EncodeHintType, object> Hints => new Dictionary<EncodeHintType, object> { [EncodeHintType.MARGIN] = 0 };

        /// <summary>Data the kind can encode, shown until the object is given its own.</summary>
        public virtual string GetDefaultValue() => "12345678";

        /// <summary>Encodes the text for drawing at an angle (degrees) and zoom. The stand-in draws no text under the bars, so showText takes no room.</summary>
        public void Initialize(string text, bool showText, int angle, float zoom)
        {
            this.text = text ?? "";
            this.angle = angle;
            this.zoom = zoom;
            Matrix = null;
            Error = "";
            if (Format == null)
                return;
            try
            {
                Matrix = new MultiFormatWriter().encode(this.text, Format.Value, 0, 0, Hints);
            }
            catch (Exception e) when (e is ArgumentException || e is WriterException || e is InvalidOperationException)
            {
                Error = e.Message;
            }
        }

        /// <summary>The symbol's modules across and down.</summary>
        internal virtual SizeF Modules => Matrix == null ? SizeF.Empty : new SizeF(Matrix.Width, Matrix.Height);

        /// <summary>The size of the symbol as Initialize set it up, in report pixels; a linear code's height is the object's, so it is 0 here.</summary>
        public SizeF CalcBounds()
        {
            SizeF size = new SizeF(Modules.Width * ModuleSize * zoom, this is LinearBarcodeBase ? 0 : Modules.Height * ModuleSize * zoom);
            return angle % 180 == 0 ? size : new SizeF(size.Height, size.Width);
        }
    }

    /// <summary>A barcode of bars in a row.</summary>
    public abstract class LinearBarcodeBase : BarcodeBase
    {
        internal override float ModuleSize => 1;
    }

    public class Barcode128 : LinearBarcodeBase
    {
        internal override BarcodeFormat? Format => BarcodeFormat.CODE_128;
    }

    /// <summary>GS1-128: Code 128 that starts with FNC1 and holds GS1 element strings.</summary>
    public class BarcodeGS1128 : Barcode128
    {
        internal override Dictionary<EncodeHintType, object> Hints
        {
            get
            {
                Dictionary<EncodeHintType, object> hints = base.Hints;
                hints[EncodeHintType.GS1_FORMAT] = true;
                return hints;
            }
        }

        public override string GetDefaultValue() => "0104601234567893";
    }

    public class Barcode39 : LinearBarcodeBase
    {
        internal override BarcodeFormat? Format => BarcodeFormat.CODE_39;
    }

    public class BarcodeQR : BarcodeBase
    {
        internal override BarcodeFormat? Format => BarcodeFormat.QR_CODE;
    }

    public class BarcodeDatamatrix : BarcodeBase
    {
        internal override BarcodeFormat? Format => BarcodeFormat.DATA_MATRIX;
    }

    public class BarcodePDF417 : BarcodeBase
    {
        internal override BarcodeFormat? Format => BarcodeFormat.PDF_417;
        internal override float ModuleSize => 1;
    }

    /// <summary>MaxiCode: always 30 modules across and 33 rows down, whatever it holds.</summary>
    public class BarcodeMaxiCode : BarcodeBase
    {
        internal override BarcodeFormat? Format => null;
        internal override SizeF Modules => new SizeF(30, 33);
    }

    /// <summary>The barcode kinds by the names the designer lists them under.</summary>
    public static class Barcodes
    {
        private static readonly KeyValuePair<string, Type>[] kinds =
        {
            new KeyValuePair<string, Type>("Code39", typeof(Barcode39)),
            new KeyValuePair<string, Type>("Code128", typeof(Barcode128)),
            new KeyValuePair<string, Type>("GS1-128 (UCC/EAN-128)", typeof(BarcodeGS1128)),
            new KeyValuePair<string, Type>("PDF417", typeof(BarcodePDF417)),
            new KeyValuePair<string, Type>("Datamatrix", typeof(BarcodeDatamatrix)),
            new KeyValuePair<string, Type>("MaxiCode", typeof(BarcodeMaxiCode)),
            new KeyValuePair<string, Type>("QR Code", typeof(BarcodeQR)),
        };

        /// <summary>The kind of that name; null when there is none.</summary>
        public static Type GetType(string name) => kinds.FirstOrDefault(k => k.Key == name).Value;

        internal static string GetName(Type type) => kinds.FirstOrDefault(k => k.Value == type).Key;
    }

    /// <summary>An object that shows its text as a barcode.</summary>
    public partial class BarcodeObject : ReportComponentBase
    {
        public BarcodeObject()
        {
            Barcode = new Barcode128();
        }

        public string Text { get; set; } = "";

        /// <summary>The barcode's scale: 1 draws each module at its size.</summary>
        public float Zoom { get; set; } = 1;

        public BarcodeBase Barcode { get; set; }

        /// <summary>The barcode kind as the report file keeps it: its name in Barcodes.</summary>
        public string BarcodeType
        {
            get => Barcodes.GetName(Barcode.GetType());
            set => Barcode = (BarcodeBase)Activator.CreateInstance(Barcodes.GetType(value) ?? throw new System.FormatException("Unknown barcode kind: " + value));
        }

        // the space between the edges and the symbol, as the report file keeps it
        public int PaddingLeft { get; set; }
        public int PaddingTop { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingBottom { get; set; }

        protected override string BaseName => "Barcode";

        /// <summary>Sizes the object to its symbol at its zoom, with the padding: a linear code keeps its height.</summary>
        public void UpdateAutoSize()
        {
            Barcode.Initialize(Text, false, 0, Zoom);
            SizeF size = Barcode.CalcBounds();
            Width = size.Width + PaddingLeft + PaddingRight;
            if (!(Barcode is LinearBarcodeBase))
                Height = size.Height + PaddingTop + PaddingBottom;
        }
    }
}
