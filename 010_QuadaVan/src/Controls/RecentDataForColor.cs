/*
 * Keeps a most-recently-used list of colors in one private instance that is reached only through
 * static methods. Add moves a color to the front, drops any earlier copy of it and trims the list
 * to Capacity, and GetAll returns the list as a new array. SerializeData writes the list to
 * recent_color.xml in the configuration folder under the application base directory.
 * DeSerializeData feeds that file back through the same front-insertion path, so loading keeps
 * file order and still honours Capacity.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

using QuadaVan.Serialization;

namespace QuadaVan.Controls
{
    public sealed class RecentDataForColor
    {
        /// <summary>格納する最大数</summary>
        public static int Capacity = 16;

        [QuadaVanSerialize("colorlist")]
        internal class ColorList : List<Color>, IZDockSerializable
        {
            #region IZDockSerializable メンバ

            /// <summary>
            /// Builds a new list from node entries keyed "0", "1" and so on up to node.Count, and
            /// returns it through node.Instance instead of filling this instance.
            /// </summary>
            public void DeSerialize(ref QuadaVanSerializeNode node)
            {
                ColorList cols = new ColorList();
                for (int i = 0; i < node.Count; i++)
                {
                    cols.Add(node.GetColor(i.ToString()));
                }
                node.Instance = cols;
            }

            public void Serialize(ref QuadaVanSerializeNode node)
            {
                if (this != null)
                {
                    for (int i = 0; i < this.Count; i++)
                    {
                        // Each color is keyed by its index as a string, which is the key
                        // DeSerialize reads back.
                        node.Add(i.ToString(), this[i]);
                    }
                }
            }
            #endregion
        }

        private ColorList _items;
        private static RecentDataForColor _me = new RecentDataForColor();

        private RecentDataForColor()
        {
            _items=new ColorList();
        }

        private void AddAndSort(Color col)
        {
            // Removing an existing copy first keeps each color in the list once; with [A,B,C],
            // adding B gives [B,A,C].
            if (_items.Contains(col)) _items.Remove(col);
            _items.Insert(0, col);
            // Capacity is a public static field, so if it is lowered this loop trims every surplus
            // entry from the tail, not just one.
            while (_items.Count > Capacity)
            {
                _items.RemoveAt(Capacity);
            }
        }

        private Color[] GetList()
        {
            return _items.ToArray();
        }

        public static void Add(Color col)
        {
            _me.AddAndSort(col);
        }
        public static Color[] GetAll()
        {
            return _me.GetList();
        }

        private void Serialize()
        {
            // An empty list writes nothing, so a file saved earlier is left as it is.
            if (_items.Count == 0) return;
            //ディレクトリ取得
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string dstFolder = folder + EnvironmentQuadaVan.Path_Conf;
            //ディレクトリがなければ作成する
            if (!Directory.Exists(dstFolder))
            {
                Directory.CreateDirectory(dstFolder);
            }

            //直列化
            QuadaVanSerializer zser = new QuadaVanSerializer("colorinfo");
            //ファイルに保存
            string fName = dstFolder + "/recent_color.xml";
            zser.Serialize(_items, fName);
        }

        private void DeSerialize()
        {
            //ディレクトリ取得
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            string dstFolder = folder + EnvironmentQuadaVan.Path_Conf;
            string fName = dstFolder + "/recent_color.xml";
            if (Directory.Exists(dstFolder)&&File.Exists(fName))
            {
                //直列化
                QuadaVanSerializer zser = new QuadaVanSerializer("colorinfo");
                //ディシリアライズ
                ColorList dest = zser.DeSerialize(fName) as ColorList;
                // Loaded entries pass through AddAndSort in reverse file order, so each one goes to the
                // front and the first entry in the file ends up first.
                for (int i = dest.Count - 1; i >= 0; i--)
                {
                    // Colors added before loading stay behind the loaded ones and are trimmed
                    // first when Capacity is exceeded.
                    AddAndSort(dest[i]);
                }
            }

        }

        // 静的メソッド
        public static void SerializeData()
        {
            _me.Serialize();
        }

        public static void DeSerializeData()
        {
            _me.DeSerialize();
        }
    }
}
