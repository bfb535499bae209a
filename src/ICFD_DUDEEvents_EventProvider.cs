/*
 * Maps .NET event subscriptions onto COM connection-point advises. Each event's add accessor
 * passes Add a setter that writes the handler into one field of a fresh sink. Its remove accessor
 * passes Remove a getter for that same field, plus the handler to match. Add finds the connection
 * point lazily, advises the sink and keeps it with its cookie; Remove unadvises the first matching
 * sink and forgets the connection point once none are left. Both run under a lock on the sink
 * list, so subscriptions from several threads do not interleave.
 */
namespace dude
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// Each handler added gets a sink of its own, advised on the component and unadvised by its
    /// cookie when the handler is removed.
    /// </summary>
    public sealed class ICFD_DUDEEvents_EventProvider
    {
        /// <summary>
        /// This is cast once in the constructor, and every later lookup of the connection point
        /// goes through it.
        /// </summary>
        private readonly IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds the advised sinks in add order, one per handler added; it is also the lock object
        /// for Add and Remove.
        /// </summary>
        private readonly List<ICFD_DUDEEvents_SinkHelper> m_aEventSinkHelpers = new List<ICFD_DUDEEvents_SinkHelper>();
        /// <summary>
        /// Null until the first add, and null again after the last sink is removed.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;

        public ICFD_DUDEEvents_EventProvider(object pointContainer)
        {
            // The cast throws InvalidCastException when the object is not a connection-point
            // container, so a bad argument fails here rather than at the first add.
            m_ConnectionPointContainer = (IConnectionPointContainer)pointContainer;
        }

        /// <summary>
        /// Adding the same handler twice makes two sinks and two advises; each remove then
        /// unadvises only the earliest of them.
        /// </summary>
        public event ICFD_DUDEEvents_OnErrorEventHandler OnError { add { Add(s => s.m_OnErrorDelegate = value); } remove { Remove(s => s.m_OnErrorDelegate, value); } }
        public event ICFD_DUDEEvents_OnBeforeScriptExecuteEventHandler OnBeforeScriptExecute { add { Add(s => s.m_OnBeforeScriptExecuteDelegate = value); } remove { Remove(s => s.m_OnBeforeScriptExecuteDelegate, value); } }
        public event ICFD_DUDEEvents_OnFirstProgress_InitEventHandler OnFirstProgress_Init { add { Add(s => s.m_OnFirstProgress_InitDelegate = value); } remove { Remove(s => s.m_OnFirstProgress_InitDelegate, value); } }
        public event ICFD_DUDEEvents_OnSecondProgress_InitEventHandler OnSecondProgress_Init { add { Add(s => s.m_OnSecondProgress_InitDelegate = value); } remove { Remove(s => s.m_OnSecondProgress_InitDelegate, value); } }
        public event ICFD_DUDEEvents_OnFirstProgress_LoopEventHandler OnFirstProgress_Loop { add { Add(s => s.m_OnFirstProgress_LoopDelegate = value); } remove { Remove(s => s.m_OnFirstProgress_LoopDelegate, value); } }
        public event ICFD_DUDEEvents_OnSecondProgress_LoopEventHandler OnSecondProgress_Loop { add { Add(s => s.m_OnSecondProgress_LoopDelegate = value); } remove { Remove(s => s.m_OnSecondProgress_LoopDelegate, value); } }
        public event ICFD_DUDEEvents_OnFirstProgress_CompleteEventHandler OnFirstProgress_Complete { add { Add(s => s.m_OnFirstProgress_CompleteDelegate = value); } remove { Remove(s => s.m_OnFirstProgress_CompleteDelegate, value); } }
        public event ICFD_DUDEEvents_OnSecondProgress_CompleteEventHandler OnSecondProgress_Complete { add { Add(s => s.m_OnSecondProgress_CompleteDelegate = value); } remove { Remove(s => s.m_OnSecondProgress_CompleteDelegate, value); } }
        public event ICFD_DUDEEvents_OnWaitEventHandler OnWait { add { Add(s => s.m_OnWaitDelegate = value); } remove { Remove(s => s.m_OnWaitDelegate, value); } }
        public event ICFD_DUDEEvents_OnStatusChangeEventHandler OnStatusChange { add { Add(s => s.m_OnStatusChangeDelegate = value); } remove { Remove(s => s.m_OnStatusChangeDelegate, value); } }
        public event ICFD_DUDEEvents_OnSendCommandEventHandler OnSendCommand { add { Add(s => s.m_OnSendCommandDelegate = value); } remove { Remove(s => s.m_OnSendCommandDelegate, value); } }
        public event ICFD_DUDEEvents_OnReceiveAnswerEventHandler OnReceiveAnswer { add { Add(s => s.m_OnReceiveAnswerDelegate = value); } remove { Remove(s => s.m_OnReceiveAnswerDelegate, value); } }
        public event ICFD_DUDEEvents_OnAfterScriptExecuteEventHandler OnAfterScriptExecute { add { Add(s => s.m_OnAfterScriptExecuteDelegate = value); } remove { Remove(s => s.m_OnAfterScriptExecuteDelegate, value); } }
        public event ICFD_DUDEEvents_OnScriptRowExecuteEventHandler OnScriptRowExecute { add { Add(s => s.m_OnScriptRowExecuteDelegate = value); } remove { Remove(s => s.m_OnScriptRowExecuteDelegate, value); } }
        public event ICFD_DUDEEvents_OnJETextDataEventHandler OnJETextData { add { Add(s => s.m_OnJETextDataDelegate = value); } remove { Remove(s => s.m_OnJETextDataDelegate, value); } }
        public event ICFD_DUDEEvents_OnAfterOpenConnectionEventHandler OnAfterOpenConnection { add { Add(s => s.m_OnAfterOpenConnectionDelegate = value); } remove { Remove(s => s.m_OnAfterOpenConnectionDelegate, value); } }
        public event ICFD_DUDEEvents_OnAfterCloseConnectionEventHandler OnAfterCloseConnection { add { Add(s => s.m_OnAfterCloseConnectionDelegate = value); } remove { Remove(s => s.m_OnAfterCloseConnectionDelegate, value); } }
        public event ICFD_DUDEEvents_OnAfterChangeSettingsEventHandler OnAfterChangeSettings { add { Add(s => s.m_OnAfterChangeSettingsDelegate = value); } remove { Remove(s => s.m_OnAfterChangeSettingsDelegate, value); } }

        private void Add(Action<ICFD_DUDEEvents_SinkHelper> setHandler)
        {
            lock (m_aEventSinkHelpers)
            {
                if (m_ConnectionPoint == null)
                {
                    Guid iid = typeof(ICFD_DUDEEvents).GUID;
                    m_ConnectionPointContainer.FindConnectionPoint(ref iid, out m_ConnectionPoint);
                }
                ICFD_DUDEEvents_SinkHelper sink = new ICFD_DUDEEvents_SinkHelper();
                // The handler is set before Advise, so the sink already has it when the component
                // can first call it.
                setHandler(sink);
                // The cookie goes straight into the sink's field. If Advise throws, the next line
                // is skipped, so the list keeps only sinks that were advised.
                m_ConnectionPoint.Advise(sink, out sink.m_dwCookie);
                m_aEventSinkHelpers.Add(sink);
            }
        }

        // A sink whose field for the event is null was made for another event.
        private void Remove(Func<ICFD_DUDEEvents_SinkHelper, Delegate> handler, Delegate value)
        {
            lock (m_aEventSinkHelpers)
            {
                // Sinks made for other events read null here, so ?. skips them and == true turns
                // the missing result into false. Equals matches on target and method, so a new
                // lambda with the same body matches nothing.
                int i = m_aEventSinkHelpers.FindIndex(s => handler(s)?.Equals(value) == true);
                if (i < 0)
                {
                    // Removing a handler that was never added does nothing, as with an ordinary C#
                    // event.
                    return;
                }
                // The cookie is read before RemoveAt takes the sink out of the list.
                int cookie = m_aEventSinkHelpers[i].m_dwCookie;
                m_aEventSinkHelpers.RemoveAt(i);
                m_ConnectionPoint.Unadvise(cookie);
                if (m_aEventSinkHelpers.Count == 0)
                {
                    // The next add finds the connection point again.
                    m_ConnectionPoint = null;
                }
            }
        }
    }
}
