/*
 * Runs the example program's Main in-process with console output captured, then checks its exit
 * code and printed text for one successful run and one failing run.
 */
using System;
using System.IO;
using wclCommon;
using wclTimeline;
using wclTimelineExample;
using Xunit;

namespace wclTimeline.Tests
{
    public class ExampleTests
    {
        private static string Run(int Expected, params string[] Args)
        {
            // The original writer is restored in finally, so a failed assert does not leave later
            // tests writing into this StringWriter.
            TextWriter Saved = Console.Out;
            StringWriter Output = new StringWriter();
            Console.SetOut(Output);
            try
            {
                Assert.Equal(Expected, Program.Main(Args));
            }
            finally
            {
                Console.SetOut(Saved);
            }
            return Output.ToString();
        }

        [Fact]
        public void ExamplePublishesAndReadsBack()
        {
            // The arguments map to id, protocol, params, display text, description and title, as
            // the expected output shows: "Editing" prints as DisplayText, "A note" as Description,
            // "Notes" as Title.
            string Output = Run(0, Guid.NewGuid().ToString(), "wclexampletest", "doc=5", "Editing", "A note", "Notes");
            Assert.Contains("State: asNew", Output);
            Assert.Contains("State: asPublished\n  DisplayText: Editing\n  Description: A note\n  Title: Notes\n" +
                "  Protocol: wclexampletest\n  Params: doc=5\nClose: 0\nUnregisterProtocol: 0", Output.Replace("\r", ""));

            // An empty id makes Main return 1, and the last line shows the error as 0x plus eight
            // hex digits.
            Output = Run(1, "", "wclexampletest", "doc=5", "Editing");
            Assert.EndsWith("CreateActivity: 0x" + wclErrors.WCL_E_INVALID_ARGUMENT.ToString("X8"), Output.Trim());
            // ProtocolTests shows that removing a missing protocol fails, so ecOk here means a key
            // was still registered after the failing run.
            Assert.Equal(wclConsts.ecOk, wclTimelineChannel.UnregisterProtocol("wclexampletest"));
        }
    }
}
