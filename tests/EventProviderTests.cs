/*
 * Two xUnit facts run the provider against CFD_DUDE in process. The first subscribes one handler
 * to every event except OnStatusChange, raises all eighteen in one Raise, and checks the logged
 * order and the by-ref values. The second checks that a removal unadvises only the matching sink,
 * and that adding a handler after the last removal works again.
 */
namespace dude
{
    using Xunit;

    public class EventProviderTests
    {
        [Fact]
        public void EachEventReachesItsOwnHandlerAndByRefValuesReachTheComponent()
        {
            CFD_DUDE dude = new CFD_DUDE();
            ICFD_DUDEEvents_EventProvider events = new ICFD_DUDEEvents_EventProvider(dude);
            // OnError and the handlers of events without ref parameters append to log; the other
            // ref handlers show their effect in the strings instead.
            string log = "";
            events.OnError += (n, ref s) => { log += " Error" + n + s; s = "new"; };
            events.OnBeforeScriptExecute += () => log += " BeforeScript";
            events.OnFirstProgress_Init += (a, b, c) => log += " FirstInit" + a + b + c;
            events.OnSecondProgress_Init += (a, b, c) => log += " SecondInit" + a + b + c;
            events.OnFirstProgress_Loop += c => log += " FirstLoop" + c;
            events.OnSecondProgress_Loop += c => log += " SecondLoop" + c;
            events.OnFirstProgress_Complete += () => log += " FirstComplete";
            events.OnSecondProgress_Complete += () => log += " SecondComplete";
            events.OnWait += p => log += " Wait" + p;
            // Tuple assignment reverses the seven strings, so a to g becomes gfedcba.
            events.OnSendCommand += (ref a, ref b, ref c, ref d, ref e, ref f, ref g) => (a, b, c, d, e, f, g) = (g, f, e, d, c, b, a);
            // Rotates the seven strings left by one, so a to g becomes bcdefga.
            events.OnReceiveAnswer += (ref a, ref b, ref c, ref d, ref e, ref f, ref g) => (a, b, c, d, e, f, g) = (b, c, d, e, f, g, a);
            events.OnAfterScriptExecute += () => log += " AfterScript";
            // The right side is built before anything is assigned, so owner becomes t9 and tx
            // becomes o10, each from the other's old value.
            events.OnScriptRowExecute += (line, pos, ref owner, ref tx) => (owner, tx) = (tx + line, owner + pos);
            events.OnJETextData += (ref tx) => tx += "!";
            events.OnAfterOpenConnection += () => log += " Open";
            events.OnAfterCloseConnection += () => log += " Close";
            events.OnAfterChangeSettings += set => log += " Settings" + set;

            // The OnError handler logs source as COM3 and then sets it to new.
            string source = "COM3", owner = "o", tx = "t", je = "j";
            string[] send = "a b c d e f g".Split(), answer = "a b c d e f g".Split();
            // Each sink is given every event and handles its own once; OnStatusChange has none.
            dude.Raise(e =>
            {
                e.OnError(7, ref source);
                e.OnBeforeScriptExecute();
                e.OnFirstProgress_Init(1, 2, 3);
                e.OnSecondProgress_Init(4, 5, 6);
                e.OnFirstProgress_Loop(7);
                e.OnSecondProgress_Loop(8);
                e.OnFirstProgress_Complete();
                e.OnSecondProgress_Complete();
                // 200 fits the byte parameter and is logged as Wait200.
                e.OnWait(200);
                e.OnStatusChange();
                e.OnSendCommand(ref send[0], ref send[1], ref send[2], ref send[3], ref send[4], ref send[5], ref send[6]);
                e.OnReceiveAnswer(ref answer[0], ref answer[1], ref answer[2], ref answer[3], ref answer[4], ref answer[5], ref answer[6]);
                e.OnAfterScriptExecute();
                e.OnScriptRowExecute(9, 10, ref owner, ref tx);
                e.OnJETextData(ref je);
                e.OnAfterOpenConnection();
                e.OnAfterCloseConnection();
                e.OnAfterChangeSettings(11);
            });

            Assert.Equal(" Error7COM3 BeforeScript FirstInit123 SecondInit456 FirstLoop7 SecondLoop8 FirstComplete SecondComplete"
                + " Wait200 AfterScript Open Close Settings11", log);
            Assert.Equal("new gfedcba bcdefga t9 o10 j!", string.Join(" ", source, string.Concat(send), string.Concat(answer), owner, tx, je));
        }

        [Fact]
        public void RemovingAHandlerUnadvisesOnlyItsOwnSink()
        {
            CFD_DUDE dude = new CFD_DUDE();
            ICFD_DUDEEvents_EventProvider events = new ICFD_DUDEEvents_EventProvider(dude);
            int first = 0, second = 0;
            ICFD_DUDEEvents_OnWaitEventHandler one = percent => first++;
            ICFD_DUDEEvents_OnWaitEventHandler two = percent => second++;
            events.OnWait += one;
            events.OnWait += two;
            // A fresh lambda equals neither handler, so Remove finds no sink and both stay
            // advised.
            events.OnWait -= percent => { };
            Assert.Equal(2, dude.SinkCount);

            // Only one's sink is unadvised, so the raise reaches two alone, leaving (0, 1, 1).
            events.OnWait -= one;
            dude.Raise(e => e.OnWait(1));
            Assert.Equal((0, 1, 1), (first, second, dude.SinkCount));

            // The last handler gone, a new add finds the connection point again.
            events.OnWait -= two;
            // A count of zero here is also the point at which the provider clears its connection
            // point.
            Assert.Equal(0, dude.SinkCount);
            // one gets a new sink with a new cookie, so the next raise counts it once, giving (1,
            // 1, 1).
            events.OnWait += one;
            dude.Raise(e => e.OnWait(1));
            Assert.Equal((1, 1, 1), (first, second, dude.SinkCount));
        }
    }
}
