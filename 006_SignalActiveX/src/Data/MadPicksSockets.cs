/*
 * Receives pick messages from a Redis list and a RabbitMQ fanout exchange, decodes each from
 * base64 Avro into a MadPickMsg and publishes it on the MadPicks channel. Init loads the stored
 * list first, then starts a background thread that keeps a queue subscription alive, reconnecting
 * whenever it fails or goes quiet. After each reconnect the stored list is read again, so messages
 * missed while offline are still delivered. The Cache flag is shared across threads and is 1 only
 * while the stored list is being replayed. A separate method sends an email request as a raw HTTP
 * GET over a socket.
 */
using System;
using System.Text;
using ServiceStack.Redis;
using RabbitMQ.Client;
using Avro;
using Avro.IO;
using com.zenronex.data;
using System.IO;
using RabbitMQ.Client.MessagePatterns;
using RabbitMQ.Client.Events;
using RabbitMQ.Client.Exceptions;
using System.Threading;
using Zenronex;
using Zenronex.Data;

namespace SignalActiveX.Data
{
    public class MadPicksSockets
    {
        /// <summary>
        /// Used only for read-only clients in LoadCache.
        /// </summary>
        readonly IRedisClientsManager manager_;
        /// <summary>
        /// Redis list key, built once from the construction date and reused for every later replay.
        /// </summary>
        readonly String key_;
        readonly ConnectionFactory factory_;
        /// <summary>
        /// Stop counter read by the subscription loop; any value other than zero ends the loop.
        /// </summary>
        long closing_;
        Subscription subscription_;
        /// <summary>
        /// Backing value for Cache, accessed only through Interlocked so other threads read the
        /// current value.
        /// </summary>
        private long _cache = 0;

        public long Cache
        {
            get { return System.Threading.Interlocked.Read(ref _cache); }
            set { System.Threading.Interlocked.Exchange(ref _cache, value); }
        }

        Zenronex.SocketController Controller;

        Zenronex.StateObject sObj;
    
        /// <summary>
        /// Endpoint for EmailSubscribe; it is used both in the Host header and to open the socket.
        /// </summary>
        internal string _MPHost = "203.0.113.24";
        internal int _MPPort = 7030;


		public MadPicksSockets(String redis, String rabbit)
		{
			// The null argument leaves the read-write host list empty, so this manager supplies
			// only the read-only hosts given here.
			manager_ = new BasicRedisClientManager(null, new string[] { redis });
            key_ = String.Format("madpicks.{0:MMddyyy}", DateTime.Now);
			// The endpoint is parsed from the rabbit string; a 30 second heartbeat lets the broker
			// notice a dead connection.
			factory_ = new ConnectionFactory
			{
				Endpoint = AmqpTcpEndpoint.Parse(rabbit),
				RequestedHeartbeat = 30
			};

		}

		/// <summary>
		/// Replays stored messages on the caller's thread before live consumption starts, so
		/// replayed messages are published before any live ones.
		/// </summary>
		public void Init()
		{
            LoadCache();

			// A background thread does not keep the process alive; Disconnect is what stops its
			// loop cleanly.
			new Thread(new ThreadStart(RunSubscription))
				{ IsBackground = true }.Start();
		}

		public void Disconnect()
		{
            try
            {
                // The loop checks this between polls, so it stops within about half a second, or
                // after any pending sleep.
                Interlocked.Increment(ref closing_);
            }
            catch (Exception) { }
		}

