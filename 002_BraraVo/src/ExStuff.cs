using System;
using System.Windows.Forms;

namespace BraraVo
{
    /// <summary>
    /// Entry point that the hosts create by reflection to apply the saved fonts and colours of a
    /// section without opening the dialog.
    /// </summary>
    public class ExStuff
    {
        /// <summary>
        /// obj is laid out as for BraraVoPropDialog: [0] grid, [1] UserControl, [2] tab control,
        /// [3] folder holding mad.xml, [4] second grid. With the folder given, the profile is read
        /// from there and the second grid goes to utility.ApplyXMLSettings in its slot [3].
        /// </summary>
        public void ExApplyXMLSettings(string section, object[] obj)
        {
            object[] args = obj;
            if (obj.Length >= 4)
            {
                if (obj[3] != null)
                {
                    BraraVoPropDialog.FilePath = obj[3].ToString() + @"\mad.xml";
                }
                args = new object[] { obj[0], obj[1], obj[2], obj.Length >= 5 ? obj[4] : null };
            }
            utility.GetCurrentUtilities.ApplyXMLSettings(section, args);
        }

        /// <summary>
        /// A news grid and its tab control.
        /// </summary>
        public void ExApplyXMLSettings(DataGridView grid, string section, object tabControl)
        {
            utility.GetCurrentUtilities.ApplyXMLSettings(section, new object[] { grid, null, tabControl });
        }
    }
}
