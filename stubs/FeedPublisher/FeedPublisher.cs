// Stand-in for the vendor's publisher of the MOC imbalance and Mad Picks feeds. It reads records
// from a data file (see data/feeds.txt for the layout), Avro-encodes each with its record's own
// schema (com.zenronex.data.MOCImbalance / MadPick, the classes that SignalActiveX decodes with),
// base64s it, appends it to the day's Redis list (mocimbalance.MMddyyy / madpicks.MMddyyy) and
// publishes the same text to the fanout exchange com.zenronex.mocimbalance.triggered /
// com.zenronex.madpicks.triggered.
//   FeedPublisher.exe <data file> [--redis host:port] [--rabbit host:port] [--interval ms]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Avro.IO;
using Avro.Specific;
using com.zenronex.data;
using RabbitMQ.Client;
using StackExchange.Redis;

namespace FeedPublisher
{
    /// <summary>
    /// Takes the data file and option pairs over fixed defaults, opens one Redis and one RabbitMQ
    /// connection, declares both fanout exchanges, then sends each record line to its list and
    /// exchange, pausing between records when asked.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // The path plus whole option/value pairs always gives an odd count; "feeds.txt
            // --interval" is even and exits with 2.
            if (args.Length == 0 || args.Length % 2 == 0)
            {
                Console.Error.WriteLine("usage: FeedPublisher.exe <data file> [--redis host:port] [--rabbit host:port] [--interval ms]");
                return 2;
            }
            var opts = new Dictionary<string, string> { { "--redis", "127.0.0.1:6379" }, { "--rabbit", "127.0.0.1:5672" }, { "--interval", "0" } };
            for (int i = 1; i < args.Length; i += 2)
            {
                if (!opts.ContainsKey(args[i])) { Console.Error.WriteLine("unknown option " + args[i]); return 2; }
                opts[args[i]] = args[i + 1];
            }
            int interval = int.Parse(opts["--interval"]);
            // The same keys as the readers build them, from the local date.
            string mocKey = string.Format("mocimbalance.{0:MMddyyy}", DateTime.Now);
            string madKey = string.Format("madpicks.{0:MMddyyy}", DateTime.Now);

            using (var redis = ConnectionMultiplexer.Connect(opts["--redis"]))
            using (var connection = new ConnectionFactory { Endpoint = AmqpTcpEndpoint.Parse(opts["--rabbit"]) }.CreateConnection())
            using (var model = connection.CreateModel())
            {
                var db = redis.GetDatabase();
                model.ExchangeDeclare("com.zenronex.mocimbalance.triggered", "fanout");
                model.ExchangeDeclare("com.zenronex.madpicks.triggered", "fanout");
                int count = 0;
                foreach (var line in File.ReadAllLines(args[0]))
                {
                    if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
                    var f = line.Split('|');
                    ISpecificRecord record;
                    string key, exchange;
                    // An unknown kind throws and ends the run, but records already sent stay in
                    // Redis and on the exchanges.
                    if (f[0] == "moc")
                    {
                        record = new MOCImbalance
                        {
                            id = f[1],
                            side = (ImbalanceAction)Enum.Parse(typeof(ImbalanceAction), f[2]),
                            time = f[3] == "" ? (long?)null : (long)TimeSpan.Parse(f[3], CultureInfo.InvariantCulture).TotalSeconds,
                            symbol = Null(f[4]),
                            imbalance = Long(f[5]),
                            paired = Long(f[6]),
                            adv = Long(f[7]),
                            price = f[8] == "" ? (double?)null : double.Parse(f[8], CultureInfo.InvariantCulture)
                        };
                        key = mocKey; exchange = "com.zenronex.mocimbalance.triggered";
                    }
                    else if (f[0] == "madpick")
                    {
                        record = new MadPick
                        {
                            id = f[1],
                            mptype = (MadPickType)Enum.Parse(typeof(MadPickType), f[2]),
                            time = Null(f[3]),
                            message = Null(f[4])
                        };
                        key = madKey; exchange = "com.zenronex.madpicks.triggered";
                    }
                    else throw new FormatException("unknown record kind: " + line);

                    string text = Encode(record);
                    db.ListRightPush(key, text);
                    model.BasicPublish(exchange, "", null, Encoding.UTF8.GetBytes(text));
                    count++;
                    if (interval > 0) Thread.Sleep(interval);
                }
                Console.WriteLine("published {0} records to {1}, {2} and their exchanges", count, mocKey, madKey);
            }
            return 0;
        }

        /// <summary>Base64 of the record's Avro binary encoding, with no container header.</summary>
        static string Encode(ISpecificRecord record)
        {
            using (var stream = new MemoryStream())
            {
                new SpecificDefaultWriter(record.Schema).Write(record, new BinaryEncoder(stream));
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        static string Null(string s) { return s == "" ? null : s; }

        static long? Long(string s) { return s == "" ? (long?)null : long.Parse(s, CultureInfo.InvariantCulture); }
    }
}
