/*
 * Keeps a live feed of imbalance records: on start it replays the day's list of encoded records
 * from Redis, and then a background thread listens on a RabbitMQ fanout exchange for new ones.
 * Both paths hand each Base64 Avro string to ParseItem, which decodes it and publishes each non-HB
 * record that has a time to the application's imbalance channel. Init must be called to start any
 * of this, and Disconnect raises a counter that the listener loop polls. After a broker shutdown
 * or two minutes without a delivery, the listener drops its connection, replays the Redis list
 * again and reconnects; Cache reads 1 while a replay runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Avro.IO;
using com.zenronex.data;
using Zenronex;
using Zenronex.Data;
using RabbitMQ.Client;
using RabbitMQ.Client.Events;
using RabbitMQ.Client.Exceptions;
using RabbitMQ.Client.MessagePatterns;
using Retlang.Channels;
using ServiceStack.Redis;
using Avro.Specific;

namespace SignalActiveX.Data
{
    public class MOCImbalanceSockets
    {
        /// <summary>
        /// Redis access for the replay; the given host is passed as the only read-only host, with
        /// no read-write hosts.
        /// </summary>
        private readonly IRedisClientsManager manager_;
        /// <summary>
        /// Name of the Redis list to replay: the prefix plus the construction-time date as month,
        /// day and year digits. It is fixed at construction, so an instance kept across midnight
        /// still reads the earlier day's list.
        /// </summary>
        private readonly string key_;
        private readonly ConnectionFactory factory_;
        /// <summary>
        /// Zero while running; Disconnect increments it and RunSubscription leaves its loop once it
        /// reads a non-zero value. It is only touched through Interlocked.
        /// </summary>
        private long closing_;
        private Subscription subscription_;

        private SocketController Controller;
        private StateObject sObj;

        private string _MPHost = "203.0.113.24";
        private int _MPPort = 7034;
        /// <summary>
        /// Backs Cache: 1 while LoadCache replays the Redis list, 0 otherwise.
        /// </summary>
        private long _cache;

        public MOCImbalanceSockets(string redis, string rabbit)
        {
            manager_ = new BasicRedisClientManager((IEnumerable<string>)null, new[] { redis });
            key_ = string.Format("mocimbalance.{0:MMddyyy}", DateTime.Now);
            factory_ = new ConnectionFactory { Endpoint = AmqpTcpEndpoint.Parse(rabbit), RequestedHeartbeat = 30 };
        }

        public void Init()
        {
            // The replay runs on the caller's thread before the listener starts, so stored records
            // are published before live ones. The background flag keeps the listener thread from
            // holding the process open.
            LoadCache();
            new Thread(RunSubscription) { IsBackground = true }.Start();
        }

        public void Disconnect()
        {
            try
            {
                // The listener checks this between waits of at most 500 ms, so it stops soon
                // after, once it is back in its loop.
                Interlocked.Increment(ref closing_);
            }
            catch (Exception) { }
        }

        private static string CreateMessage(string msg, string host)
        {
            string message = "GET " + msg + " HTTP/1.1\r\n";
            message += "Accept-Language: en-us\r\n";
            message += "Accept-Encoding: gzip, deflate\r\n";
            message += "User-Agent: SignalApplication\r\n";
            message += "Host: " + host + "\r\n";
            message += "Connection: Keep-Alive\r\n\r\n";
            return message;
        }

        private void LoadCache()
        {
            // Cache reads 1 for the whole replay, including when the Redis call fails, and returns
            // to 0 afterwards.
            Cache = 1;
            try
            {
                // The range 0 to -1 reads the whole list. A bad item is dropped by the inner catch
                // so the rest still replays, and a failed Redis read is swallowed by the outer
                // one.
                using (var client = manager_.GetReadOnlyClient())
                    client.GetRangeFromList(key_, 0, -1).ForEach(x =>
                    {
                        try
                        {
                            ParseItem(x, true);
                        }
                        catch (Exception) { }
                    });
            }
            catch { }
            Cache = 0;
        }

        public long Cache
        {
            // Interlocked keeps the 64-bit read and write atomic between the listener thread and
            // callers.
            get { return Interlocked.Read(ref _cache); }
            set { Interlocked.Exchange(ref _cache, value); }
        }

        private void ParseItem(string item, bool cache)
        {
            try
            {
                // Null or empty input is ignored. A string that is not Base64 or not a valid
                // record throws, and the outer catch drops it.
                if (!string.IsNullOrEmpty(item))
                {
                    var bBuffer = Convert.FromBase64String(item);
                    using (var iStream = new MemoryStream(bBuffer))
                    {
                        var s = new MOCImbalance();
                        var decoder = new BinaryDecoder(iStream);
                        // The record's own schema serves as both writer and reader schema, so the
                        // payload must be encoded with exactly that schema.
                        var reader = new SpecificDefaultReader(s.Schema, s.Schema);
                        var i = (MOCImbalance)reader.Read(null, s.Schema, s.Schema, decoder);
                        if (i != null)
                        {
                            
                            switch (i.side)
                            {
                                // Records whose side is HB are dropped without publishing.
                                case ImbalanceAction.HB:
                                    break;
                                default:
                                    // Absent optional numbers become 0. Time is in seconds, so a
                                    // value of 34200 becomes 09:30:00; an absent time becomes
                                    // TimeSpan.MinValue.
                                    MOCImbalanceMsg co = new MOCImbalanceMsg
                                    {
                                        Id = i.id,
                                        Symbol = i.symbol,
                                        Imbalance = i.imbalance.HasValue ? i.imbalance.Value : 0,
                                        Paired = i.paired.HasValue ? i.paired.Value : 0,
                                        Time = i.time.HasValue ? TimeSpan.FromSeconds(i.time.Value) : TimeSpan.MinValue,
                                        ADV = i.adv.HasValue ? i.adv.Value : 0,
                                        Price = i.price.HasValue ? i.price.Value : 0
                                    };
                                    if (i.side == ImbalanceAction.BUY) co.Side = "BUY";
                                    else if (i.side == ImbalanceAction.SELL) co.Side = "SELL";
                                    else co.Side = "--";
                                    // Records without a time are built but never published.
                                    if (co.Time != TimeSpan.MinValue)
                                        SignalsManager.Instance.Channels.MOCImbalanceChannel.Publish(co);
                                    break;
                            }
                            
                        }
                    }
                }
            }
            catch { }
        }

        private Subscription CreateSubscription(out IConnection connection, out IModel model)
        {
            // Each call opens a new connection and channel; RunSubscription owns closing them.
            connection = factory_.CreateConnection();
            model = connection.CreateModel();

            // Declaring succeeds without change when the exchange already exists as fanout.
            model.ExchangeDeclare("com.zenronex.mocimbalance.triggered", "fanout");
            // With no arguments the broker names the queue and makes it exclusive and auto-delete,
            // so it lives only as long as this connection and holds nothing sent while
            // disconnected.
            var queue = model.QueueDeclare();
            // A fanout exchange ignores the routing key, hence the empty string.
            model.QueueBind(queue, "com.zenronex.mocimbalance.triggered", "");

            model.ModelShutdown += new EventHandler<ShutdownEventArgs>((x, y) => Console.WriteLine("{0}|{1}", x, y.Cause));

            // True turns off acknowledgements, so a delivery counts as handled once received,
            // whether or not ParseItem succeeds.
            return new Subscription(model, queue, true);
        }

        private static EventHandler<ShutdownEventArgs> eu;

        private void RunSubscription()
        {
            try
            {
                IConnection connection = null;
                IModel model = null;
                Subscription subscription = null;

                // Time of the last delivery or reconnect; it drives the two-minute silence check.
                DateTime last = DateTime.Now;

                while (Interlocked.Read(ref closing_) == 0)
                {
                    if (subscription == null)
                    {
                        try
                        {
                            // Retried every 500 ms until it succeeds or Disconnect is called.
                            subscription = CreateSubscription(out connection, out model);
                        }
                        catch (Exception)
                        {
                            // The broker could not be reached; wait 500 ms and try again.
                            try
                            {
                                if (connection != null)
                                    connection.Close();
                            }
                            catch { }
                            subscription = null;
                            Thread.Sleep(500);
                            last = DateTime.Now;
                            continue;
                        }
                    }
                    // Only OperationInterruptedException is handled here; any other exception
                    // reaches the outermost catch and ends the thread.
                    try
                    {
                        BasicDeliverEventArgs ea;
                        // Waits at most 500 ms; false means nothing arrived in that time.
                        if (subscription.Next(500, out ea))
                        {
                            // A true result with no delivery is treated like a broker shutdown so
                            // that the reconnect path runs.
                            if (ea == null)
                                throw new OperationInterruptedException(new ShutdownEventArgs(ShutdownInitiator.Application, 0, "null BasicDeliveryEventArgs"));

                            try
                            {
                                // The body is UTF-8 text holding the Base64 string that ParseItem
                                // expects.
                                var body = System.Text.Encoding.UTF8.GetString(ea.Body);
                                ParseItem(body, false);
                                last = DateTime.Now;
                            }
                            catch (Exception) { }
                        }
                        else
                        {
                            // After 120000 ms (two minutes) with no delivery, a shutdown is raised
                            // to force a fresh connection.
                            if ((DateTime.Now - last).TotalMilliseconds > 120000)
                                throw new OperationInterruptedException(new ShutdownEventArgs(ShutdownInitiator.Application, 0, "timeout BasicDeliveryEventArgs"));
                        }
                    }
                    catch (OperationInterruptedException) // amqp shutdown
                    {
                        try
                        {
                            // Disposes both the connection and the channel; subscription is
                            // cleared again in finally in case Close throws.
                            using (connection)
                            using (model)
                            {
                                connection.Close();
                                subscription = null;
                            }
                        }
                        catch { }
                        finally
                        {
                            // Replays the Redis list before reconnecting, so Cache reads 1 on this
                            // thread's behalf meanwhile.
                            LoadCache();
                            subscription = null;
                            Thread.Sleep(500);
                            last = DateTime.Now;
                        }
                    }
                }

                // Reached only after Disconnect; the last connection is closed before the thread
                // ends.
                Console.WriteLine("Unsubscribed...");
                try
                {
                    using (connection)
                    {
                        connection.Close();
                    }
                }
                catch { }
            }
            catch { }
        }
    }
}
