/*
 * Holds the rules the profile stores share: the name and read-only flag, typed reads layered over
 * the untyped GetValue, existence checks, DataSet export and import, and the change events. Every
 * change goes through RaiseChangeEvent twice. The first call, with changing true, lets a handler
 * cancel, and a cancelled change is dropped. The second call, made after the change, raises
 * Changed. Subclasses call the Verify helpers before touching the store, so a read-only profile or
 * a missing name throws, and section and entry names arrive non-null and trimmed.
 */
using System;
using System.Data;
using System.Globalization;

namespace BraraVo
{
    /// <summary>
    /// Base of the profiles: settings kept as section / entry / value, with the Changing event
    /// (which may cancel) raised before each change and Changed after it. The store itself is
    /// left to the subclass.
    /// </summary>
    public abstract class BraraVoProfile : BraraVoIProfile
    {
        /// <summary>
        /// The store's name. For BraraVoXml it is the path of the file that is read and written.
        /// </summary>
        private string m_name;
        private bool m_readOnly;

        public event ProfileChangingHandler Changing;
        public event ProfileChangedHandler Changed;

        protected BraraVoProfile()
        {
            // DefaultName is abstract, so this calls the subclass override before the subclass
            // constructor body has run.
            m_name = DefaultName;
        }

        protected BraraVoProfile(string name)
        {
            m_name = name;
        }

        protected BraraVoProfile(BraraVoProfile profile)
        {
            m_name = profile.m_name;
            // The copy constructor carries the read-only flag, so a copy of a read-only profile is
            // read-only too.
            m_readOnly = profile.m_readOnly;
        }

        public string Name
        {
            get { return m_name; }
            set
            {
                VerifyNotReadOnly();
                // Null becomes an empty string and surrounding spaces are trimmed. So " a " and
                // "a" count as the same name, and setting an unchanged name raises no events.
                string name = (value == null) ? "" : value.Trim();
                if (m_name == name)
                {
                    return;
                }
                // A cancelled Changing leaves the name as it was and raises no Changed.
                if (!RaiseChangeEvent(true, BraraVoProfileChangeType.Name, null, null, name))
                {
                    return;
                }
                m_name = name;
                RaiseChangeEvent(false, BraraVoProfileChangeType.Name, null, null, name);
            }
        }

        public bool ReadOnly
        {
            get { return m_readOnly; }
            set
            {
                // There is no VerifyNotReadOnly call here, because this setter is how a read-only
                // profile is made writable again.
                if (m_readOnly == value)
                {
                    return;
                }
                if (!RaiseChangeEvent(true, BraraVoProfileChangeType.ReadOnly, null, null, value))
                {
                    return;
                }
                m_readOnly = value;
                RaiseChangeEvent(false, BraraVoProfileChangeType.ReadOnly, null, null, value);
            }
        }

        public abstract string DefaultName { get; }

        public abstract object Clone();

        public abstract void SetValue(string section, string entry, object value);

        /// <summary>The stored text, or null when the section or entry is absent.</summary>
        public abstract object GetValue(string section, string entry);

        public virtual string GetValue(string section, string entry, string defaultValue)
        {
            object value = GetValue(section, entry);
            return (value == null) ? defaultValue : value.ToString();
        }

        public virtual int GetValue(string section, string entry, int defaultValue)
        {
            int result;
            object value = GetValue(section, entry);
            // Parsed with the invariant culture and NumberStyles.Integer. " -12 " gives -12, while
            // "12.0", "abc" or an absent entry give defaultValue.
            return (value != null && int.TryParse(value.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result)) ? result : defaultValue;
        }

        public virtual double GetValue(string section, string entry, double defaultValue)
        {
            double result;
            object value = GetValue(section, entry);
            // NumberStyles.Float with the invariant culture accepts "1.5" and "2e3". "1,5" and
            // "1,000" fail and give defaultValue.
            return (value != null && double.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out result)) ? result : defaultValue;
        }

        public virtual bool GetValue(string section, string entry, bool defaultValue)
        {
            object value = GetValue(section, entry);
            if (value == null)
            {
                return defaultValue;
            }
            string text = value.ToString().Trim();
            int number;
            // Integers are tried first: "0" is false and any other integer, such as "2" or "-1",
            // is true. After that, "true" or "false" in any letter case is accepted, and anything
            // else gives defaultValue.
            if (int.TryParse(text, out number))
            {
                return number != 0;
            }
            bool result;
            return bool.TryParse(text, out result) ? result : defaultValue;
        }

        public virtual bool HasEntry(string section, string entry)
        {
            string[] entries = GetEntryNames(section);
            // Names are compared exactly as given, case included. A missing section, which yields
            // a null list, therefore gives false, and so does an entry spelled differently.
            return entries != null && Array.IndexOf(entries, entry) >= 0;
        }

        public virtual bool HasSection(string section)
        {
            string[] sections = GetSectionNames();
            return sections != null && Array.IndexOf(sections, section) >= 0;
        }

