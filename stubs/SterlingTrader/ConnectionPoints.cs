// Stand-in for the Sterling Trader platform's COM connection points (the host program, which
// can't run here). A managed UCOMIConnectionPointContainer hands out one connection point per
// event interface of SterlingLib; each keeps the sinks advised to it and raises events to them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using SterlingLib;

namespace SterlingTrader
{
    public class ConnectionPointContainer : UCOMIConnectionPointContainer
    {
        private readonly Dictionary<Guid, ConnectionPoint> points = new Dictionary<Guid, ConnectionPoint>();

        public ConnectionPointContainer()
        {
            foreach (Type t in new[] { typeof(_ISTIEventsEvents), typeof(_ISTIQuoteEvents), typeof(_ISTIBookEvents), typeof(_ISTIPositionEvents) })
                points[t.GUID] = new ConnectionPoint(this, t);
        }

        public ConnectionPoint this[Type eventInterface] => points[eventInterface.GUID];

        public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP)
        {
            if (!points.TryGetValue(riid, out ConnectionPoint cp))
                throw new COMException("no connection point for " + riid, unchecked((int)0x80040200)); // CONNECT_E_NOCONNECTION
            ppCP = cp;
        }

        public void EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum)
        {
            // Where a COM connection point container returns an enumerator over its points, this
            // stub throws NotSupportedException, so the four points here are reachable only
            // through FindConnectionPoint or the indexer.
            throw new NotSupportedException();
        }

        // Calls every sink advised for the event interface T.
        public void Raise<T>(Action<T> call)
        {
            foreach (object sink in this[typeof(T)].Sinks)
                call((T)sink);
        }
    }

    public class ConnectionPoint : UCOMIConnectionPoint
    {
        private readonly ConnectionPointContainer container;
        private readonly Type eventInterface;
        private readonly Dictionary<int, object> sinks = new Dictionary<int, object>();
        private int nextCookie = 1;

        public ConnectionPoint(ConnectionPointContainer container, Type eventInterface)
        {
            this.container = container;
            this.eventInterface = eventInterface;
        }

        public List<object> Sinks
        {
            get { lock (sinks) return new List<object>(sinks.Values); }
        }

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            if (!eventInterface.IsInstanceOfType(pUnkSink))
                throw new COMException("sink does not implement " + eventInterface.Name, unchecked((int)0x80040202)); // CONNECT_E_CANNOTCONNECT
            lock (sinks)
            {
                pdwCookie = nextCookie++;
                sinks.Add(pdwCookie, pUnkSink);
            }
        }

        public void Unadvise(int dwCookie)
        {
            lock (sinks)
                if (!sinks.Remove(dwCookie))
                    throw new COMException("no sink with cookie " + dwCookie, unchecked((int)0x80040200));
        }

        public void GetConnectionInterface(out Guid pIID)
        {
            pIID = eventInterface.GUID;
        }

        public void GetConnectionPointContainer(out UCOMIConnectionPointContainer ppCPC)
        {
            ppCPC = container;
        }

        public void EnumConnections(out UCOMIEnumConnections ppEnum)
        {
            throw new NotSupportedException();
        }
    }
}