        /// <summary>
        /// Returns true only if the state object reports a connection 100 ms after sending; any
        /// exception yields false.
        /// </summary>
        public bool EmailSubscribe(string address)
        {
            try
            {
                String host = String.Format("{0}:{1}", _MPHost, _MPPort);
                String msg = String.Format("/EmailRequest?custid={0}&userName={1}&email={2}",
                        SignalsManager.Instance.GetZenronexCustID(), ZenronexUser.Instance.UserName, address);

                String fromSockets = SignalActiveX.Data.MadPicksSockets.CreateMessage(msg, host);
                // The controller is created on first use and reused by later calls, but each call
                // gets a fresh state object.
                if (Controller == null)
                {
                    Controller = new SocketController(_MPHost, _MPPort);
                }
                sObj = new StateObject();
                sObj.sessionID = string.Empty;
                Controller.Send(fromSockets, sObj);
                System.Threading.Thread.Sleep(100);

                if (!sObj.bConnected)
                {
                    return false;
                }
                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Builds an HTTP/1.1 GET request for the given path; the final blank line (\r\n\r\n) ends
        /// the headers, and no body follows.
        /// </summary>
        static String CreateMessage(String msg, String host)
        {
            String MadpicksStr = "GET " + msg + " HTTP/1.1\r\n";
            MadpicksStr += "Accept-Language: en-us\r\n";
            MadpicksStr += "Accept-Encoding: gzip, deflate\r\n";
            MadpicksStr += "User-Agent: SignalApplication\r\n";
            MadpicksStr += "Host: " + host + "\r\n";
            MadpicksStr += "Connection: Keep-Alive\r\n\r\n";

            return MadpicksStr;
        }

		/// <summary>
		/// Every element from index 0 to -1, the whole list, is parsed with cache=true so
		/// subscribers can tell replayed messages from live ones.
		/// </summary>
		void LoadCache()
		{
            // Set to 1 before any read; it goes back to 0 even if Redis fails, because every
            // exception is caught.
            Cache = 1;
            try
            {
                using (var client = manager_.GetReadOnlyClient())
                {
                    var list = client.GetRangeFromList(key_, 0, -1);
                    list.ForEach(x => {
                        try
                        {
                            // A bad item is skipped without stopping the replay of the rest.
                            ParseItem(x, true);
                        }
                        catch (Exception) { }
                    });
                }
            }
            catch { }
            Cache = 0;       
		}

		/// <summary>
		/// Maps the decoded Avro enum onto MadPickMsg's enum one to one; any other value, HB
		/// included, becomes Invalid.
		/// </summary>
		Zenronex.Data.MadPickMsg.MadPickType GetType(MadPickType type)
		{
			switch (type)
			{
				case MadPickType.NewLong:
					return Zenronex.Data.MadPickMsg.MadPickType.NewLong;
				case MadPickType.NewShort:
					return Zenronex.Data.MadPickMsg.MadPickType.NewShort;
				case MadPickType.NewStop:
					return Zenronex.Data.MadPickMsg.MadPickType.NewStop;
				case MadPickType.StopUpdate:
					return Zenronex.Data.MadPickMsg.MadPickType.StopUpdate;
				case MadPickType.RollOver:
					return Zenronex.Data.MadPickMsg.MadPickType.RollOver;
				case MadPickType.Exit:
					return Zenronex.Data.MadPickMsg.MadPickType.Exit;
				case MadPickType.Market:
					return Zenronex.Data.MadPickMsg.MadPickType.Market;
				case MadPickType.Update:
					return Zenronex.Data.MadPickMsg.MadPickType.Update;
                case MadPickType.LongEntry:
                    return Zenronex.Data.MadPickMsg.MadPickType.LongEntry;
                case MadPickType.ShortEntry:
                    return Zenronex.Data.MadPickMsg.MadPickType.ShortEntry;
                case MadPickType.ExitEntry:
                    return Zenronex.Data.MadPickMsg.MadPickType.ExitEntry;
                case MadPickType.LongUpdate:
                    return Zenronex.Data.MadPickMsg.MadPickType.LongUpdate;
                case MadPickType.ShortUpdate:
                    return Zenronex.Data.MadPickMsg.MadPickType.ShortUpdate;
				default:
					return Zenronex.Data.MadPickMsg.MadPickType.Invalid;
			}
		}
        /// <summary>
        /// Decodes one base64 string as a binary Avro MadPick, using the same schema as writer and
        /// reader; empty, malformed or undecodable input is silently dropped.
        /// </summary>
        void ParseItem(String item, bool cache)
        {
            try
            {
                if (!string.IsNullOrEmpty(item))
                {
                    var bytes = Convert.FromBase64String(item);
                    using (var stream = new MemoryStream(bytes))
                    {
                        var mp = new MadPick();
                        var binDec = new BinaryDecoder(stream);
                        var reader = new Avro.Specific.SpecificDefaultReader(mp.Schema, mp.Schema);
                        var mpp = (MadPick)reader.Read(null, mp.Schema, mp.Schema, binDec);
                        if (mpp != null)
                        {
                            switch (mpp.mptype)
                            {
                                // HB records are consumed but never published.
                                case MadPickType.HB:
                                    break;
                                default:
									var msg = new MadPickMsg
									{
										TIME = mpp.time,
										MESSAGE = mpp.message,
										TYPE = GetType(mpp.mptype),
										VALID = true,
                                        CACHE = cache
									};

									SignalsManager.Instance.Channels.MadPicksChannel.Publish(msg);
                                    break;
                            }

                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Each call opens a new connection and channel; the caller owns both and must close them.
        /// </summary>
        Subscription CreateSubscription(out IConnection connection, out IModel model)
		{
			connection = factory_.CreateConnection();
			model = connection.CreateModel();

			// Declaring an existing exchange again has no effect, so every reconnect can repeat
			// this step.
			model.ExchangeDeclare("com.zenronex.madpicks.triggered", "fanout");
			// Without arguments the client library declares a server-named, exclusive, auto-delete
			// queue, so each connection gets its own copy of every message.
			var queueName = model.QueueDeclare();
			// A fanout exchange ignores routing keys, so the empty key still receives everything.
			model.QueueBind(queueName, "com.zenronex.madpicks.triggered", "");

			model.ModelShutdown += new EventHandler<ShutdownEventArgs>((x, y) =>
				{
					Console.WriteLine("{0}|{1}", x, y.Cause);
				});

			// The true argument acknowledges messages automatically on delivery.
			return new Subscription(model, queueName, true);
		}

		/// <summary>
		/// Reconnect loop: it builds a subscription when there is none, polls it, and on any
		/// interruption tears down, announces Connected, replays Redis and retries after 500 ms.
		/// </summary>
		void RunSubscription()
		{
            try
            {
                IConnection connection = null;
                IModel model = null;
                Subscription subscription = null;
                var lastRead = DateTime.Now;
                while (Interlocked.Read(ref closing_) == 0)
                {
                    if (subscription == null)
                    {
                        connection = null;
                        model = null;
                        try
                        {
                            subscription = CreateSubscription(out connection, out model);
                        }
                        catch (Exception)
                        {
                            // Closes whatever part was opened before the failure; if the
                            // connection is still null, the resulting exception is swallowed.
                            try { using (connection) { using (model) { connection.Close(); } } }
                            catch { }
                            subscription = null;
                            Thread.Sleep(500);
                            lastRead = DateTime.Now;
                            continue;
                        }
                    }
                    try
                    {
                        BasicDeliverEventArgs args;
                        string item;
                        // Waits up to 500 ms; false means nothing arrived within the wait.
                        if (subscription.Next(500, out args))
                        {
                            // just in case, treat null like its a disconnect
                            if (args == null)
                                throw new OperationInterruptedException(
                                    new ShutdownEventArgs(ShutdownInitiator.Application, 0,
                                                          "null BasicDeliveryEventArgs"));

                            try
                            {
                                item = Encoding.UTF8.GetString((args.Body));
                                ParseItem(item, false);
                                // Only a delivery resets the idle clock; ParseItem catches its own
                                // errors, so even a bad message counts.
                                lastRead = DateTime.Now;
                            }
                            catch (Exception)
                            {
                            }
                          
                        } else if (( DateTime.Now  - lastRead).TotalMilliseconds > 120 * 1000)
                        {
                            // After 120000 ms with no delivery (about 240 empty 500 ms polls), the
                            // connection is treated as dead and rebuilt.
                            throw new OperationInterruptedException(
                                    new ShutdownEventArgs(ShutdownInitiator.Application, 0,
                                                          "timeout BasicDeliveryEventArgs"));
                        }
                    }
                    catch (OperationInterruptedException)
                    {
                        try
                        {
                            try { using (connection) { using (model) { connection.Close(); subscription = null; } } }
                            catch { }                           
                        }
                        finally
                        {
                            // In the finally block, so Connected is published and the replay runs
                            // even if closing throws.
                            var msg = new MadPickMsg()
                           {
                               VALID = true,
                               TYPE = Zenronex.Data.MadPickMsg.MadPickType.Connected
                            };
                            SignalsManager.Instance.Channels.MadPicksChannel.Publish(msg);
                            // Runs on this thread, so Cache reads 1 here while the replayed
                            // messages go out.
                            LoadCache();
                            subscription = null;                            
                            Thread.Sleep(500);
                            lastRead = DateTime.Now;
                        }
                    }
                }
				Console.WriteLine("Unsubscribed...");
                // Reached only after Disconnect; a null connection just throws into the empty
                // catch.
                try { using (connection) { connection.Close(); } }
                catch { }
			}
            catch { }
		}
    }
}
