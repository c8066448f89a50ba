// Stand-in for ServiceStack.Redis (not served): only the members that 006_SignalActiveX calls
// (a manager over read-only hosts "host:port" whose client reads a list range), handing on to
// StackExchange.Redis.
using System;
using System.Collections.Generic;
using System.Linq;
using StackExchange.Redis;

namespace ServiceStack.Redis
{
    public interface IRedisClient : IDisposable
    {
        List<string> GetRangeFromList(string listId, int startingFrom, int endingAt);
    }

    public interface IRedisClientsManager
    {
        IRedisClient GetReadOnlyClient();
    }

    public class BasicRedisClientManager : IRedisClientsManager
    {
        private readonly string[] _readOnlyHosts;
        private int _next;

        public BasicRedisClientManager(IEnumerable<string> readWriteHosts, IEnumerable<string> readOnlyHosts)
        {
            _readOnlyHosts = (readOnlyHosts ?? readWriteHosts ?? new string[0]).ToArray();
        }

        /// <summary>Connects to the next read-only host in turn.</summary>
        public IRedisClient GetReadOnlyClient()
        {
            if (_readOnlyHosts.Length == 0) throw new InvalidOperationException("No Redis host");
            string host = _readOnlyHosts[_next++ % _readOnlyHosts.Length];
            return new RedisClient(ConnectionMultiplexer.Connect(host));
        }
    }

    public class RedisClient : IRedisClient
    {
        private readonly ConnectionMultiplexer _connection;

        public RedisClient(ConnectionMultiplexer connection) { _connection = connection; }

        /// <summary>LRANGE listId startingFrom endingAt (-1 is the last element).</summary>
        public List<string> GetRangeFromList(string listId, int startingFrom, int endingAt)
        {
            return _connection.GetDatabase().ListRange(listId, startingFrom, endingAt).Select(v => (string)v).ToList();
        }

        public void Dispose() { _connection.Dispose(); }
    }
}
