using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Zenronex;
using Zenronex.Data;
using Xunit;

namespace ZenronexTests
{
    // The file jobs of Zenronex.dll: loggers, the INI config (through the Windows API stand-in),
    // signal descriptions and symbol lists. Run with MONO_IOMAP=all for the backslash paths.
    public class FileTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "ZenronexFiles" + Guid.NewGuid().ToString("N"));
        readonly string runDirectory = UserInfo.RunDirectory;
        readonly string currentDirectory = Environment.CurrentDirectory;

        public FileTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            UserInfo.RunDirectory = runDirectory;
            Environment.CurrentDirectory = currentDirectory;
            Directory.Delete(folder, true);
        }

        [Fact]
        public void InitLogWritesLoggersUnderTheDayFolderAndPrunesOldDays()
        {
            string logs = Path.Combine(folder, "TST_LOG");
            string old = Path.Combine(logs, "_" + DateTime.Now.AddDays(-20).ToString("yyMMdd"));
            string recent = Path.Combine(logs, "_" + DateTime.Now.AddDays(-3).ToString("yyMMdd"));
            Directory.CreateDirectory(old);
            Directory.CreateDirectory(recent);

            Loggers.InitLog(folder);
            Logger logger = Loggers.QuoteLogger;
            logger.WriteLogWithTime("quote line");
            logger.WriteLogtoFile();

            Assert.False(Directory.Exists(old));
            Assert.True(Directory.Exists(recent));
            string file = Assert.Single(Directory.GetFiles(Path.Combine(logs, "_" + DateTime.Now.ToString("yyMMdd")), "*_Quote.txt"));
            Assert.Contains("quote line", File.ReadAllText(file));
        }

        [Fact]
        public void IniValuesWrittenThroughIniFileAreReadByMadData()
        {
            Type ini = typeof(MadData).Assembly.GetType("Zenronex.INIFile");
            string path = (string)ini.GetField("FFileName", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            string saved = File.Exists(path) ? File.ReadAllText(path) : null;
            MethodInfo write = ini.GetMethod("WriteString"), delKey = ini.GetMethod("DelKey");
            try
            {
                File.WriteAllText(path, "[Other]\nServerIP=10.0.0.1\n[signalserverfree]\n ServerIP = 192.0.2.1\n");
                write.Invoke(null, new object[] { "SignalServerFree", "ServerPort", "5010" });
                write.Invoke(null, new object[] { "SignalServerFree", "ServerIP", "127.0.0.1" });
                write.Invoke(null, new object[] { "SignalActiveX", "ZOrder", "Symbol,Time" });
                MadData data = new MadData();

                Assert.Equal("127.0.0.1", data.GetPushServerIPAddress());
                Assert.Equal(5010, data.GetPushServerPort());
                Assert.Equal("Symbol,Time", data.GetSignalActiveXColumns());
                delKey.Invoke(null, new object[] { "SignalServerFree", "ServerPort" });
                Assert.Equal(0, data.GetPushServerPort());
                Assert.Contains("ServerIP=10.0.0.1", File.ReadAllText(path));
            }
            finally
            {
                if (saved == null) File.Delete(path); else File.WriteAllText(path, saved);
            }
        }

        [Fact]
        public void SignalDescriptionsComeFromSignalDescsTxt()
        {
            File.WriteAllText(Path.Combine(folder, "SignalDescs.txt"), "/* id:template\n1:New high {0}\n2:New low: under {0}\nbad line\n");
            UserInfo.RunDirectory = folder;

            new MadData().LoadSignalDescriptions();

            Assert.Equal("New high 12.5", SignalEntity.GetSignalDesc(1, "12.5", "0", "0", "0"));
            Assert.Equal("New low: under 0.25", SignalEntity.GetSignalDesc(2, ".25", "0", "0", "0"));
            Assert.Equal("3: 7", SignalEntity.GetSignalDesc(3, "7", "0", "0", "0"));
        }

        [Fact]
        public void SymbolListsAreSavedLoadedAndSwappedIntoConfigs()
        {
            SymbolLists user = ZenronexUser.Instance.SymbolLists;
            Environment.CurrentDirectory = folder;
            SymbolLists lists = new SymbolLists();
            lists.UpdateSymbolListByName("Tech", new ArrayList { "aapl", "msft" });
            lists.UpdateSymbolListByName("Empty", new ArrayList());
            lists.UpdateSymbolListByName("Energy", new ArrayList { "xom" });
            lists.WriteSymbolListsToFile();

            SymbolLists loaded = new SymbolLists();
            SymbolList tech = loaded.GetListByID(lists.GetListByName("Tech").SymbolID);
            Assert.Equal("Tech", tech.ListName);
            Assert.Equal(new[] { "aapl", "msft" }, tech.GetSymbols());
            Assert.Equal(-1, loaded.GetListIDByName("Empty"));
            // The list saved after the unsaved empty one keeps its ID, which scans refer to.
            Assert.Equal("Energy", loaded.GetListByID(lists.GetListByName("Energy").SymbolID).ListName);

            user.UpdateSymbolListByName("Swap", new ArrayList { "ibm", "hpq" });
            int id = user.GetListByName("Swap").SymbolID;
            Assert.Equal("&0:1003=5&0:10001=IBM,HPQ&0:1004=9", user.ReplaceSymbolListInConfigWithSymbols("&0:1003=5&0:10001=" + id + "&0:1004=9"));
            Assert.Equal("&0:10091=IBM,HPQ", user.ReplaceSymbolListInConfigWithSymbols("&0:10091=" + id));
            Assert.Equal("&0:10001=", user.ReplaceSymbolListInConfigWithSymbols("&0:10001=" + (id + 100)));
            user.DeleteListByName("Swap");
        }
    }
}
