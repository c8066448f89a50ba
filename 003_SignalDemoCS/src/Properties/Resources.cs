/*
 * Exposes the program's embedded bitmaps as static properties. Each property loads its image by
 * name through one ResourceManager, which is created on first use and bound to this assembly.
 */
using System.Drawing;
using System.Resources;

namespace SignalDemoCS.Properties
{
    /// <summary>
    /// The program's images, read from Resources.resx (SignalDemoCS.Properties.Resources.resources).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                // Created on first access and then reused by every later property read.
                if (resourceMan == null)
                    resourceMan = new ResourceManager("SignalDemoCS.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        private static Bitmap Get(string name)
        {
            // GetObject returns null for a name that is not in the resource set, so the property
            // then yields null; a stored object that is not a Bitmap makes the cast throw
            // InvalidCastException.
            return (Bitmap)ResourceManager.GetObject(name);
        }

        /// <summary>
        /// None of these properties keeps its bitmap; every read calls Get again and goes back
        /// through ResourceManager.GetObject.
        /// </summary>
        internal static Bitmap Beta21 { get { return Get("Beta21"); } }
        internal static Bitmap Resize { get { return Get("Resize"); } }
        internal static Bitmap Tb_default { get { return Get("Tb_default"); } }
        internal static Bitmap Zenronex { get { return Get("Zenronex"); } }
        internal static Bitmap ZenronexLogo { get { return Get("ZenronexLogo"); } }
        internal static Bitmap main_banner2 { get { return Get("main_banner2"); } }
        internal static Bitmap blackPanelBG_login { get { return Get("blackPanelBG_login"); } }
        internal static Bitmap signal_tab_black { get { return Get("signal_tab_black"); } }
        internal static Bitmap soundon { get { return Get("soundon"); } }
        internal static Bitmap soundoff { get { return Get("soundoff"); } }
        internal static Bitmap movies { get { return Get("movies"); } }
    }
}
