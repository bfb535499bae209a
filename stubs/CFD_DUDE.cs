// Stand-in for the DUDE COM component, which needs Windows COM and its device, neither of which
// is here. It keeps the sinks advised on its one connection point and raises events on them.
namespace dude
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices.ComTypes;

    public sealed class CFD_DUDE : IConnectionPointContainer, IConnectionPoint
    {
        private readonly Dictionary<int, ICFD_DUDEEvents> m_Sinks = new Dictionary<int, ICFD_DUDEEvents>();
        private int m_LastCookie;

        public int SinkCount { get { return m_Sinks.Count; } }

        // Calls the event on each advised sink, so by-ref values a handler assigns come back.
        public void Raise(Action<ICFD_DUDEEvents> e)
        {
            foreach (ICFD_DUDEEvents sink in m_Sinks.Values)
            {
                e(sink);
            }
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            ppCP = riid == typeof(ICFD_DUDEEvents).GUID ? this : null;
        }

        // Cookies start at one: zero means no registration to the sink.
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            pdwCookie = ++m_LastCookie;
            m_Sinks.Add(pdwCookie, (ICFD_DUDEEvents)pUnkSink);
        }

        public void Unadvise(int dwCookie)
        {
            m_Sinks.Remove(dwCookie);
        }

        // Nothing calls these.
        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotImplementedException();
        public void GetConnectionInterface(out Guid pIID) => throw new NotImplementedException();
        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => throw new NotImplementedException();
        public void EnumConnections(out IEnumConnections ppEnum) => throw new NotImplementedException();
    }
}
