/*
 * Tests the timeline channel: open and close only switch between the two states, opening is
 * refused on IoT systems, and CreateActivity works only on an open channel with a non-empty id.
 */
using System;
using wclCommon;
using wclTimeline;
using Xunit;

namespace wclTimeline.Tests
{
    public class ChannelTests
    {
        [Fact]
        public void OpenAndClose()
        {
            using (wclTimelineChannel Channel = new wclTimelineChannel())
            {
                Assert.Equal(wclConsts.ecOk, Channel.Open());
                Assert.True(Channel.Active);
                // Open and Close are not idempotent: repeating either one returns an error code
                // instead of ecOk.
                Assert.Equal(wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_ACTIVE, Channel.Open());

                Assert.Equal(wclConsts.ecOk, Channel.Close());
                Assert.False(Channel.Active);
                Assert.Equal(wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_NOT_ACTIVE, Channel.Close());

                // Reopening after a close works; the channel is left open for the using block to
                // dispose.
                Assert.Equal(wclConsts.ecOk, Channel.Open());
            }
        }

        [Fact]
        public void OpenOnIotIsRefused()
        {
            using (wclTimelineChannel Channel = new wclTimelineChannel())
            {
                try
                {
                    // IsWinIot is a settable global, and the finally block resets it so the other
                    // tests run as on a normal system.
                    wclOsVersion.IsWinIot = true;
                    Assert.Equal(wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_FEATURE_NOT_SUPPORTED, Channel.Open());
                    Assert.False(Channel.Active);
                }
                finally
                {
                    wclOsVersion.IsWinIot = false;
                }
            }
        }

        [Fact]
        public void CreateActivityWithNewId()
        {
            using (wclTimelineChannel Channel = new wclTimelineChannel())
            {
                Assert.Equal(wclConsts.ecOk, Channel.Open());
                string Id = Guid.NewGuid().ToString();
                Assert.Equal(wclConsts.ecOk, Channel.CreateActivity(Id, out wclUserActivity Activity));
                // The out variable is disposed through a using on an existing variable.
                using (Activity)
                {
                    Assert.Equal(Id, Activity.Id);
                    Assert.Equal(wclUserActivityState.asNew, Activity.State);
                    // In C#, concatenating null strings with + yields "", so this passes whether
                    // each property is empty or null.
                    Assert.Equal("", Activity.Description + Activity.DisplayText + Activity.Title +
                        Activity.Protocol + Activity.Params);
                }
            }
        }

        [Fact]
        public void CreateActivityRefusals()
        {
            using (wclTimelineChannel Channel = new wclTimelineChannel())
            {
                Assert.Equal(wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_NOT_ACTIVE,
                    Channel.CreateActivity("closed", out wclUserActivity Activity));
                // Even when refused, the out parameter is set, to null.
                Assert.Null(Activity);

                Assert.Equal(wclConsts.ecOk, Channel.Open());
                // Once the channel is open, an empty id is the reason for the refusal.
                Assert.Equal(wclErrors.WCL_E_INVALID_ARGUMENT, Channel.CreateActivity("", out Activity));
                Assert.Null(Activity);
            }
        }
    }
}
