/*
 * Keeps one process-wide table of number format holders and date format holders behind static
 * methods, each of which forwards to a single private instance created at type initialization. For
 * each kind there is a names list and a values list: AddItem appends to both, RemoveItem removes
 * from both, and Contains looks only at names. The constructor adds the built-in entries first and
 * records their count, so every entry past that count was added later. SerializeTable writes only
 * those later entries to formattable.xml in the configuration folder, and DeSerializeTable appends
 * the entries read back from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using QuadaVan.Serialization;
using QuadaVan.Text;

namespace QuadaVan.Controls
{
    /// <summary>
    /// Store and manage FormatHolder.
    /// Clients can Add and Remove FormatHolder.
    /// </summary>
    public sealed class FormatHolderSingleton
    {
        static FormatHolderSingleton _me = new FormatHolderSingleton();
        /// <summary>
        /// Number of built-in entries at the front of each list, taken from AddItem's return value.
        /// Indices below it are treated as built-in and are skipped when saving.
        /// </summary>
        static int _builtInCountN;
        static int _builtInCountD;

        /// <summary>
        /// Each AddItem call puts the name and the holder at the same position in their two lists.
        /// </summary>
        List<string> _namesN;
        List<string> _namesD;
        List<FormatHolderNumber> _valuesN;
        List<FormatHolderDate> _valuesD;

        private FormatHolderSingleton()
        {
            _namesN = new List<string>();
            _namesD = new List<string>();
            _valuesD = new List<FormatHolderDate>();
            _valuesN = new List<FormatHolderNumber>();
            CreateBuilin();
        }

        private void CreateBuilin()
        {
            AddItem(new FormatHolderNumber("CreateBuilin"));
            AddItem(new FormatHolderNumber("CreateBuilin", false, 2, false, "", ""));
            AddItem(new FormatHolderNumber("CreateBuilin", true, 0, false, "", ""));
            AddItem(new FormatHolderNumber("CreateBuilin", true, 2, false, "", ""));
            AddItem(new FormatHolderNumber("CreateBuilin", true, 0, true, "", ""));
            AddItem(new FormatHolderNumber("CreateBuilin", true, 2, true, "", ""));
            AddItem(new FormatHolderNumber("CreateBuilin", true, 0, true, "", ""));
            AddItem(new FormatHolderNumber("\\", true, 0, true, "\\\\", ""));
            // AddItem returns the list count after adding, so this stores the number of built-in
            // number entries, which is nine.
            _builtInCountN = AddItem(new FormatHolderNumber("$", true, 2, true, "$", ""));

            //Date
            AddItem(new FormatHolderDate("CreateBuilin"));
            AddItem(new FormatHolderDate("CreateBuilin", "yyyy/MM/dd"));
            AddItem(new FormatHolderDate("CreateBuilin", "yy/MM/dd"));
            AddItem(new FormatHolderDate("CreateBuilin", "yyyy”NMM/dd"));
            AddItem(new FormatHolderDate("CreateBuilin", "hh:mm:ss"));
            AddItem(new FormatHolderDate("CreateBuilin", "HH:mm:ss"));
            AddItem(new FormatHolderDate("CreateBuilin", "hh:mm"));
            AddItem(new FormatHolderDate("CreateBuilin", "HH:mm"));
            AddItem(new FormatHolderDate("CreateBuilin", "MM/dd"));
            AddItem(new FormatHolderDate("CreateBuilin", "MM/dd(ddd)"));
            // Likewise, eleven built-in date entries.
            _builtInCountD = AddItem(new FormatHolderDate("CreateBuilin", "MM/dd dddd"));
        }

        private int AddItem(FormatHolderNumber fh)
        {
            _namesN.Add(fh.Name);
            _valuesN.Add(fh);
            // Returns the new count, not the index of the added item.
            return _namesN.Count;
        }

        private int AddItem(FormatHolderDate fh)
        {
            _namesD.Add(fh.Name);
            _valuesD.Add(fh);
            return _namesD.Count;
        }

        private void RemoveItem(FormatHolderNumber fn)
        {
            // List.Remove drops only the first entry equal to its argument. The name and the
            // holder are removed independently, each by its own equality.
            _namesN.Remove(fn.Name);
            _valuesN.Remove(fn);
        }

        private void RemoveItem(FormatHolderDate fd)
        {
            _namesD.Remove(fd.Name);
            _valuesD.Remove(fd);
        }

        private bool ContainsN(string name)
        {
            return _namesN.Contains(name);
        }

        private bool ContainsD(string name)
        {
            return _namesD.Contains(name);
        }

        private FormatHolderNumber[] GetListNumber()
        {
            return _valuesN.ToArray();
        }

        private FormatHolderDate[] GetListDate()
        {
            return _valuesD.ToArray();
        }

        private bool IsBuiltIn(FormatHolderDate fd)
        {
            // IndexOf finds the first entry with this name, so any entry whose name matches a
            // built-in name also counts as built-in.
            if (_namesD.Contains(fd.Name))
            {
                int index = _namesD.IndexOf(fd.Name);
                if (index < _builtInCountD)
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsBuiltIn(FormatHolderNumber fd)
        {
            if (_namesN.Contains(fd.Name))
            {
                int index = _namesN.IndexOf(fd.Name);
                if (index < _builtInCountN)
                {
                    return true;
                }
            }
            return false;
        }

        private void Serialize()
        {
            // Only entries past the built-in counts go to the file, numbers first and then dates.
            ZebraList list = new ZebraList();
            for (int i = _builtInCountN; i < _valuesN.Count; i++)
            {
                list.Add(_valuesN[i]);
            }
            for (int i = _builtInCountD; i < _valuesD.Count; i++)
            {
                list.Add(_valuesD[i]);
            }

            // The file sits under the application base directory, so saving needs write access
            // there.
            string append = AppDomain.CurrentDomain.BaseDirectory;
            string dir = append + EnvironmentQuadaVan.Path_Conf;
            string path = dir + "/formattable.xml";

            // With no user entries the file is deleted instead of being written empty, so a later
            // DeSerialize finds nothing to load.
            if (list.Count == 0)
            {
                if (Directory.Exists(dir) && File.Exists(path))
                {
                    File.Delete(path);
                }
                return;
            }
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            QuadaVanSerializer zs = new QuadaVanSerializer("formatinfo");
            zs.Serialize(list, path);
        }

        private void DeSerialize()
        {
            string append = AppDomain.CurrentDomain.BaseDirectory;
            string dir = append + EnvironmentQuadaVan.Path_Conf;
            string path = dir + "/formattable.xml";

            if (Directory.Exists(dir) && File.Exists(path))
            {
                // read file
                QuadaVanSerializer zs = new QuadaVanSerializer("formatinfo");
                // A file whose root object is not a ZebraList gives null through as, and nothing
                // is loaded.
                ZebraList list = zs.DeSerialize(path) as ZebraList;

                if (list != null)
                {
                    // Dates are tested before numbers, and items of neither type are skipped.
                    // Loaded entries are appended after whatever the lists already hold; nothing
                    // is cleared first.
                    foreach (IZDockSerializable item in list)
                    {
                        if (item is FormatHolderDate)
                            AddItem(item as FormatHolderDate);
                        else if (item is FormatHolderNumber)
                            AddItem(item as FormatHolderNumber);
                    }
                }
            }
        }

        public static void Add(FormatHolderDate fhd)
        {
            // There is no Contains check here, so a duplicate name is accepted and added as a
            // further entry.
            _me.AddItem(fhd);
        }

        public static void Add(FormatHolderNumber fhn)
        {
            _me.AddItem(fhn);
        }

        public static void Remove(FormatHolderDate fd)
        {
            _me.RemoveItem(fd);
        }

        public static void Remove(FormatHolderNumber fn)
        {
            _me.RemoveItem(fn);
        }

        public static bool Contains(FormatHolderDate fhd)
        {
            return _me.ContainsD(fhd.Name);
        }
        public static bool Contains(FormatHolderNumber fhn)
        {
            return _me.ContainsN(fhn.Name);
        }

        public static FormatHolderNumber[] GetListN()
        {
            return _me.GetListNumber();
        }

        public static FormatHolderDate[] GetListD()
        {
            return _me.GetListDate();
        }

        public static bool IsBuiltin(FormatHolderDate fi)
        {
            return _me.IsBuiltIn(fi);
        }

        public static bool IsBuiltin(FormatHolderNumber fi)
        {
            return _me.IsBuiltIn(fi);
        }

        public static void SerializeTable()
        {
            _me.Serialize();
        }

        public static void DeSerializeTable()
        {
            _me.DeSerialize();
        }
    }
}
