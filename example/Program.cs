/*
 * Runs one user activity through the timeline from the command line. The first four arguments are
 * the activity id, protocol, params and display text, and an optional description and title may
 * follow. Every library call's result passes through Succeeded, which prints it and tells Main
 * whether to go on. Main returns 2 for fewer than four arguments, 1 at the first failing call and
 * 0 when all calls succeed. The using blocks dispose the channel and each activity even on an
 * early return.
 */
using System;
using wclCommon;
using wclTimeline;

namespace wclTimelineExample
{
    /// <summary>
    /// Takes a program through the library's jobs: registers a protocol, opens the channel,
    /// creates an activity, publishes it in a session, reads it back, then closes the channel and
    /// unregisters the protocol. It stops at the first call that fails.
    /// </summary>
    public static class Program
    {
        private static bool Succeeded(string Call, int Result)
        {
            // X8 prints the result's 32 bits as eight hex digits, so -1 comes out as 0xFFFFFFFF,
            // while a success prints a bare 0.
            if (Result == wclConsts.ecOk)
                Console.WriteLine(Call + ": 0");
            else
                Console.WriteLine(Call + ": 0x" + Result.ToString("X8"));
            return (Result == wclConsts.ecOk);
        }

        private static void Print(wclUserActivity Activity)
        {
            Console.WriteLine("  Id: " + Activity.Id);
            Console.WriteLine("  State: " + Activity.State);
            Console.WriteLine("  DisplayText: " + Activity.DisplayText);
            Console.WriteLine("  Description: " + Activity.Description);
            Console.WriteLine("  Title: " + Activity.Title);
            Console.WriteLine("  Protocol: " + Activity.Protocol);
            Console.WriteLine("  Params: " + Activity.Params);
        }

        public static int Main(string[] Args)
        {
            if (Args.Length < 4)
            {
                Console.WriteLine("usage: example <activity id> <protocol> <params> <display text> [<description> [<title>]]");
                return 2;
            }

            string Id = Args[0];
            string Protocol = Args[1];
            if (!Succeeded("RegisterProtocol", wclTimelineChannel.RegisterProtocol(Protocol, "wclTimeline example")))
                return 1;

            using (wclTimelineChannel Channel = new wclTimelineChannel())
            {
                if (!Succeeded("Open", Channel.Open()))
                    return 1;

                if (!Succeeded("CreateActivity", Channel.CreateActivity(Id, out wclUserActivity Activity)))
                    return 1;
                using (Activity)
                {
                    // Printed before any field is set, this shows what the channel hands out for
                    // the Id before this run changes it.
                    Print(Activity);
                    Activity.DisplayText = Args[3];
                    // An omitted description or title is set to an empty string rather than left
                    // as it came.
                    Activity.Description = (Args.Length > 4) ? Args[4] : "";
                    Activity.Title = (Args.Length > 5) ? Args[5] : "";
                    Activity.Protocol = Protocol;
                    Activity.Params = Args[2];
                    if (!Succeeded("BeginSession", Activity.BeginSession()))
                        return 1;
                    if (!Succeeded("EndSession", Activity.EndSession()))
                        return 1;
                }

                // Activity is reused here: the using block above disposed the first object, and
                // this call fetches the activity for the same Id again, after EndSession.
                if (!Succeeded("CreateActivity", Channel.CreateActivity(Id, out Activity)))
                    return 1;
                using (Activity)
                    Print(Activity);

                if (!Succeeded("Close", Channel.Close()))
                    return 1;
            }

            if (!Succeeded("UnregisterProtocol", wclTimelineChannel.UnregisterProtocol(Protocol)))
                return 1;
            return 0;
        }
    }
}
