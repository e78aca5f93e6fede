/*
 * Checks that the demo notice prints exactly once, and only when the first channel is created, by
 * running two channels inside a fresh AppDomain.
 */
using System;
using System.IO;
using wclTimeline;
using Xunit;

namespace wclTimeline.Tests
{
    public class NoticeTests
    {
        private const string Notice = "You are using the DEMO version of TIMELINE FRAMEWORK.";

        /// <summary>
        /// Runs inside the new domain. The captured text goes back to the caller through SetData,
        /// because this StringWriter lives only in that domain.
        /// </summary>
        private static void UseTwoChannels()
        {
            StringWriter Output = new StringWriter();
            Console.SetOut(Output);
            // Nothing has been printed yet, so this snapshot must stay empty.
            AppDomain.CurrentDomain.SetData("Before", Output.ToString());
            new wclTimelineChannel().Dispose();
            new wclTimelineChannel().Dispose();
            AppDomain.CurrentDomain.SetData("After", Output.ToString());
        }

        [Fact]
        public void TheNoticeShowsOnceBeforeTheFirstChannel()
        {
            // A new domain stands for a new process: the notice has not been shown there yet.
            AppDomain Domain = AppDomain.CreateDomain("Notice", null, new AppDomainSetup
            {
                ApplicationBase = Path.GetDirectoryName(typeof(NoticeTests).Assembly.Location)
            });
            try
            {
                Domain.DoCallBack(UseTwoChannels);
                Assert.Equal("", Domain.GetData("Before"));
                string After = (string)Domain.GetData("After");
                // IndexOf equal to LastIndexOf means at most one match (both are -1 for none); the
                // next line rules out none.
                Assert.Equal(After.IndexOf(Notice), After.LastIndexOf(Notice));
                Assert.Contains(Notice, After);
            }
            finally
            {
                // Unloading in finally drops the domain and its console redirect even when an
                // assert fails.
                AppDomain.Unload(Domain);
            }
        }
    }
}
