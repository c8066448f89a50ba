/*
 * Provides one shared helper that localizes Windows Forms by reapplying component resources under
 * a chosen UI culture. It also restyles news DataGridViews and their host controls from color and
 * font entries read out of a profile file. ApplyXMLSettings opens the profile at the dialog's file
 * path and reads entries from the section named by the category. It builds header, row and
 * alternating-row cell styles and pushes them through SetDataGridView onto one or two grids, then
 * onto a user control and, optionally, a tab control. String-to-color and string-to-font helpers
 * turn stored text into drawing objects, with fallbacks for empty values. The interfaces, handler
 * delegates and change-type enum at the end describe the section-and-entry store the profile is
 * read through.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.Data;
using System.ComponentModel;

namespace BraraVo
{
    /// <summary>
    /// Single instance reached through GetCurrentUtilities. The private constructor stops other
    /// code from creating more, so the color properties below hold state shared by every caller.
    /// </summary>
    [Serializable]
    public sealed class utility
    {
        private utility()
        { }

        /// <summary>
        /// Created eagerly when the type is first used, so GetCurrentUtilities never returns null.
        /// </summary>
        private static readonly utility oUtil = new utility();

        public static utility GetCurrentUtilities
        {
            get { return oUtil; }
        }

        /// <summary>
        /// Sets the calling thread's UI culture before loading resources, so
        /// ComponentResourceManager picks the resources for lang. The culture stays changed even
        /// when form is null, and an unknown culture name makes the CultureInfo constructor throw.
        /// formType chooses which resource set is read.
        /// </summary>
        public void SetLang(string lang, Form form, Type formType)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(lang);
            if (form != null)
            {
                ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(formType);
                // "$this" is the resource key prefix for the form's own properties. Child controls
                // are keyed by their Name instead.
                resources.ApplyResources(form, "$this");
                AppLang(form, resources);
            }
        }
        /// <summary>
        /// Walks the control tree depth first: each child gets its resources applied by name before
        /// its own children are visited, so the root is left to the caller. MenuStrip items are not
        /// in Controls, so they are reached through Items instead.
        /// </summary>
        private static void AppLang(Control control, System.ComponentModel.ComponentResourceManager resources)
        {
            if (control is MenuStrip)
            {
                resources.ApplyResources(control, control.Name);
                MenuStrip topItem = (MenuStrip)control;
                if (topItem.Items.Count > 0)
                {
                    // The foreach casts every top-level item to ToolStripMenuItem, so a MenuStrip
                    // whose top row holds another item kind throws InvalidCastException here.
                    foreach (ToolStripMenuItem item in topItem.Items)
                    {
                        AppLang(item, resources);
                    }
                }
            }
            foreach (Control control1 in control.Controls)
            {
                resources.ApplyResources(control1, control1.Name);
                AppLang(control1, resources);
            }
        }
        /// <summary>
        /// Applies resources to a menu item and then recursively to its drop-down entries, so
        /// nested submenus at any depth are localized. A null item, as produced by the as-cast
        /// below for non-menu entries, is ignored.
        /// </summary>
        private static void AppLang(ToolStripMenuItem item, System.ComponentModel.ComponentResourceManager resources)
        {
            if (item != null)
            {
                resources.ApplyResources(item, item.Name);
                ToolStripMenuItem parentItem = item;
                if (parentItem.DropDownItems.Count > 0)
                {
                    // Drop-down entries that are not ToolStripMenuItem, such as separators, are skipped.
                    foreach (ToolStripItem item1 in parentItem.DropDownItems)
                    {
                        AppLang(item1 as ToolStripMenuItem, resources);
                    }
                }
            }
        }

        /// <summary>
        /// Default colors, settable through the properties below; values persist on the shared
        /// instance for every caller.
        /// </summary>
        private Color cBackColor = Color.Black;

        public Color BackColor
        {
            get
            {
                return this.cBackColor;
            }
            set
            {
                this.cBackColor = value;
            }
        }

        private Color cTabSelectedBackColor_StreamingNews = Color.MidnightBlue;
        private Color cTabSelectedBackColor_QueryNews = Color.MidnightBlue;

        public Color TabSelectedBackColor_StreamingNews
        {
            get
            {
                return this.cTabSelectedBackColor_StreamingNews;
            }
            set
            {
                this.cTabSelectedBackColor_StreamingNews = value;
            }
        }
        public Color TabSelectedBackColor_QueryNews
        {
            get
            {
                return this.cTabSelectedBackColor_QueryNews;
            }
            set
            {
                this.cTabSelectedBackColor_QueryNews = value;
            }
        }

        /// <summary>
        /// Copies the prepared styles onto one grid. styleRow must be non-null because its colors
        /// are read unconditionally; its back color fills both the rows and the empty area below
        /// them. Header and alternating styles replace the grid's current ones only when supplied,
        /// and the grid font changes only when the row style carries one.
        /// </summary>
        private void SetDataGridView(DataGridView dgv, DataGridViewCellStyle styleRow, DataGridViewCellStyle styleHeader, DataGridViewCellStyle styleAlternating)
        {
            if (dgv != null)
            {
                dgv.BackColor = styleRow.BackColor;
                if (styleHeader != null)
                {
                    dgv.ColumnHeadersDefaultCellStyle = styleHeader;
                }
                dgv.BackgroundColor = styleRow.BackColor;
                dgv.RowsDefaultCellStyle = styleRow;
                if (styleAlternating != null)
                {
                    dgv.AlternatingRowsDefaultCellStyle = styleAlternating;
                }
                if (styleRow.Font != null)
                {
                    dgv.Font = styleRow.Font;
                }
                dgv.ForeColor = styleRow.ForeColor;
            }
        }

        /// <summary>
        /// obj is read as: index 0 the streaming grid, index 1 a UserControl, then either a
        /// BraraVoCustomTabControl at index 2 (exactly three elements) or the query grid at index
        /// 3. Entries absent from the profile leave their style property unset. Entries present but
        /// empty fall back to MidnightBlue or the default font.
        /// </summary>
        public void ApplyXMLSettings(string sCategories, object[] obj)
        {
            System.Object[] objList = (System.Object[])obj;
            DataGridView m_StreamingNews = (DataGridView)objList[0];
            DataGridView m_QueryNews = null;
            if (objList.Length > 3 && objList[3] != null) {
                m_QueryNews = (DataGridView)objList[3];
            }
            DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsAlternatingStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsSelectionStyle = new DataGridViewCellStyle();

            BraraVoProfile[] profile = null;
            string sFilePath = BraraVoPropDialog.FilePath;

            // The array always gets one slot, but the slot stays null when the file does not
            // exist, so the next block's handler then reports the failure. Exceptions from opening
            // the file are shown to the user, and execution continues into the styling block.
            try
            {
                profile = new BraraVoProfile[1];
                if (System.IO.File.Exists(sFilePath))
                {
                    profile[0] = new BraraVoXml(sFilePath);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message.ToString());
            }

            try
            {
                string[] sEventNames = profile[0].GetSectionNames();
                if (sEventNames != null)
                {
                    for (int i = 0; i < sEventNames.Length; i++)
                    {
                        // IndexOf returning 0 means sCategories begins with the section name. For
                        // example, category "Query News" matches a section "Query News" and also
                        // one named "Query". Entries are then read from the section named
                        // sCategories itself, and the styling below runs once for every matching
                        // section name.
                        if (sCategories.IndexOf(sEventNames[i].ToString()) == 0)
                        {
                            string[] sSubCatNames = profile[0].GetEntryNames(sCategories);
                            if (sSubCatNames != null)
                            {
                                // Each recognized entry name sets one style property, and
                                // unrecognized names are ignored. GetValue is given an empty
                                // default, so a blank or absent value reaches String2Color as
                                // empty and yields MidnightBlue.
                                for (int j = 0; j < sSubCatNames.Length; j++)
                                {
                                    if (sSubCatNames[j] == "Header BackColor")
                                    {
                                        headerStyle.BackColor = String2Color(profile[0].GetValue(sCategories, sSubCatNames[j], ""), Color.MidnightBlue);
                                    }
                                    if (sSubCatNames[j] == "Header ForeColor")
                                    {
                                        headerStyle.ForeColor = String2Color(profile[0].GetValue(sCategories, sSubCatNames[j], ""), Color.MidnightBlue);
                                    }
                                    if (sSubCatNames[j] == "Row BackColor")
                                    {
                                        rowsStyle.BackColor = String2Color(profile[0].GetValue(sCategories, sSubCatNames[j], ""), Color.MidnightBlue);
                                    }
                                    if (sSubCatNames[j] == "Row ForeColor")
                                    {
                                        rowsStyle.ForeColor = String2Color(profile[0].GetValue(sCategories, sSubCatNames[j], ""), Color.MidnightBlue);
                                    }
                                    if (sSubCatNames[j] == "Alternating Row BackColor")
                                    {
                                        rowsAlternatingStyle.BackColor = String2Color(profile[0].GetValue(sCategories, sSubCatNames[j], ""), Color.MidnightBlue);
                                    }
                                    if (sSubCatNames[j] == "Alternating Row ForeColor")
                                    {
                                        rowsAlternatingStyle.ForeColor = String2Color(profile[0].GetValue(sCategories, sSubCatNames[j], ""), Color.MidnightBlue);
                                    }
                                    if (sSubCatNames[j] == "Selected Row BackColor")
                                    {
                                        rowsSelectionStyle.SelectionBackColor = String2Color(profile[0].GetValue(sCategories, sSubCatNames[j], ""), Color.MidnightBlue);
                                    }
                                    if (sSubCatNames[j] == "Selected Row ForeColor")
                                    {
                                        rowsSelectionStyle.SelectionForeColor = String2Color(profile[0].GetValue(sCategories, sSubCatNames[j], ""), Color.MidnightBlue);
                                    }
                                    if (sSubCatNames[j] == "Default Font")
                                    {
                                        rowsStyle.Font = String2Font(profile[0].GetValue(sCategories, sSubCatNames[j], ""));
                                    }
                                    if (sSubCatNames[j] == "Header Font")
                                    {
                                        headerStyle.Font = String2Font(profile[0].GetValue(sCategories, sSubCatNames[j], ""));
                                    }
                                }
                                // Alternating rows take the row font so that both row kinds render
                                // in the same typeface.
                                if (rowsStyle.Font != null)
                                {
                                    rowsAlternatingStyle.Font = rowsStyle.Font;
                                }

                                SetDataGridView(m_StreamingNews, rowsStyle, headerStyle, rowsAlternatingStyle);
                                if (m_QueryNews != null) {
                                    SetDataGridView(m_QueryNews, rowsStyle, headerStyle, rowsAlternatingStyle);
                                }

                                UserControl obj1 = null;
                                // A value at index 1 that is not a UserControl makes the cast
                                // throw; the empty catch drops it and styling continues. For "News
                                // Story" the control also takes the row text color and font, while
                                // the other two categories set only the back color.
                                try
                                {
                                    obj1 = (UserControl)objList[1];
                                    if (obj1 != null)
                                    {
                                        if (sCategories == "Streaming News")
                                        {
                                            obj1.BackColor = rowsStyle.BackColor;
                                        }
                                        if (sCategories == "Query News")
                                        {
                                            obj1.BackColor = rowsStyle.BackColor;
                                        }
                                        if (sCategories == "News Story")
                                        {
                                            obj1.BackColor = rowsStyle.BackColor;
                                            obj1.ForeColor = rowsStyle.ForeColor;
                                            if (rowsStyle.Font != null)
                                            {
                                                obj1.Font = rowsStyle.Font;
                                            }
                                        }
                                    }
                                }
                                catch { }
                                // Tab control styling runs only for a three-element array. With
                                // four elements, index 3 is the query grid and index 2 is not
                                // read.
                                if (objList.Length == 3)
                                {
                                    BraraVo.BraraVoCustomTabControl obj2 = null;
                                    try
                                    {
                                        obj2 = (BraraVo.BraraVoCustomTabControl)objList[2];
                                        if (obj2 != null)
                                        {
                                            // Page 0 is treated as the streaming page and page 1
                                            // as the query page. A control with fewer pages throws
                                            // ArgumentOutOfRangeException, which the empty catch
                                            // swallows. Both selected-tab colors come from the
                                            // header back color.
                                            if (sCategories == "Streaming News")
                                            {
                                                obj2.TabPages[0].BackColor = rowsStyle.BackColor;
                                                obj2.TabSelectedBackColor_StreamingNews = headerStyle.BackColor;
                                            }
                                            if (sCategories == "Query News")
                                            {
                                                obj2.TabPages[1].BackColor = headerStyle.BackColor;
                                                obj2.TabSelectedBackColor_QueryNews = headerStyle.BackColor;
                                            }
                                        }
                                    }
                                    catch { }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Concatenating the exception converts all of it to text, so the message box shows
                // the type and stack trace as well as the message.
                MessageBox.Show(exc + "");
            }
        }

        /// <summary>
        /// Resolves the type as "&lt;assembly simple name&gt;.&lt;className&gt;", so the form class
        /// must live in a namespace equal to the executing assembly's name and have a public
        /// parameterless constructor. If no type matches, GetType returns null and CreateInstance
        /// throws ArgumentNullException.
        /// </summary>
        public static Form GetFormObject(string className)
        {
            Assembly aa = Assembly.GetExecutingAssembly();
            AssemblyName an = aa.GetName();
            Type type = aa.GetType(an.Name + "." + className);
            return (Form)Activator.CreateInstance(type);
        }

        /// <summary>
        /// Writes RGB hex with a 0x prefix and two digits per channel, dropping alpha. For example,
        /// R=25, G=25, B=112 gives "0x191970".
        /// </summary>
        private static string Color2String(Color color)
        {
            string s = string.Format(
                    "0x{0:X2}{1:X2}{2:X2}",
                    color.R, color.G, color.B);
            string s1 = s.TrimEnd(new char[] { });
            return s1.Replace("\0", "");
        }

        /// <summary>
        /// An empty TrimEnd argument trims trailing whitespace, and only afterwards are NUL
        /// characters removed, so "Red \0" becomes "Red ". Text the converter cannot parse throws
        /// to the caller. In ApplyXMLSettings this lands in the outer handler, ending the remaining
        /// styling with a message box.
        /// </summary>
        private static Color String2Color(string sColor, Color dColor)
        {
            string s = sColor.TrimEnd(new char[] { });
            string s1 = s.Replace("\0", "");
            if (s1 == null || s1.Length == 0)
            {
                return dColor;
            }
            return (Color)new ColorConverter().ConvertFromString(s1);
        }

        /// <summary>
        /// Serializes a font in FontConverter's text form, the same form String2Font parses back.
        /// </summary>
        private static string Font2String(Font font)
        {
            string sfont = (string)new FontConverter().ConvertToString(font);
            string sfont1 = sfont.TrimEnd(new char[] { });
            return sfont1.Replace("\0", "");
        }

        /// <summary>
        /// Empty input after trimming and NUL removal yields a regular 8.25 point Microsoft Sans
        /// Serif font; any other text is parsed by FontConverter, which throws on text it cannot
        /// read.
        /// </summary>
        private static Font String2Font(string sFont)
        {
            Font TheFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F,
            System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            string sFont1 = sFont.TrimEnd(new char[] { });
            string sFont2 = sFont1.Replace("\0", "");
            if (sFont2.Length == 0)
            {
                return TheFont;
            }
            return (Font)new FontConverter().ConvertFromString(sFont2);
        }
    }
    /// <summary>
    /// Read access to a store of named sections, each holding named entries. Each typed GetValue
    /// overload takes a default value of its own return type, alongside an untyped object getter
    /// and a DataSet export.
    /// </summary>
    public interface IReadOnlyProfile : ICloneable
    {
        string Name { get; }
        object GetValue(string section, string entry);
        string GetValue(string section, string entry, string defaultValue);
        int GetValue(string section, string entry, int defaultValue);
        double GetValue(string section, string entry, double defaultValue);
        bool GetValue(string section, string entry, bool defaultValue);
        bool HasEntry(string section, string entry);
        bool HasSection(string section);
        string[] GetEntryNames(string section);
        string[] GetSectionNames();
        DataSet GetDataSet();
    }
    /// <summary>
    /// Writable profile that redeclares Name with a setter and adds entry and section removal, bulk
    /// DataSet replacement, a read-only clone, and Changing and Changed events using the delegates
    /// below.
    /// </summary>
    public interface BraraVoIProfile : IReadOnlyProfile, ICloneable
    {
        new string Name { get; set; }
        string DefaultName { get; }
        bool ReadOnly { get; set; }
        void SetValue(string section, string entry, object value);
        void RemoveEntry(string section, string entry);
        void RemoveSection(string section);
        void SetDataSet(DataSet ds);
        IReadOnlyProfile CloneReadOnly();
        event ProfileChangingHandler Changing;
        event ProfileChangedHandler Changed;
    }
    public delegate void ProfileChangingHandler(object sender, ProfileChangingArgs e);
    public delegate void ProfileChangedHandler(object sender, ProfileChangedArgs e);

    /// <summary>
    /// Kinds of profile change, matching the write members of BraraVoIProfile: the Name and
    /// ReadOnly setters, SetValue, RemoveEntry and RemoveSection, plus Other.
    /// </summary>
    public enum BraraVoProfileChangeType
    {
        Name,
        ReadOnly,
        SetValue,
        RemoveEntry,
        RemoveSection,
        Other
    }
}
