/*
 * Keeps the profile as XML in the file named by the profile's Name. Each public call checks and
 * trims its arguments, loads the document through GetXmlDocument and locates nodes with FindChild
 * by tag and name attribute. A change is then written with Save, between the Changing and Changed
 * events. A missing file reads as having no data: getters return null and removals do nothing,
 * while SetValue builds a new document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace BraraVo
{
    /// <summary>
    /// Profile kept in an XML file (mad.xml):
    /// &lt;profile&gt;&lt;section name="..."&gt;&lt;entry name="..."&gt;value&lt;/entry&gt;...
    /// The file is read on each call and written on each change.
    /// </summary>
    public class BraraVoXml : BraraVoProfile
    {
        private const string RootName = "profile";

        public BraraVoXml()
        {
        }

        public BraraVoXml(string fileName)
            : base(fileName)
        {
        }

        public BraraVoXml(BraraVoXml xml)
            : base(xml)
        {
        }

        public override string DefaultName
        {
            // A profile made with the parameterless constructor therefore uses this file in the
            // executable's directory.
            get { return Path.Combine(Application.StartupPath, "mad.xml"); }
        }

        public override object Clone()
        {
            return new BraraVoXml(this);
        }

        private XmlDocument GetXmlDocument()
        {
            if (!File.Exists(Name))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            // FileShare.ReadWrite lets the load proceed even while another handle has the file
            // open for writing.
            using (FileStream fs = new FileStream(Name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                doc.Load(fs);
            }
            return doc;
        }

        private void Save(XmlDocument doc)
        {
            // FileMode.Create truncates the file and rewrites all of it. FileShare.None keeps
            // other handles from opening it during the write.
            using (FileStream fs = new FileStream(Name, FileMode.Create, FileAccess.Write, FileShare.None))
            using (XmlTextWriter writer = new XmlTextWriter(fs, Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                doc.Save(writer);
            }
        }

        private static XmlElement FindChild(XmlNode parent, string tag, string name)
        {
            // Returning null for a null parent lets calls chain, as GetValue does, without
            // checking the section node first.
            if (parent == null)
            {
                return null;
            }
            foreach (XmlNode node in parent.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                // The first element with both the tag and the name wins, so a duplicate name later
                // in the file is never reached.
                if (element != null && element.Name == tag && element.GetAttribute("name") == name)
                {
                    return element;
                }
            }
            return null;
        }

        private static string[] ChildNames(XmlNode parent, string tag)
        {
            List<string> names = new List<string>();
            foreach (XmlNode node in parent.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element != null && element.Name == tag)
                {
                    // Names come back in document order, and a name shared by two elements appears
                    // twice.
                    names.Add(element.GetAttribute("name"));
                }
            }
            return names.ToArray();
        }

        /// <summary>
        /// A null value removes the entry. The file and its section are made when missing.
        /// </summary>
        public override void SetValue(string section, string entry, object value)
        {
            // A null value goes to RemoveEntry before any check here. RemoveEntry does its own
            // read-only check and raises RemoveEntry events, not SetValue ones.
            if (value == null)
            {
                RemoveEntry(section, entry);
                return;
            }
            VerifyNotReadOnly();
            VerifyName();
            VerifyAndAdjustSection(ref section);
            VerifyAndAdjustEntry(ref entry);
            // Handlers of the Changing event see the section and entry names already trimmed.
            if (!RaiseChangeEvent(true, BraraVoProfileChangeType.SetValue, section, entry, value))
            {
                return;
            }
            XmlDocument doc = GetXmlDocument();
            // When no file exists, a fresh document is started with an XML declaration and a
            // profile root element.
            if (doc == null || doc.DocumentElement == null)
            {
                doc = new XmlDocument();
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
                doc.AppendChild(doc.CreateElement(RootName));
            }
            XmlElement sectionNode = FindChild(doc.DocumentElement, "section", section);
            if (sectionNode == null)
            {
                sectionNode = doc.CreateElement("section");
                sectionNode.SetAttribute("name", section);
                doc.DocumentElement.AppendChild(sectionNode);
            }
            XmlElement entryNode = FindChild(sectionNode, "entry", entry);
            if (entryNode == null)
            {
                entryNode = doc.CreateElement("entry");
                entryNode.SetAttribute("name", entry);
                sectionNode.AppendChild(entryNode);
            }
            // The value is stored as its ToString text, so reading it back always gives a string.
            // An int 12 is stored as "12".
            entryNode.InnerText = value.ToString();
            Save(doc);
            RaiseChangeEvent(false, BraraVoProfileChangeType.SetValue, section, entry, value);
        }

        public override object GetValue(string section, string entry)
        {
            VerifyAndAdjustSection(ref section);
            VerifyAndAdjustEntry(ref entry);
            XmlDocument doc = GetXmlDocument();
            if (doc == null)
            {
                return null;
            }
            // A missing section gives a null section node, which FindChild turns into a null
            // entry, so either absence returns null.
            XmlElement entryNode = FindChild(FindChild(doc.DocumentElement, "section", section), "entry", entry);
            return (entryNode == null) ? null : entryNode.InnerText;
        }

        public override void RemoveEntry(string section, string entry)
        {
            VerifyNotReadOnly();
            VerifyAndAdjustSection(ref section);
            VerifyAndAdjustEntry(ref entry);
            XmlDocument doc = GetXmlDocument();
            if (doc == null)
            {
                return;
            }
            XmlElement entryNode = FindChild(FindChild(doc.DocumentElement, "section", section), "entry", entry);
            // An absent entry returns before the Changing event, so removing it raises no events
            // at all.
            if (entryNode == null)
            {
                return;
            }
            if (!RaiseChangeEvent(true, BraraVoProfileChangeType.RemoveEntry, section, entry, null))
            {
                return;
            }
            entryNode.ParentNode.RemoveChild(entryNode);
            Save(doc);
            RaiseChangeEvent(false, BraraVoProfileChangeType.RemoveEntry, section, entry, null);
        }

        public override void RemoveSection(string section)
        {
            VerifyNotReadOnly();
            VerifyAndAdjustSection(ref section);
            XmlDocument doc = GetXmlDocument();
            if (doc == null)
            {
                return;
            }
            XmlElement sectionNode = FindChild(doc.DocumentElement, "section", section);
            if (sectionNode == null)
            {
                return;
            }
            if (!RaiseChangeEvent(true, BraraVoProfileChangeType.RemoveSection, section, null, null))
            {
                return;
            }
            doc.DocumentElement.RemoveChild(sectionNode);
            Save(doc);
            RaiseChangeEvent(false, BraraVoProfileChangeType.RemoveSection, section, null, null);
        }

        public override string[] GetEntryNames(string section)
        {
            VerifyAndAdjustSection(ref section);
            XmlDocument doc = GetXmlDocument();
            if (doc == null)
            {
                return null;
            }
            XmlElement sectionNode = FindChild(doc.DocumentElement, "section", section);
            // An existing section with no entries gives an empty array, not null.
            return (sectionNode == null) ? null : ChildNames(sectionNode, "entry");
        }

        public override string[] GetSectionNames()
        {
            XmlDocument doc = GetXmlDocument();
            if (doc == null || doc.DocumentElement == null)
            {
                return null;
            }
            return ChildNames(doc.DocumentElement, "section");
        }
    }
}
