/*
 * Round-trips nested collections and format holders through QuadaVanSerializer in memory, and
 * checks that bad input raises QuadaVanSerializeException. The constructor argument names the root
 * element of the XML, as the refusal case's <test> root shows.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using QuadaVan.Serialization;
using QuadaVan.Text;
using Xunit;

namespace Tests.QuadaVan
{
    public class SerializerTests
    {
        [Fact]
        public void NestedCollectionsAndHoldersRoundTripThroughXml()
        {
            QuadaVanHost.Run(RoundTrip);
        }

        private static void RoundTrip()
        {
            StringQuadaVanList words = new StringQuadaVanList();
            words.Add("alpha");
            words.Add("beta");
            StringDictionary table = new StringDictionary();
            table.Add("key", "value");
            ZebraDictionary named = new ZebraDictionary();
            named.Add("words", words);
            // The root mixes a dictionary holding a list, a string table and two format holders,
            // so each type must be written with enough information to rebuild it.
            ZebraList root = new ZebraList();
            root.Add(named);
            root.Add(table);
            root.Add(new FormatHolderNumber("money", true, 2, true, "$", ""));
            root.Add(new FormatHolderDate("day", "yyyy/MM/dd"));

            QuadaVanSerializer zs = new QuadaVanSerializer("test");
            MemoryStream ms = new MemoryStream();
            zs.Serialize(root, ms);
            // Read from a fresh stream over the written bytes, so reading starts at position 0.
            ZebraList back = (ZebraList)zs.DeSerialize(new MemoryStream(ms.ToArray()));

            Assert.Equal(4, back.Count);
            StringQuadaVanList backWords = (StringQuadaVanList)((ZebraDictionary)back[0])["words"];
            Assert.Equal(new[] { "alpha", "beta" }, backWords.ToArray());
            Assert.Equal("value", ((StringDictionary)back[1])["key"]);
            FormatHolderNumber money = (FormatHolderNumber)back[2];
            Assert.Equal("money", money.Name);
            // Both the pattern and the digit settings must survive the round trip.
            Assert.Equal("$#,##0.#0", money.Format);
            Assert.True(money.IsFixedDigit);
            Assert.Equal(2, money.CountDigit);
            FormatHolderDate day = (FormatHolderDate)back[3];
            Assert.Equal("day", day.Name);
            Assert.Equal("yyyy/MM/dd", day.Format);
        }

        [Fact]
        public void UnknownTypeNameOrMissingRootIsRefused()
        {
            QuadaVanHost.Run(Refusals);
        }

        private static void Refusals()
        {
            QuadaVanSerializer zs = new QuadaVanSerializer("test");
            // Well-formed XML with the right root, but it names a type the serializer does not
            // know.
            byte[] unknown = Encoding.UTF8.GetBytes("<test><item define=\"no_such_type\" /></test>");
            Assert.Throws<QuadaVanSerializeException>(delegate { zs.DeSerialize(new MemoryStream(unknown)); });
            // A file that cannot exist, named by a fresh GUID, is reported as the same exception
            // rather than a file error.
            Assert.Throws<QuadaVanSerializeException>(delegate { zs.DeSerialize(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml")); });
        }
    }
}