        public abstract void RemoveEntry(string section, string entry);

        public abstract void RemoveSection(string section);

        /// <summary>Entry names of a section in file order, or null when it is absent.</summary>
        public abstract string[] GetEntryNames(string section);

        /// <summary>Section names in file order, or null when there is no store yet.</summary>
        public abstract string[] GetSectionNames();

        public virtual IReadOnlyProfile CloneReadOnly()
        {
            // The copy comes from the subclass's Clone. Its flag is then set directly, so no
            // ReadOnly change events fire on the copy.
            BraraVoProfile profile = (BraraVoProfile)Clone();
            profile.m_readOnly = true;
            return profile;
        }

        /// <summary>
        /// One table per section, one column per entry and a single row of values.
        /// </summary>
        public virtual DataSet GetDataSet()
        {
            // The name becomes the DataSet name, so an empty name throws here before any store is
            // read.
            VerifyName();
            string[] sections = GetSectionNames();
            if (sections == null)
            {
                return null;
            }
            // For sections A{x=1, y=2} and B{z=3}, the result is table A with columns x and y and
            // table B with column z, each holding one row of the stored text.
            DataSet ds = new DataSet(Name);
            foreach (string section in sections)
            {
                DataTable table = ds.Tables.Add(section);
                string[] entries = GetEntryNames(section);
                DataRow row = table.NewRow();
                // row[entry] looks the column up by name, so each column is added before its cell
                // is written.
                foreach (string entry in entries)
                {
                    table.Columns.Add(entry, typeof(string));
                    row[entry] = GetValue(section, entry);
                }
                table.Rows.Add(row);
            }
            return ds;
        }

        /// <summary>Writes the first row of each table back, the table named as the section.</summary>
        public virtual void SetDataSet(DataSet ds)
        {
            if (ds == null)
            {
                throw new ArgumentNullException("ds");
            }
            foreach (DataTable table in ds.Tables)
            {
                // Tables with no rows are skipped and only row 0 is read. Each cell goes through
                // SetValue, so the read-only check, the events and cancellation all apply per
                // value.
                if (table.Rows.Count == 0)
                {
                    continue;
                }
                foreach (DataColumn column in table.Columns)
                {
                    SetValue(table.TableName, column.ColumnName, table.Rows[0][column]);
                }
            }
        }

        protected void VerifyNotReadOnly()
        {
            if (m_readOnly)
            {
                throw new InvalidOperationException("Operation not allowed because ReadOnly property is true.");
            }
        }

        protected void VerifyName()
        {
            if (m_name == null || m_name.Length == 0)
            {
                throw new InvalidOperationException("Operation not allowed because Name property is null or empty.");
            }
        }

        protected void VerifyAndAdjustSection(ref string section)
        {
            if (section == null)
            {
                throw new ArgumentNullException("section");
            }
            // Because of this trim, " Main " and "Main" address the same section in every store
            // call.
            section = section.Trim();
        }

        protected void VerifyAndAdjustEntry(ref string entry)
        {
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }
            entry = entry.Trim();
        }

        /// <summary>
        /// Raises Changing (changing true) or Changed; returns false when a Changing handler
        /// cancelled the change.
        /// </summary>
        protected bool RaiseChangeEvent(bool changing, BraraVoProfileChangeType changeType, string section, string entry, object value)
        {
            if (changing)
            {
                // With no Changing subscriber, the change always goes ahead.
                if (Changing == null)
                {
                    return true;
                }
                ProfileChangingArgs e = new ProfileChangingArgs(changeType, section, entry, value);
                Changing(this, e);
                // All handlers share one args object and run in turn. The last value of Cancel
                // decides, so a later handler can undo an earlier cancel.
                return !e.Cancel;
            }
            if (Changed != null)
            {
                Changed(this, new ProfileChangedArgs(changeType, section, entry, value));
            }
            return true;
        }
    }

    public class ProfileChangedArgs : EventArgs
    {
        private readonly BraraVoProfileChangeType m_changeType;
        private readonly string m_section;
        private readonly string m_entry;
        private readonly object m_value;

        public ProfileChangedArgs(BraraVoProfileChangeType changeType, string section, string entry, object value)
        {
            m_changeType = changeType;
            m_section = section;
            m_entry = entry;
            m_value = value;
        }

        public BraraVoProfileChangeType ChangeType { get { return m_changeType; } }
        public string Section { get { return m_section; } }
        public string Entry { get { return m_entry; } }
        public object Value { get { return m_value; } }
    }

    public class ProfileChangingArgs : ProfileChangedArgs
    {
        private bool m_cancel;

        public ProfileChangingArgs(BraraVoProfileChangeType changeType, string section, string entry, object value)
            : base(changeType, section, entry, value)
        {
        }

        /// <summary>
        /// Set by a Changing handler to stop the change. It is read only after every handler has
        /// run.
        /// </summary>
        public bool Cancel
        {
            get { return m_cancel; }
            set { m_cancel = value; }
        }
    }
}
