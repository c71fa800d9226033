/*
 * Holds one image's name, path, original name and suppression settings as a plain mutable record,
 * with no validation or derived values.
 */
namespace FastReport.Design.ImportPlugins.RPT
{
    public class ImageRef
    {
        private string _ImageName;
        private string _ImagePath;
        private string _imageOrigName;
        private string _ImageSupressOption;
        private bool _ImageSuppress;

        public string ImageName
        {
            get { return _ImageName; }
            set { _ImageName = value; }
        }
        public string ImagePath
        {
            get { return _ImagePath; }
            set { _ImagePath = value; }
        }
        public string ImageOrigName
        {
            get { return _imageOrigName; }
            set { _imageOrigName = value; }
        }
        /// <summary>
        /// The text option and the ImageSuppress flag are stored separately; setting one never
        /// updates the other.
        /// </summary>
        public string ImageSupressOption
        {
            get { return _ImageSupressOption; }
            set { _ImageSupressOption = value; }
        }
        public bool ImageSuppress
        {
            get { return _ImageSuppress; }
            set { _ImageSuppress = value; }
        }

        /// <summary>
        /// Only the name is set here; the other strings stay null and ImageSuppress stays false
        /// until assigned.
        /// </summary>
        public ImageRef(string sImageName)
        {
            _ImageName = sImageName;
        }
    }
}
