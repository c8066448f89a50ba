/*
 * Writes and reads one object as an XML item element whose define attribute names its registered
 * type, with member elements keyed by a name attribute. A node built with the three-argument
 * constructor is in write mode: the Add and Set overloads turn each value into text, or into a
 * nested item for IZDockSerializable values, and append it as a member. A node built from a parent
 * element is in read mode: it indexes the existing members by name, and the Get overloads parse
 * their text back. The Get overloads that take defvalue fall back to it on a missing key or on any
 * failure. Nested objects recurse: writing calls the value's Serialize on a new child node, and
 * reading looks the define name up in QuadaVanSerializeTable, calls DeSerialize and takes the
 * result from Instance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace QuadaVan.Serialization
{
    /// <summary>
    /// XML 1.0 シリアライズ化ノード
    /// </summary>
    public sealed class QuadaVanSerializeNode
    {
        #region 定数

        private const string _ELM_ITEM = @"item";
        private const string _ELM_MEMBER = @"member";
        private const string _ATTR_DEFINE = @"define";
        private const string _ATTR_NAME = @"name";

        #endregion

        #region 固有メンバ

        /// <summary>
        /// Only the write-mode constructor sets _doc, and every Add and Set creates elements from
        /// it, so they need a write-mode node.
        /// </summary>
        private XmlDocument _doc;
        private XmlElement _parent;
        private XmlElement _mynode;
        /// <summary>
        /// AddRoot counts members up in write mode; in read mode the count is set from the indexed
        /// member elements.
        /// </summary>
        private int _count;
        /// <summary>
        /// Holds whatever the called DeSerialize stored; GetObject returns this after deserializing
        /// a nested node.
        /// </summary>
        private IZDockSerializable _temp;
        private string _defineStr;
        /// <summary>
        /// Only the read-mode constructor builds _childNodeIndex and _childKeys, so on a write-mode
        /// node Contains, GetMemberNameByIndex and every Get method fail with
        /// NullReferenceException.
        /// </summary>
        private Dictionary<string, XmlElement> _childNodeIndex;
        private List<string> _childKeys;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Write mode. It rejects a value whose runtime type QuadaVanSerializeTable does not know
        /// before touching the document, then appends a new item element that carries the type's
        /// define name to parent. The caller fills it afterwards through Add or Set. A null ivs
        /// throws NullReferenceException from GetType.
        /// </summary>
        internal QuadaVanSerializeNode(XmlDocument doc, XmlElement parent, IZDockSerializable ivs)
        {
            if (!QuadaVanSerializeTable.HasType(ivs.GetType()))
            {
                throw new QuadaVanSerializeException();
            }
            _doc = doc;
            _parent = parent;
            _mynode = doc.CreateElement(_ELM_ITEM);

            _defineStr = QuadaVanSerializeTable.GetName(ivs.GetType());
            _mynode.SetAttribute(_ATTR_DEFINE, _defineStr);

            _parent.AppendChild(_mynode);
        }

        /// <summary>
        /// Read mode. The parent must have exactly one child node of any kind, and that node must
        /// be an element; it is taken as the item. Its define attribute must exist and be known to
        /// QuadaVanSerializeTable, otherwise QuadaVanSerializeException is thrown. _doc and _parent
        /// stay unset here.
        /// </summary>
        internal QuadaVanSerializeNode(XmlDocument doc, XmlElement parent)
        {
            _childNodeIndex = new Dictionary<string, XmlElement>();
            XmlNodeList listn = parent.ChildNodes;
            if (listn != null && listn.Count == 1 && parent.FirstChild is XmlElement)
            {
                _mynode = parent.FirstChild as XmlElement;

                //定義名属性を抽出
                if (_mynode.HasAttribute(_ATTR_DEFINE))
                {
                    _defineStr = _mynode.GetAttribute(_ATTR_DEFINE);
                    if (!QuadaVanSerializeTable.HasName(_defineStr))
                    {
                        throw new QuadaVanSerializeException();
                    }
                }
                else
                {
                    throw new QuadaVanSerializeException();
                }
                // Counts and indexes the members in one pass. Every child of the item must be a
                // member element with a name attribute, and any other child node, such as a
                // comment or text, throws. Two members with the same name make Dictionary.Add
                // throw ArgumentException, so names are unique once the node is built.
                _count = 0;
                //ノードインデックスの高速化
                foreach (XmlNode nd in _mynode.ChildNodes)
                {
                    XmlAttribute at;
                    if (nd is XmlElement && string.Equals(nd.Name, _ELM_MEMBER))
                    {
                        if ((at = nd.Attributes[_ATTR_NAME]) != null)
                        {
                            _childNodeIndex.Add(at.Value, nd as XmlElement);
                            _count++;
                            continue;
                        }
                    }
                    throw new QuadaVanSerializeException();
                }
                // _childKeys copies the index keys so that members can be reached by position; its
                // order is the dictionary's key enumeration order.
                if (_childNodeIndex.Keys != null && _childNodeIndex.Keys.Count > 0)
                {
                    _childKeys = new List<string>(_childNodeIndex.Keys);
                }
                else
                {
                    _childKeys = new List<string>();
                }
            }
            else
            {
                throw new QuadaVanSerializeException();
            }
        }
        #endregion

        #region プロパティ

        /// <summary>
        /// シリアライザノードが含む定義名
        /// </summary>
        public string DefineString
        {
            get { return _defineStr; }
        }

        /// <summary>
        /// シリアライザが含む要素数
        /// </summary>
        public int Count
        {
            get { return _count; }
        }
        /// <summary>
        /// 指定したインデックス番号のメンバ要素名を返します
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public string GetMemberNameByIndex(int i)
        {
            // Valid indexes run from 0 to Count−1 on a read-mode node; any other index makes the
            // List throw ArgumentOutOfRangeException.
            return _childKeys[i];
        }

        /// <summary>
        /// 指定したキーが含まれているかを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool Contains(string key)
        {
            // Searches the _childKeys list rather than the dictionary, so each call scans the
            // member names one by one.
            return this._childKeys.Contains(key);
        }
        #endregion

        #region ZXMLSerializableパブリックメソッド
        /// <summary>
        /// 向こうにあるIZDockSerializableのインスタンス。
        /// </summary>
        public IZDockSerializable Instance { get { return _temp; } set { _temp = value; } }

        /// <summary>
        /// ルートに追加
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        private void AddRoot(string key, string value)
        {
            // Writes <member name=key>value</member> under this item. The value becomes a text
            // node, so characters such as < are escaped when the document is saved, and GetString
            // reads the text back unescaped.
            XmlElement node = _doc.CreateElement(_ELM_MEMBER);
            XmlText vnode = _doc.CreateTextNode(value);
            node.SetAttribute(_ATTR_NAME, key);
            node.AppendChild(vnode);
            _mynode.AppendChild(node);
            _count++;
        }
        /// <summary>
        /// ルートに追加（オブジェクトのノード）
        /// </summary>
        /// <param name="keys"></param>
        /// <param name="value"></param>
        private void AddRoot(string keys, IZDockSerializable value)
        {

            // The member is appended before the child node is built, because the write-mode
            // constructor appends its item element to this member; the value then fills that item
            // through its own Serialize. The result is <member name=keys><item
            // define=…>…</item></member>. A null value, or one whose type is not registered,
            // throws after the empty member is already in the document.
            XmlElement node = _doc.CreateElement(_ELM_MEMBER);
            node.SetAttribute(_ATTR_NAME, keys);
            _mynode.AppendChild(node);
            QuadaVanSerializeNode serializeMan = new QuadaVanSerializeNode(_doc, node, value);
            value.Serialize(ref serializeMan);
            _count++;
        }
        /// <summary>
        /// オブジェクトを追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, IZDockSerializable value)
        {
            // The compiler picks the Add overload from the static type of value. A value typed as
            // object goes to the delegate-based overload even when a more specific overload exists
            // for its runtime type.
            AddRoot(key, value);
        }

        /// <summary>
        /// 文字列を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, string value)
        {
            AddRoot(key, value);
        }

        /// <summary>
        /// ブーリアンを追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, bool value)
        {
            // Booleans are stored as 1 or 0, the only two strings ToBool accepts.
            AddRoot(key, ToString(value));
        }

        /// <summary>
        /// byte値を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, byte value)
        {
            // Integer values are written with ToString in the current culture, and the matching
            // To* parsers use TryParse, also in the current culture.
            AddRoot(key, value.ToString());
        }

        /// <summary>
        /// short値を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, short value)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>
        /// ushort値を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, ushort value)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>
        /// int値を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, int value)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>
        /// uint値を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, uint value)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>
        /// long値を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, long value)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>
        /// ulong値を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, ulong value)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>
        /// float値を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, float value)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>
        /// double値を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, double value)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>
        /// Fontを追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, Font value)
        {
            AddRoot(key, ToString(value));
        }

        /// <summary>
        /// DateTimeを追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, DateTime value)
        {
            // A DateTime is stored as its tick count only, so its Kind is not kept and reading
            // gives an Unspecified DateTime.
            AddRoot(key, ToString(value));
        }

        /// <summary>
        /// Pointを追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, Point value)
        {
            // A Point is stored as x,y, so Point(3, -4) becomes 3,-4.
            AddRoot(key, ToString(value));
        }

        /// <summary>
        /// Sizeを追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, Size value)
        {
            AddRoot(key, ToString(value));
        }

        /// <summary>
        /// Rectangleを追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, Rectangle value)
        {
            AddRoot(key, ToString(value));
        }

        /// <summary>
        /// Paddingを追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, Padding value)
        {
            // A Padding is written in the order top, left, bottom, right, and ToPadding reads the
            // parts back in that same order.
            AddRoot(key, ToString(value));
        }

        /// <summary>
        /// Colorを追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, Color value)
        {
            // A colour is stored as its packed ARGB integer; opaque red is -65536. A colour read
            // back is not a named colour, so it compares unequal to Color.Red even though its ARGB
            // matches.
            AddRoot(key, ToString(value));
        }

        /// <summary>
        /// IZDockSerializeableを継承していないオブジェクトの追加
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, object value)
        {
            // value must not be null: GetType is called on it, so null throws
            // NullReferenceException rather than QuadaVanSerializeException.
            if (QuadaVanSerializeTable.HasDelegete(value.GetType()))
            {
                // The to-string delegate registered for the runtime type does the conversion;
                // GetUnknownObject with the same type uses the matching to-object delegate to read
                // the value back.
                AddRoot(key, QuadaVanSerializeTable.ToStringDelegete(value.GetType())(value));
            }
            else
            {
                throw new QuadaVanSerializeException();
            }
        }
        /// <summary>
        /// Keysを追加。
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Add(string key, Keys value)
        {
            // Keys is stored as a single integer, so a modifier combined with a key code
            // round-trips as one number: Control plus A is 131072+65=131137.
            AddRoot(key, ((int)value).ToString());
        }
        /// <summary>
        /// オブジェクトを追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(IZDockSerializable value, string key)
        {
            // The Set overloads take the value first and the key second, and each writes exactly
            // what the Add overload for the same type writes.
            AddRoot(key, value);
        }

        /// <summary>
        /// 文字列を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(string value, string key)
        {
            AddRoot(key, value);
        }

        /// <summary>
        /// ブーリアンを追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(bool value, string key)
        {
            AddRoot(key, ToString(value));
        }

        /// <summary>
        /// byte値を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(byte value, string key)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>
        /// short値を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(short value, string key)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>
        /// ushort値を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(ushort value, string key)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>
        /// int値を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(int value, string key)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>
        /// uint値を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(uint value, string key)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>
        /// long値を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(long value, string key)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>
        /// ulong値を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(ulong value, string key)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>
        /// float値を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(float value, string key)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>
        /// double値を追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(double value, string key)
        {
            AddRoot(key, value.ToString());
        }

        /// <summary>
        /// Fontを追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(Font value, string key)
        {
            AddRoot(key, ToString(value));
        }

        /// <summary>
        /// DateTimeを追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(DateTime value, string key)
        {
            AddRoot(key, ToString(value));
        }

        /// <summary>
        /// Pointを追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(Point value, string key)
        {
            AddRoot(key, ToString(value));
        }

        /// <summary>
        /// Sizeを追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(Size value, string key)
        {
            AddRoot(key, ToString(value));
        }

        /// <summary>
        /// Rectangleを追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(Rectangle value, string key)
        {
            AddRoot(key, ToString(value));
        }

        /// <summary>
        /// Paddingを追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(Padding value, string key)
        {
            AddRoot(key, ToString(value));
        }

        /// <summary>
        /// Colorを追加します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(Color value, string key)
        {
            AddRoot(key, ToString(value));
        }

        /// <summary>
        /// IZDockSerializeableを継承していないオブジェクトの追加
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(object value, string key)
        {
            // When the runtime type has no registered delegate, QuadaVanSerializeException is
            // thrown before anything is written.
            if (QuadaVanSerializeTable.HasDelegete(value.GetType()))
            {
                AddRoot(key, QuadaVanSerializeTable.ToStringDelegete(value.GetType())(value));
            }
            else
            {
                throw new QuadaVanSerializeException();
            }
        }
        /// <summary>
        /// Keysを追加。
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void Set(Keys value, string key)
        {
            AddRoot(key, ((int)value).ToString());
        }
        #endregion

        #region ZXMLserializableGet!
        /// <summary>
        /// XmlSerializableを継承していない非明示的オブジェクトを返します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public object GetUnknownObject(string key, Type type)
        {
            // Read counterpart of Add(string, object): the member's text goes to the to-object
            // delegate registered for type, which does the parsing. An unregistered type throws
            // before the key is looked up.
            if (QuadaVanSerializeTable.HasDelegete(type))
            {
                string ss = GetString(key);
                return QuadaVanSerializeTable.ToObjectDelegete(type)(ss);
            }
            else
            {
                throw new QuadaVanSerializeException();
            }
        }
        /// <summary>
        /// 指定したキーのIZDockSerializableの継承オブジェクトを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public IZDockSerializable GetObject(string key)
        {
            // The member of a nested object holds an item element rather than text. That member is
            // passed as parent, so the read-mode constructor checks that it has exactly one child.
            // GetInstance supplies an object for the define name, and its DeSerialize must set
            // sic.Instance. Whatever it sets is returned, which may be a new object rather than
            // the one GetInstance gave. A missing key throws KeyNotFoundException.
            if (this._childNodeIndex[key].FirstChild is XmlElement)
            {
                QuadaVanSerializeNode sic = new QuadaVanSerializeNode(this._doc, this._childNodeIndex[key]);
                QuadaVanSerializeTable.GetInstance(sic.DefineString).DeSerialize(ref sic);
                return sic.Instance;
            }
            else
            {
                throw new QuadaVanSerializeException();
            }
        }
        /// <summary>
        /// 指定したキーの文字列を返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetString(string key)
        {
            // A member with no child at all makes FirstChild null, so the check fails and throws
            // QuadaVanSerializeException; a missing key throws KeyNotFoundException.
            if (this._childNodeIndex[key].FirstChild is XmlText)
            {
                string ss = this._childNodeIndex[key].FirstChild.Value;
                return ss;
            }
            else
            {
                throw new QuadaVanSerializeException();
            }
        }
        /// <summary>
        /// 指定したキーのブーリアンを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool GetBool(string key)
        {
            // Each typed getter reads the text with GetString and then parses it. A missing key
            // throws KeyNotFoundException, unparsable text throws QuadaVanSerializeException, and
            // a comma list with too few parts throws IndexOutOfRangeException.
            string ss = GetString(key);
            return ToBool(ss);
        }
        /// <summary>
        /// 指定したキーのbyteを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public byte GetByte(string key)
        {
            string ss = GetString(key);
            return ToByte(ss);
        }

        /// <summary>
        /// 指定したキーのshortを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public short GetShort(string key)
        {
            string ss = GetString(key);
            return ToShort(ss);
        }

        /// <summary>
        /// 指定したキーのushortを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public ushort GetUShort(string key)
        {
            string ss = GetString(key);
            return ToUShort(ss);
        }

        /// <summary>
        /// 指定したキーのintを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public int GetInt(string key)
        {
            string ss = GetString(key);
            return ToInt(ss);
        }

        /// <summary>
        /// 指定したキーのuintを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public uint GetUInt(string key)
        {
            string ss = GetString(key);
            return ToUInt(ss);
        }

        /// <summary>
        /// 指定したキーのlongを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public long GetLong(string key)
        {
            string ss = GetString(key);
            return ToLong(ss);
        }
        /// <summary>
        /// 指定したキーのulongを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public ulong GetULong(string key)
        {
            string ss = GetString(key);
            return ToULong(ss);
        }
        /// <summary>
        /// 指定したキーのfloatを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public float GetFloat(string key)
        {
            string ss = GetString(key);
            return ToFloat(ss);
        }
        /// <summary>
        /// 指定したキーのdoubleを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public double GetDouble(string key)
        {
            string ss = GetString(key);
            return ToDouble(ss);
        }
        /// <summary>
        /// 指定したキーのDateTimeを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public DateTime GetDateTime(string key)
        {
            string ss = GetString(key);
            return ToDataTime(ss);
        }
        /// <summary>
        /// 指定した値のFontを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Font GetFont(string key)
        {
            string ss = GetString(key);
            return ToFont(ss);
        }


        /// <summary>
        /// 指定した値のPointを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Point GetPoint(string key)
        {
            string ss = GetString(key);
            return ToPoint(ss);
        }

        /// <summary>
        /// 指定した値のSizeを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Size GetSize(string key)
        {
            string ss = GetString(key);
            return ToSize(ss);
        }

        /// <summary>
        /// 指定した値のRectangleを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Rectangle GetRectangle(string key)
        {
            string ss = GetString(key);
            return ToRectangle(ss);
        }
        /// <summary>
        /// 指定した値のPaddingを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Padding GetPadding(string key)
        {
            string ss = GetString(key);
            return ToPadding(ss);
        }
        /// <summary>
        /// 指定した値のColorを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Color GetColor(string key)
        {
            string ss = GetString(key);
            return ToColor(ss);
        }
        /// <summary>
        /// 指定した値のKeysを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Keys GetKeys(string key)
        {
            // Enum.ToObject does not check the value, so any integer becomes a Keys value.
            int value = GetInt(key);
            return (Keys)Enum.ToObject(typeof(Keys), value);
        }

        /// <summary>
        /// XmlSerializableを継承していない非明示的オブジェクトを返します
        /// </summary>
        /// <param name="key"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public object GetUnknownObject(string key, Type type, object defvalue)
        {
            // In the getters that take defvalue, a missing key returns defvalue without reading.
            // Any exception while reading or parsing, such as an unregistered type, bad text or a
            // failing delegate, is caught and also yields defvalue. Contains is called outside the
            // try, so on a write-mode node these getters still throw.
            if (Contains(key))
            {
                object result;
                try
                {
                    result = GetUnknownObject(key, type);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }

        /// <summary>
        /// 指定したキーのIZDockSerializableの継承オブジェクトを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public IZDockSerializable GetObject(string key, IZDockSerializable defvalue)
        {
            // Any failure in the nested DeSerialize, even one deep in the object tree, is caught
            // here and replaced by defvalue.
            if (Contains(key))
            {
                IZDockSerializable result;
                try
                {
                    result = GetObject(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }
        /// <summary>
        /// 指定したキーの文字列を返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public string GetString(string key, string defvalue)
        {
            // A member that holds a nested item instead of text makes GetString throw, so defvalue
            // is returned for it.
            if (Contains(key))
            {
                string result;
                try
                {
                    result = GetString(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }
        /// <summary>
        /// 指定したキーのブーリアンを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public bool GetBool(string key, bool defvalue)
        {
            // A stored value such as yes or true is neither 1 nor 0, so ToBool throws and defvalue
            // comes back.
            if (Contains(key))
            {
                bool result;
                try
                {
                    result = GetBool(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }
        /// <summary>
        /// 指定したキーのbyteを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public byte GetByte(string key, byte defvalue)
        {
            // Out-of-range text such as 300 fails byte.TryParse, so defvalue comes back.
            if (Contains(key))
            {
                byte result;
                try
                {
                    result = GetByte(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }

        /// <summary>
        /// 指定したキーのshortを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public short GetShort(string key, short defvalue)
        {
            if (Contains(key))
            {
                short result;
                try
                {
                    result = GetShort(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }

        /// <summary>
        /// 指定したキーのushortを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public ushort GetUShort(string key, ushort defvalue)
        {
            // A stored -1 fails ushort.TryParse and yields defvalue; the same happens for the uint
            // and ulong getters.
            if (Contains(key))
            {
                ushort result;
                try
                {
                    result = GetUShort(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }

        /// <summary>
        /// 指定したキーのintを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public int GetInt(string key, int defvalue)
        {
            if (Contains(key))
            {
                int result;
                try
                {
                    result = GetInt(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }

        /// <summary>
        /// 指定したキーのuintを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public uint GetUInt(string key, uint defvalue)
        {
            if (Contains(key))
            {
                uint result;
                try
                {
                    result = GetUInt(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }

        /// <summary>
        /// 指定したキーのlongを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public long GetLong(string key, long defvalue)
        {
            if (Contains(key))
            {
                long result;
                try
                {
                    result = GetLong(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }
        /// <summary>
        /// 指定したキーのulongを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public ulong GetULong(string key, ulong defvalue)
        {
            if (Contains(key))
            {
                ulong result;
                try
                {
                    result = GetULong(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }
        /// <summary>
        /// 指定したキーのfloatを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public float GetFloat(string key, float defvalue)
        {
            if (Contains(key))
            {
                float result;
                try
                {
                    result = GetFloat(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }
        /// <summary>
        /// 指定したキーのdoubleを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public double GetDouble(string key, double defvalue)
        {
            if (Contains(key))
            {
                double result;
                try
                {
                    result = GetDouble(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }
        /// <summary>
        /// 指定したキーのDateTimeを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public DateTime GetDateTime(string key, DateTime defvalue)
        {
            if (Contains(key))
            {
                DateTime result;
                try
                {
                    // A tick count outside DateTime's range makes ToDataTime throw, so defvalue is
                    // returned.
                    result = GetDateTime(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }
        /// <summary>
        /// 指定した値のFontを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Font GetFont(string key, Font defvalue)
        {
            if (Contains(key))
            {
                Font result;
                try
                {
                    // Font is IDisposable. A successful call creates a new Font that the caller
                    // owns, while a failed call returns the caller's own defvalue instance.
                    result = GetFont(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }


        /// <summary>
        /// 指定した値のPointを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Point GetPoint(string key, Point defvalue)
        {
            if (Contains(key))
            {
                Point result;
                try
                {
                    result = GetPoint(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }

        /// <summary>
        /// 指定した値のSizeを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Size GetSize(string key, Size defvalue)
        {
            if (Contains(key))
            {
                Size result;
                try
                {
                    // ToSize rejects a negative width or height, which gives defvalue.
                    result = GetSize(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }

        /// <summary>
        /// 指定した値のRectangleを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Rectangle GetRectangle(string key, Rectangle defvalue)
        {
            if (Contains(key))
            {
                Rectangle result;
                try
                {
                    // ToRectangle rejects only a negative width or height; negative X and Y are
                    // accepted.
                    result = GetRectangle(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }
        /// <summary>
        /// 指定した値のPaddingを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Padding GetPadding(string key, Padding defvalue)
        {
            if (Contains(key))
            {
                Padding result;
                try
                {
                    result = GetPadding(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }
        /// <summary>
        /// 指定した値のColorを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Color GetColor(string key, Color defvalue)
        {
            if (Contains(key))
            {
                Color result;
                try
                {
                    result = GetColor(key);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }

        /// <summary>
        /// 指定した値のKeysを返します
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Keys GetKeys(string key, Keys defvalue)
        {
            if (Contains(key))
            {
                Keys result;
                try
                {
                    // This repeats GetKeys(string), so integers outside the defined Keys values
                    // are accepted here as well.
                    int value = GetInt(key);
                    result = (Keys)Enum.ToObject(typeof(Keys), value);
                }
                catch (Exception)
                {
                    result = defvalue;
                }
                return result;
            }
            else
            {
                return defvalue;
            }
        }

        #endregion

        #region 値変換メソッド群
        private static string ToString(bool value)
        {
            if (value)
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }

        private static string ToString(DateTime dt)
        {
            return dt.Ticks.ToString();
        }
        /// <summary>
        /// Produces name,size,style: Arial at 9.75 points in bold gives Arial,9.75,1. The size uses
        /// the invariant culture so the decimal point is the same under any culture, and the style
        /// is the plain integer of the FontStyle flags.
        /// </summary>
        private static string ToString(Font ft)
        {
            string ct = ft.Name;
            float dt = ft.Size;
            int st = (int)ft.Style;
            return ct + "," + dt.ToString(CultureInfo.InvariantCulture) + "," + st.ToString();
        }
        private static string ToString(Point pt)
        {
            int x = pt.X;
            int y = pt.Y;
            return x.ToString() + "," + y.ToString();
        }
        private static string ToString(Size sz)
        {
            int x = sz.Width;
            int y = sz.Height;
            return x.ToString() + "," + y.ToString();
        }
        /// <summary>
        /// Rectangle(10, 20, 300, 200) gives 10,20,300,200, the order in which ToRectangle reads
        /// the parts.
        /// </summary>
        private static string ToString(Rectangle rect)
        {
            int x = rect.X;
            int y = rect.Y;
            int w = rect.Width;
            int h = rect.Height;
            return x.ToString() + "," + y.ToString() + "," + w.ToString() + "," + h.ToString();
        }
        private static string ToString(Padding pd)
        {
            int t = pd.Top;
            int l = pd.Left;
            int b = pd.Bottom;
            int r = pd.Right;
            return t.ToString() + "," + l.ToString() + "," + b.ToString() + "," + r.ToString();
        }
        private static string ToString(Color col)
        {
            return col.ToArgb().ToString();
        }

        /// <summary>
        /// Only an exact match counts: anything other than 1 or 0, including null or text with
        /// surrounding spaces, throws.
        /// </summary>
        private static bool ToBool(string value)
        {
            if (string.Equals(value, "1"))
            {
                return true;
            }
            else if (string.Equals(value, "0"))
            {
                return false;
            }
            else throw new QuadaVanSerializeException();
        }
        /// <summary>
        /// The integer parsers return the TryParse result or throw QuadaVanSerializeException.
        /// Null, empty and out-of-range text all fail; for byte, 256 fails.
        /// </summary>
        private static byte ToByte(string value)
        {
            byte val = 0;
            if (byte.TryParse(value, out val))
            {
                return val;
            }
            else throw new QuadaVanSerializeException();
        }
        private static short ToShort(string value)
        {
            short val = 0;
            if (short.TryParse(value, out val))
            {
                return val;
            }
            else throw new QuadaVanSerializeException();
        }
        private static ushort ToUShort(string value)
        {
            ushort val = 0;
            if (ushort.TryParse(value, out val))
            {
                return val;
            }
            else throw new QuadaVanSerializeException();
        }
        private static int ToInt(string value)
        {
            int val = 0;
            if (int.TryParse(value, out val))
            {
                return val;
            }
            else throw new QuadaVanSerializeException();
        }
        private static uint ToUInt(string value)
        {
            uint val = 0;
            if (uint.TryParse(value, out val))
            {
                return val;
            }
            else throw new QuadaVanSerializeException();
        }

        private static long ToLong(string value)
        {
            long val = 0;
            if (long.TryParse(value, out val))
            {
                return val;
            }
            else throw new QuadaVanSerializeException();
        }
        private static ulong ToULong(string value)
        {
            ulong val = 0;
            if (ulong.TryParse(value, out val))
            {
                return val;
            }
            else throw new QuadaVanSerializeException();
        }
        private static float ToFloat(string value)
        {
            float val = 0;
            if (float.TryParse(value, out val))
            {
                return val;
            }
            else throw new QuadaVanSerializeException();
        }
        private static double ToDouble(string value)
        {
            double val = 0;
            if (double.TryParse(value, out val))
            {
                return val;
            }
            else
                throw new QuadaVanSerializeException();
        }
        /// <summary>
        /// ToLong already throws on text that does not parse. The try turns a tick count outside
        /// DateTime's range, such as a negative one, into QuadaVanSerializeException.
        /// </summary>
        private static DateTime ToDataTime(string value)
        {
            long vl = ToLong(value);
            try
            {
                return new DateTime(vl);
            }
            catch (Exception)
            {
                throw new QuadaVanSerializeException();
            }
        }
        /// <summary>
        /// Splits on commas and reads parts 0 to 2; fewer than three parts throws
        /// IndexOutOfRangeException, and extra parts are ignored. A failure in the Font constructor
        /// becomes QuadaVanSerializeException.
        /// </summary>
        private static Font ToFont(string value)
        {
            string vv = value;
            //変換開始
            string[] stp = vv.Split(',');
            string fnt = stp[0];
            float siz;
            if (!float.TryParse(stp[1], NumberStyles.Float, CultureInfo.InvariantCulture, out siz))
            {
                throw new QuadaVanSerializeException();
            }
            // The style is parsed with ToInt in the current culture, and Enum.ToObject does not
            // check it against the defined FontStyle flags.
            FontStyle stl = (FontStyle)Enum.ToObject(typeof(FontStyle), ToInt(stp[2]));
            try
            {
                Font result = new Font(fnt, siz, stl);
                return result;
            }
            catch (Exception)
            {
                throw new QuadaVanSerializeException();
            }
        }
        /// <summary>
        /// Needs at least two parts, and extra parts are ignored. A part that is not an integer
        /// throws QuadaVanSerializeException from ToInt.
        /// </summary>
        private static Point ToPoint(string value)
        {
            string vv = value;
            //変換開始
            string[] stp = vv.Split(',');
            int x = ToInt(stp[0]);
            int y = ToInt(stp[1]);
            return new Point(x, y);
        }
        /// <summary>
        /// Uses the same layout as ToPoint, and also requires that neither value is negative.
        /// </summary>
        private static Size ToSize(string value)
        {
            string vv = value;
            //変換開始
            string[] stp = vv.Split(',');
            int x = ToInt(stp[0]);
            int y = ToInt(stp[1]);
            if (x >= 0 && y >= 0)
            {
                return new Size(x, y);

            }
            else throw new QuadaVanSerializeException();
        }
        private static Rectangle ToRectangle(string value)
        {
            string vv = value;
            //変換開始
            string[] stp = vv.Split(',');
            int x = ToInt(stp[0]);
            int y = ToInt(stp[1]);
            int w = ToInt(stp[2]);
            int h = ToInt(stp[3]);
            if (w >= 0 && h >= 0)
            {
                return new Rectangle(x, y, w, h);

            }
            else throw new QuadaVanSerializeException();
        }
        private static Padding ToPadding(string value)
        {
            string vv = value;
            //変換開始
            string[] stp = vv.Split(',');
            int t = ToInt(stp[0]);
            int l = ToInt(stp[1]);
            int b = ToInt(stp[2]);
            int r = ToInt(stp[3]);
            if (t >= 0 && l >= 0 && b >= 0 && r >= 0)
            {
                // The parts were written as top, left, bottom, right, while the Padding
                // constructor takes left, top, right, bottom, hence the reordering.
                return new Padding(l, t, r, b);

            }
            else throw new QuadaVanSerializeException();
        }
        /// <summary>
        /// The alpha byte is the top byte of the integer, so -16777216 gives opaque black.
        /// </summary>
        private static Color ToColor(string value)
        {
            int cv;
            try
            {
                cv = ToInt(value);
            }
            catch (Exception)
            {
                throw new QuadaVanSerializeException();
            }
            return Color.FromArgb(cv);
        }
        #endregion
    }
}
