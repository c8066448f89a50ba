/*
 * Gives typed access to the bitmaps embedded in the assembly. The ResourceManager is created on
 * first use and then reused. Each image property asks it for its named object in the current UI
 * culture and casts the result to Bitmap.
 */
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace BraraVo.Properties
{
    /// <summary>
    /// The dialog's images, read from Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                // The base name ties the manager to the resource set built for this class in its
                // own assembly.
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("BraraVo.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static Bitmap prop_apply
        {
            // A name missing from the resource set gives null, and the cast then yields a null
            // Bitmap.
            get { return (Bitmap)ResourceManager.GetObject("prop_apply", CultureInfo.CurrentUICulture); }
        }

        internal static Bitmap prop_close
        {
            get { return (Bitmap)ResourceManager.GetObject("prop_close", CultureInfo.CurrentUICulture); }
        }

        internal static Bitmap propback
        {
            get { return (Bitmap)ResourceManager.GetObject("propback", CultureInfo.CurrentUICulture); }
        }

        internal static Bitmap prop_helpbk
        {
            get { return (Bitmap)ResourceManager.GetObject("prop_helpbk", CultureInfo.CurrentUICulture); }
        }
    }
}
