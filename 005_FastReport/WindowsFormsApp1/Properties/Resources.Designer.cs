namespace fastreport.Properties
{
    /// <summary>The resources of the resident report window (Properties/Resources.resx).</summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("fastreport.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>The image of the preview's "sms" button.</summary>
        internal static global::System.Drawing.Bitmap sms => (global::System.Drawing.Bitmap)ResourceManager.GetObject("sms");
    }
}
