/*
 * Defines the calls the component makes on each advised sink. The provider and the component both
 * pick the connection point by typeof(ICFD_DUDEEvents).GUID, so both must use this same interface
 * type.
 */
namespace dude
{
    /// <summary>
    /// Source interface of the DUDE COM component: it calls these methods on every sink advised
    /// on its connection point.
    /// </summary>
    public interface ICFD_DUDEEvents
    {
        /// <summary>
        /// Source is passed by reference, so a sink that assigns it hands the new value back to the
        /// caller.
        /// </summary>
        void OnError(int Num, ref string Source);
        void OnBeforeScriptExecute();
        void OnFirstProgress_Init(int MinValue, int MaxValue, int CurValue);
        void OnSecondProgress_Init(int MinValue, int MaxValue, int CurValue);
        void OnFirstProgress_Loop(int CurValue);
        void OnSecondProgress_Loop(int CurValue);
        void OnFirstProgress_Complete();
        void OnSecondProgress_Complete();
        /// <summary>
        /// Percent is a byte, so it can be 0 to 255; nothing here limits it to 100.
        /// </summary>
        void OnWait(byte Percent);
        void OnStatusChange();
        void OnSendCommand(ref string Sender, ref string SCommand, ref string SAddr, ref string SData, ref string SCrc, ref string SAll, ref string EOL);
        void OnReceiveAnswer(ref string Sender, ref string SCommand, ref string SAddr, ref string SData, ref string SCrc, ref string SAll, ref string EOL);
        void OnAfterScriptExecute();
        void OnScriptRowExecute(int Line, int aPos, ref string NameOfOwner, ref string Tx);
        void OnJETextData(ref string Tx);
        void OnAfterOpenConnection();
        void OnAfterCloseConnection();
        void OnAfterChangeSettings(int ChangedSet);
    }
}
