/*
 * Routes each callback of the ICFD_DUDEEvents interface to a delegate stored in a public field,
 * with one field per event. Code in the same assembly creates the helper through the internal
 * constructor, which leaves every delegate null, and then assigns the handlers it wants. Each
 * callback method checks its own field and returns without doing anything while that field is
 * null. Arguments pass straight through to the handler. For ref string parameters, whatever the
 * handler writes goes back to the caller of the callback.
 */
namespace dude
{
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class ICFD_DUDEEvents_SinkHelper : ICFD_DUDEEvents
    {
        /// <summary>
        /// Each delegate field may be null, which turns its event off. Assigning with = replaces
        /// any earlier handler, while += combines handlers into a multicast delegate that runs them
        /// in the order they were added.
        /// </summary>
        public ICFD_DUDEEvents_OnErrorEventHandler            m_OnErrorDelegate;
        public ICFD_DUDEEvents_OnBeforeScriptExecuteEventHandler     m_OnBeforeScriptExecuteDelegate;
        public ICFD_DUDEEvents_OnFirstProgress_InitEventHandler       m_OnFirstProgress_InitDelegate;
        public ICFD_DUDEEvents_OnSecondProgress_InitEventHandler      m_OnSecondProgress_InitDelegate;
        public ICFD_DUDEEvents_OnFirstProgress_LoopEventHandler       m_OnFirstProgress_LoopDelegate;
        public ICFD_DUDEEvents_OnSecondProgress_LoopEventHandler      m_OnSecondProgress_LoopDelegate;
        public ICFD_DUDEEvents_OnFirstProgress_CompleteEventHandler   m_OnFirstProgress_CompleteDelegate;
        public ICFD_DUDEEvents_OnSecondProgress_CompleteEventHandler  m_OnSecondProgress_CompleteDelegate;
        public ICFD_DUDEEvents_OnWaitEventHandler              m_OnWaitDelegate;
        public ICFD_DUDEEvents_OnStatusChangeEventHandler            m_OnStatusChangeDelegate;
        public ICFD_DUDEEvents_OnSendCommandEventHandler             m_OnSendCommandDelegate;
        public ICFD_DUDEEvents_OnReceiveAnswerEventHandler           m_OnReceiveAnswerDelegate;
        public ICFD_DUDEEvents_OnAfterScriptExecuteEventHandler      m_OnAfterScriptExecuteDelegate;
        public ICFD_DUDEEvents_OnScriptRowExecuteEventHandler        m_OnScriptRowExecuteDelegate;
        public ICFD_DUDEEvents_OnJETextDataEventHandler              m_OnJETextDataDelegate;
        public ICFD_DUDEEvents_OnAfterOpenConnectionEventHandler     m_OnAfterOpenConnectionDelegate;
        public ICFD_DUDEEvents_OnAfterCloseConnectionEventHandler    m_OnAfterCloseConnectionDelegate;
        public ICFD_DUDEEvents_OnAfterChangeSettingsEventHandler     m_OnAfterChangeSettingsDelegate;
        public int              m_dwCookie;

        public void OnError(int Num, ref string Source)
        {
            // With no handler assigned, the error is dropped silently: no exception is thrown and
            // nothing is recorded.
            if (m_OnErrorDelegate != null)
            {
                // Source goes by reference, so a handler that assigns a new string to it changes
                // what the caller sees after this method returns.
                m_OnErrorDelegate(Num, ref Source);
            }
        }

        public void OnBeforeScriptExecute()
        {
            if (m_OnBeforeScriptExecuteDelegate != null)
            {
                m_OnBeforeScriptExecuteDelegate();
            }
        }

        /// <summary>
        /// Min, max and current values go to the handler unchecked: for example, 0, 100, 0 arrive
        /// exactly as sent, and a max below the min is not rejected.
        /// </summary>
        public void OnFirstProgress_Init(int MinValue, int MaxValue, int CurValue)
        {
            if (m_OnFirstProgress_InitDelegate != null)
            {
                m_OnFirstProgress_InitDelegate(MinValue, MaxValue, CurValue);
            }
        }

        public void OnSecondProgress_Init(int MinValue, int MaxValue, int CurValue)
        {
            if (m_OnSecondProgress_InitDelegate != null)
            {
                m_OnSecondProgress_InitDelegate(MinValue, MaxValue, CurValue);
            }
        }

        /// <summary>
        /// Only the current value arrives here, so a handler that needs the range must keep it from
        /// OnFirstProgress_Init itself.
        /// </summary>
        public void OnFirstProgress_Loop(int CurValue)
        {
            if (m_OnFirstProgress_LoopDelegate != null)
            {
                m_OnFirstProgress_LoopDelegate(CurValue);
            }
        }

        /// <summary>
        /// Pairs with OnSecondProgress_Init in the same way the first progress pair works, as a
        /// separate channel with its own handler.
        /// </summary>
        public void OnSecondProgress_Loop(int CurValue)
        {
            if (m_OnSecondProgress_LoopDelegate != null)
            {
                m_OnSecondProgress_LoopDelegate(CurValue);
            }
        }

        public void OnFirstProgress_Complete()
        {
            if (m_OnFirstProgress_CompleteDelegate != null)
            {
                m_OnFirstProgress_CompleteDelegate();
            }
        }

        public void OnSecondProgress_Complete()
        {
            if (m_OnSecondProgress_CompleteDelegate != null)
            {
                m_OnSecondProgress_CompleteDelegate();
            }
        }

        /// <summary>
        /// Percent is a byte, so any value from 0 to 255 can arrive, and nothing here limits it to
        /// 100.
        /// </summary>
        public void OnWait(byte Percent)
        {
            if (m_OnWaitDelegate != null)
            {
                m_OnWaitDelegate(Percent);
            }
        }

        public void OnStatusChange()
        {
            if (m_OnStatusChangeDelegate != null)
            {
                m_OnStatusChangeDelegate();
            }
        }

        /// <summary>
        /// All seven strings are passed by reference, in the same order, to the handler. Any value
        /// the handler writes, such as a new SData, is copied back into the caller's variables;
        /// with no handler they return unchanged.
        /// </summary>
        public void OnSendCommand(ref string Sender, ref string SCommand, ref string SAddr, ref string SData, ref string SCrc, ref string SAll, ref string EOL)
        {
            if (m_OnSendCommandDelegate != null)
            {
                m_OnSendCommandDelegate(ref Sender, ref SCommand, ref SAddr, ref SData, ref SCrc, ref SAll, ref EOL);
            }
        }

        /// <summary>
        /// Mirrors OnSendCommand for the reply side, with the same seven ref strings, the same
        /// write-back and the same silent skip when no handler is set.
        /// </summary>
        public void OnReceiveAnswer(ref string Sender, ref string SCommand, ref string SAddr, ref string SData, ref string SCrc, ref string SAll, ref string EOL)
        {
            if (m_OnReceiveAnswerDelegate != null)
            {
                m_OnReceiveAnswerDelegate(ref Sender, ref SCommand, ref SAddr, ref SData, ref SCrc, ref SAll, ref EOL);
            }
        }

        public void OnAfterScriptExecute()
        {
            if (m_OnAfterScriptExecuteDelegate != null)
            {
                m_OnAfterScriptExecuteDelegate();
            }
        }

        /// <summary>
        /// Line and aPos are copied by value, so only NameOfOwner and Tx can be changed by the
        /// handler.
        /// </summary>
        public void OnScriptRowExecute(int Line, int aPos, ref string NameOfOwner, ref string Tx)
        {
            if (m_OnScriptRowExecuteDelegate != null)
            {
                m_OnScriptRowExecuteDelegate(Line, aPos, ref NameOfOwner, ref Tx);
            }
        }

        /// <summary>
        /// Tx is the only argument and goes by reference, so a handler may replace the text the
        /// caller then sees.
        /// </summary>
        public void OnJETextData(ref string Tx)
        {
            if (m_OnJETextDataDelegate != null)
            {
                m_OnJETextDataDelegate(ref Tx);
            }
        }

        public void OnAfterOpenConnection()
        {
            if (m_OnAfterOpenConnectionDelegate != null)
            {
                m_OnAfterOpenConnectionDelegate();
            }
        }

        public void OnAfterCloseConnection()
        {
            if (m_OnAfterCloseConnectionDelegate != null)
            {
                m_OnAfterCloseConnectionDelegate();
            }
        }

        /// <summary>
        /// ChangedSet is passed on as a plain int, and this class gives its value no meaning.
        /// </summary>
        public void OnAfterChangeSettings(int ChangedSet)
        {
            if (m_OnAfterChangeSettingsDelegate != null)
            {
                m_OnAfterChangeSettingsDelegate(ChangedSet);
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can create a sink. C# already starts fields at
        /// zero and null, so these assignments state that starting state rather than change it.
        /// </summary>
        internal ICFD_DUDEEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_OnErrorDelegate = null;
            m_OnBeforeScriptExecuteDelegate = null;
            m_OnFirstProgress_InitDelegate = null;
            m_OnSecondProgress_InitDelegate = null;
            m_OnFirstProgress_LoopDelegate = null;
            m_OnSecondProgress_LoopDelegate = null;
            m_OnFirstProgress_CompleteDelegate = null;
            m_OnSecondProgress_CompleteDelegate = null;
            m_OnWaitDelegate = null;
            m_OnStatusChangeDelegate = null;
            m_OnSendCommandDelegate = null;
            m_OnReceiveAnswerDelegate = null;
            m_OnAfterScriptExecuteDelegate = null;
            m_OnScriptRowExecuteDelegate = null;
            m_OnJETextDataDelegate = null;
            m_OnAfterOpenConnectionDelegate = null;
            m_OnAfterCloseConnectionDelegate = null;
            m_OnAfterChangeSettingsDelegate = null;
        }
    }
}
