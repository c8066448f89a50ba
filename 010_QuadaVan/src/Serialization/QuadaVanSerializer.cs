/*
 * Writes an IZDockSerializable object to XML and reads it back, under a root element whose name is
 * fixed per serializer instance. On writing, the item fills a QuadaVanSerializeNode that wraps the
 * root element, and the document is saved as indented UTF-8 with a standalone declaration. On
 * reading, the node built from the root supplies a definition string, which QuadaVanSerializeTable
 * turns into a fresh instance that then reads the node. The file and stream variants differ only
 * in where the XML goes or comes from.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Runtime.Serialization.Formatters.Soap;

namespace QuadaVan.Serialization {
    public sealed class QuadaVanSerializer {
        // XMLのルート名
        private string _rootName;

        public QuadaVanSerializer(string rootname) {
            _rootName = rootname;
        }

        public void Serialize(IZDockSerializable ivsItem, string filename) {
            XmlDocument xmlDoc = new XmlDocument();

            XmlElement rootElem = xmlDoc.CreateElement(_rootName);
            xmlDoc.AppendChild(rootElem);

            QuadaVanSerializeNode node = new QuadaVanSerializeNode(xmlDoc, rootElem, ivsItem);

            // The item writes its content into the node before any output is opened, so an
            // exception from the item leaves the target file untouched.
            ivsItem.Serialize(ref node);

            using (XmlTextWriter writer = new XmlTextWriter(filename, System.Text.Encoding.UTF8)) {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument(true); // 引数にstandaloneを指定。
                xmlDoc.WriteTo(writer);
            }
        }

        public void Serialize(IZDockSerializable ivsItem, Stream stream) {
            if (stream == null || !stream.CanWrite) { throw new QuadaVanSerializeException(); }

            XmlDocument xmlDoc = new XmlDocument();

            XmlElement rootElem = xmlDoc.CreateElement(_rootName);
            xmlDoc.AppendChild(rootElem);

            QuadaVanSerializeNode node = new QuadaVanSerializeNode(xmlDoc, rootElem, ivsItem);

            ivsItem.Serialize(ref node);

            // Disposing the XmlTextWriter also closes the caller's stream, so the stream cannot be
            // used after this method returns.
            using (XmlTextWriter writer = new XmlTextWriter(stream, System.Text.Encoding.UTF8)) {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument(true);
                xmlDoc.WriteTo(writer);
            }
        }

        public IZDockSerializable DeSerialize(string filename) {
            if (!File.Exists(filename)) { throw new QuadaVanSerializeException(); }

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the document are not
            // fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filename);
            
            XmlNodeList rootElems = xmlDoc.GetElementsByTagName(_rootName);
            // The root tag name is matched anywhere in the document, so a nested element with the
            // same name also counts toward the more-than-one check.
            if (rootElems == null || rootElems.Count > 1) { throw new QuadaVanSerializeException(); }

            XmlElement rootElem = rootElems[0] as XmlElement;

            QuadaVanSerializeNode node = new QuadaVanSerializeNode(xmlDoc, rootElem);

            // This instance only drives the reading; the caller gets whatever instance its
            // DeSerialize stored on the node, and a null there is an error.
            IZDockSerializable ret = QuadaVanSerializeTable.GetInstance(node.DefineString);
            ret.DeSerialize(ref node);

            if (node.Instance != null) { return node.Instance; }
            throw new QuadaVanSerializeException();
        }

        public IZDockSerializable DeSerialize(Stream stream) {
            if (stream == null || !stream.CanRead) { throw new QuadaVanSerializeException("DeSerialize"); }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(stream);

            XmlNodeList rootElems = xmlDoc.GetElementsByTagName(_rootName);
            if (rootElems == null || rootElems.Count > 1) { throw new QuadaVanSerializeException(); }

            XmlElement rootElem = rootElems[0] as XmlElement;

            QuadaVanSerializeNode node = new QuadaVanSerializeNode(xmlDoc, rootElem);

            IZDockSerializable ret = QuadaVanSerializeTable.GetInstance(node.DefineString);
            ret.DeSerialize(ref node);

            if (node.Instance != null) { return node.Instance; }
            throw new QuadaVanSerializeException();
        }
    }
}
