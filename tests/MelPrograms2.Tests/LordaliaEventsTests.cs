using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using Lordalia.DE;
using Lordalia.LE;
using ZDG_DE_DRC_STATUS = Lordalia.DE.ZDG_DE_DRC_STATUS;
using Xunit;

namespace MelPrograms2.Tests
{
    /// <summary>
    /// Editor events reach an add-in through the event provider (Lordalia.LE) and its sink helpers (built in
    /// Lordalia.DE). The editor's connection point is a stand-in recording Advise/Unadvise.
    /// </summary>
    public class LordaliaEventsTests
    {
        private class ConnectionPoint : IConnectionPoint, IConnectionPointContainer
        {
            public readonly Dictionary<int, object> Sinks = new Dictionary<int, object>();
            private int m_next = 100;

            public void Advise(object pUnkSink, out int pdwCookie) { pdwCookie = ++m_next; Sinks.Add(pdwCookie, pUnkSink); }
            public void Unadvise(int dwCookie) => Sinks.Remove(dwCookie);
            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) => ppCP = this;
            public void GetConnectionInterface(out Guid pIID) => throw new NotSupportedException();
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => throw new NotSupportedException();
            public void EnumConnections(out IEnumConnections ppEnum) => throw new NotSupportedException();
            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotSupportedException();
        }

        [Fact]
        public void DrcEnd_ReachesTheSubscribedHandler()
        {
            var editor = new ConnectionPoint();
            var providerType = typeof(IZDG_LibApplication).Assembly.GetType("Lordalia.LE._ZDG_DEAppEvents_EventProvider");
            var provider = Activator.CreateInstance(providerType, editor);
            var received = new List<ZDG_DE_DRC_STATUS>();
            _ZDG_DEAppEvents_DRCEndEventHandler handler = s => received.Add(s);

            providerType.GetMethod("add_DRCEnd").Invoke(provider, new object[] { handler });
            var sink = (_ZDG_DEAppEvents)Assert.Single(editor.Sinks.Values);
            sink.DRCEnd(ZDG_DE_DRC_STATUS.ZDG_DE_DRC_ERROR_OCCUR);

            Assert.Equal(ZDG_DE_DRC_STATUS.ZDG_DE_DRC_ERROR_OCCUR, Assert.Single(received));
        }

        [Fact]
        public void Dispose_UnadvisesEverySinkStillConnected()
        {
            var editor = new ConnectionPoint();
            var providerType = typeof(IZDG_LibApplication).Assembly.GetType("Lordalia.LE._ZDG_DEAppEvents_EventProvider");
            var provider = Activator.CreateInstance(providerType, editor);
            providerType.GetMethod("add_DRCEnd").Invoke(provider, new object[] { (_ZDG_DEAppEvents_DRCEndEventHandler)(s => { }) });
            providerType.GetMethod("add_BeforeDRC").Invoke(provider, new object[] { (_ZDG_DEAppEvents_BeforeDRCEventHandler)(f => { }) });

            ((IDisposable)provider).Dispose();

            Assert.Empty(editor.Sinks);
        }
    }
}
