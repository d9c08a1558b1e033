using System.Drawing;
using System.Globalization;
using System.Resources;

namespace ObleVan.Properties
{
    /// <summary>
    /// Strongly typed access to Properties/Resources.resx.
    /// </summary>
    internal static class Resources
    {
        static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null) resourceMan = new ResourceManager("ObleVan.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static string PHONE
        {
            get { return ResourceManager.GetString("PHONE", Culture); }
        }

        internal static string PRODUCT_ID
        {
            get { return ResourceManager.GetString("PRODUCT_ID", Culture); }
        }

        internal static Bitmap skin_caption
        {
            get { return (Bitmap)ResourceManager.GetObject("skin_caption", Culture); }
        }

        internal static Bitmap skin_border
        {
            get { return (Bitmap)ResourceManager.GetObject("skin_border", Culture); }
        }

        internal static Bitmap skin_footer
        {
            get { return (Bitmap)ResourceManager.GetObject("skin_footer", Culture); }
        }
    }
}
