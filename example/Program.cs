/*
 * Runs the component's event path end to end: each handler added through the provider becomes an
 * advised sink, and Raise calls every sink. The ref Source that the handler assigns comes back to
 * the caller, so with no arguments the program prints "COM1 (handled)".
 */
namespace dude
{
    using System;

    // Arguments: the error number and source to raise OnError with.
    public static class Program
    {
        public static void Main(string[] args)
        {
            // int.Parse throws on a non-numeric first argument; the arguments "5 COM2" give num 5
            // and source "COM2".
            int num = args.Length > 0 ? int.Parse(args[0]) : 1;
            string source = args.Length > 1 ? args[1] : "COM1";
            CFD_DUDE dude = new CFD_DUDE();
            ICFD_DUDEEvents_EventProvider events = new ICFD_DUDEEvents_EventProvider(dude);

            ICFD_DUDEEvents_OnErrorEventHandler onError = (Num, ref Source) =>
            {
                Console.WriteLine("OnError: Num " + Num + ", Source " + Source);
                Source += " (handled)";
            };
            events.OnError += onError;
            events.OnWait += Percent => Console.WriteLine("OnWait: " + Percent + "%");

            dude.Raise(e => e.OnError(num, ref source));
            Console.WriteLine("Source back at the component: " + source);
            dude.Raise(e => e.OnWait(50));
            dude.Raise(e => e.OnStatusChange());
            Console.WriteLine("OnStatusChange raised with no handler: dropped");

            // Only the OnError sink is unadvised; the OnWait sink stays, so the count printed last
            // is 1.
            events.OnError -= onError;
            dude.Raise(e => e.OnError(num, ref source));
            Console.WriteLine("OnError raised again, with its handler removed");
            Console.WriteLine("Sinks still advised: " + dude.SinkCount);
        }
    }
}
