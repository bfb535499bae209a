/*
 * Gives the provider's events their types. Each event's add stores a delegate of the matching type
 * in a new sink, and its remove compares against that delegate. A handler must therefore match
 * these signatures exactly, including every ref string.
 */
namespace dude
{
    // One handler type for each ICFD_DUDEEvents method, with that method's parameters.
    public delegate void ICFD_DUDEEvents_OnErrorEventHandler(int Num, ref string Source);
    /// <summary>
    /// With no parameters, a handler of this kind can only react; it cannot hand anything back to
    /// the component.
    /// </summary>
    public delegate void ICFD_DUDEEvents_OnBeforeScriptExecuteEventHandler();
    public delegate void ICFD_DUDEEvents_OnFirstProgress_InitEventHandler(int MinValue, int MaxValue, int CurValue);
    public delegate void ICFD_DUDEEvents_OnSecondProgress_InitEventHandler(int MinValue, int MaxValue, int CurValue);
    public delegate void ICFD_DUDEEvents_OnFirstProgress_LoopEventHandler(int CurValue);
    public delegate void ICFD_DUDEEvents_OnSecondProgress_LoopEventHandler(int CurValue);
    public delegate void ICFD_DUDEEvents_OnFirstProgress_CompleteEventHandler();
    public delegate void ICFD_DUDEEvents_OnSecondProgress_CompleteEventHandler();
    public delegate void ICFD_DUDEEvents_OnWaitEventHandler(byte Percent);
    public delegate void ICFD_DUDEEvents_OnStatusChangeEventHandler();
    /// <summary>
    /// All seven strings are ref, so a handler may reorder them, as the test that reverses them
    /// into gfedcba shows.
    /// </summary>
    public delegate void ICFD_DUDEEvents_OnSendCommandEventHandler(ref string Sender, ref string SCommand, ref string SAddr, ref string SData, ref string SCrc, ref string SAll, ref string EOL);
    public delegate void ICFD_DUDEEvents_OnReceiveAnswerEventHandler(ref string Sender, ref string SCommand, ref string SAddr, ref string SData, ref string SCrc, ref string SAll, ref string EOL);
    public delegate void ICFD_DUDEEvents_OnAfterScriptExecuteEventHandler();
    /// <summary>
    /// Line and aPos arrive by value; the handler can change only NameOfOwner and Tx.
    /// </summary>
    public delegate void ICFD_DUDEEvents_OnScriptRowExecuteEventHandler(int Line, int aPos, ref string NameOfOwner, ref string Tx);
    public delegate void ICFD_DUDEEvents_OnJETextDataEventHandler(ref string Tx);
    public delegate void ICFD_DUDEEvents_OnAfterOpenConnectionEventHandler();
    public delegate void ICFD_DUDEEvents_OnAfterCloseConnectionEventHandler();
    public delegate void ICFD_DUDEEvents_OnAfterChangeSettingsEventHandler(int ChangedSet);
}
