/*
 * Makes four generic collections writable and readable through QuadaVanSerializeNode. The lists
 * store each element as a member named by its index (0, 1, 2 and so on) and read the elements back
 * by those names up to Count. The dictionaries use each key as the member name and read the keys
 * in the node's member order. Each DeSerialize reports its result through node.Instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization.Formatters.Soap;

namespace QuadaVan.Serialization
{
    /// <summary>
    /// IZDockSerializable対応List&lt;IZDockSerializable&gt;
    /// </summary>
    [QuadaVanSerialize(@"vclist")]
    public sealed class ZebraList : List<IZDockSerializable>, IZDockSerializable
    {
        #region IZDockSerializable メンバ

        /// <summary>
        /// Builds a new ZebraList instead of filling this one and assigns it to Instance; a missing
        /// index name throws KeyNotFoundException from GetObject.
        /// </summary>
        public void DeSerialize(ref QuadaVanSerializeNode node)
        {
            ZebraList cs = new ZebraList();
            for (int i = 0; i < node.Count; i++)
            {
                IZDockSerializable add = node.GetObject(i.ToString());
                cs.Add(add);
            }
            node.Instance = cs;
        }

        public void Serialize(ref QuadaVanSerializeNode node)
        {
            if (this != null)
            {
                for (int i = 0; i < this.Count; i++)
                {
                    // Each element goes to the IZDockSerializable Add overload, so a null element,
                    // or one whose type QuadaVanSerializeTable does not know, throws.
                    node.Add(i.ToString(), this[i]);
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// IZDockSerializable対応List&lt;string&gt;
    /// </summary>
    [Serializable]
    [QuadaVanSerialize(@"stringyklist")]
    public sealed class StringQuadaVanList : List<string>, IZDockSerializable
    {
        #region IZDockSerializable メンバ

        /// <summary>
        /// Unlike ZebraList, this appends to the current instance and returns it through Instance,
        /// so any items already in the list stay ahead of the ones read.
        /// </summary>
        public void DeSerialize(ref QuadaVanSerializeNode node)
        {
            for (int i = 0; i < node.Count; i++)
            {
                string add = node.GetString(i.ToString());
                Add(add);
            }
            node.Instance = this;
        }

        public void Serialize(ref QuadaVanSerializeNode node)
        {
            for (int i = 0; i < this.Count; i++)
            {
                node.Add(i.ToString(), this[i]);
            }
        }

        #endregion
    }
    /// <summary>
    /// IZDockSerializable対応Dictionary&lt;string,IZDockSerializable&gt;
    /// </summary>
    [QuadaVanSerialize(@"vctable")]
    public sealed class ZebraDictionary : Dictionary<string, IZDockSerializable>, IZDockSerializable
    {
        #region IZDockSerializable メンバ

        public void DeSerialize(ref QuadaVanSerializeNode node)
        {
            ZebraDictionary cs = new ZebraDictionary();
            for (int i = 0; i < node.Count; i++)
            {
                // The keys come from the member names, so any string is allowed, not only indexes;
                // duplicate names were already rejected when the node was read.
                string key = node.GetMemberNameByIndex(i);
                IZDockSerializable add = node.GetObject(key);
                cs.Add(key, add);
            }
            node.Instance = cs;
        }

        public void Serialize(ref QuadaVanSerializeNode node)
        {

            if (this != null)
            {
                foreach (string key in this.Keys)
                {
                    // Members are written in this dictionary's key enumeration order.
                    node.Add(key.ToString(), this[key]);
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// IZDockSerializable対応Dictionary&lt;string,string&gt;
    /// </summary>
    [Serializable]
    [QuadaVanSerialize(@"stringtable")]
    public sealed class StringDictionary : Dictionary<string, string>, IZDockSerializable
    {
        #region IZDockSerializable メンバ

        /// <summary>
        /// Works like ZebraDictionary.DeSerialize but for text members; a member that holds a
        /// nested item makes GetString throw QuadaVanSerializeException.
        /// </summary>
        public void DeSerialize(ref QuadaVanSerializeNode node)
        {
            StringDictionary cs = new StringDictionary();
            for (int i = 0; i < node.Count; i++)
            {
                string key = node.GetMemberNameByIndex(i);
                string add = node.GetString(key);
                cs.Add(key, add);
            }
            node.Instance = cs;
        }

        public void Serialize(ref QuadaVanSerializeNode node)
        {
            if (this != null)
            {
                foreach (string key in this.Keys)
                {
                    node.Add(key.ToString(), this[key]);
                }
            }
        }
        #endregion
    }
}
