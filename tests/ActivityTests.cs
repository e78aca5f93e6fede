/*
 * Tests a user activity's lifecycle against a timeline channel. xUnit builds a new instance of the
 * class for each test, so every test gets its own channel, opened in the constructor and disposed
 * in Dispose. Activities come from that channel by id. Publishing is checked by ending a session
 * and then creating the same id again to read the values back. The other tests pin down the
 * refusals: setters on an uninitialised or in-session activity, a second session in the same
 * process, and a session with no protocol.
 */
using System;
using wclCommon;
using wclTimeline;
using Xunit;

namespace wclTimeline.Tests
{
    public class ActivityTests : IDisposable
    {
        /// <summary>
        /// Each delegate writes one of the five string properties, so a test can loop over all five
        /// with the same check instead of repeating it per property.
        /// </summary>
        private static readonly Action<wclUserActivity, string>[] Setters =
        {
            (Activity, Value) => Activity.Description = Value,
            (Activity, Value) => Activity.DisplayText = Value,
            (Activity, Value) => Activity.Title = Value,
            (Activity, Value) => Activity.Protocol = Value,
            (Activity, Value) => Activity.Params = Value
        };

        private readonly wclTimelineChannel FChannel;

        public ActivityTests()
        {
            FChannel = new wclTimelineChannel();
            // The open is asserted here so a test fails at setup, not later with a confusing error
            // from CreateActivity on a closed channel.
            Assert.Equal(wclConsts.ecOk, FChannel.Open());
        }

        public void Dispose()
        {
            FChannel.Dispose();
        }

        private wclUserActivity Create(string Id)
        {
            // Any result other than ecOk fails the test here, so callers always get back an
            // activity the channel accepted.
            Assert.Equal(wclConsts.ecOk, FChannel.CreateActivity(Id, out wclUserActivity Activity));
            return Activity;
        }

        private wclUserActivity CreateForSession()
        {
            // A fresh GUID keeps tests from sharing an id. With a shared id, one test could read
            // back an activity that another test published.
            wclUserActivity Activity = Create(Guid.NewGuid().ToString());
            // A protocol is needed before BeginSession; without it, SessionRefusals shows
            // BeginSession returning CREATE_URI_CLASS_FAILED.
            Activity.Protocol = "wcltest";
            return Activity;
        }

        [Fact]
        public void PublishedActivityReadsBack()
        {
            string Id = Guid.NewGuid().ToString();
            using (wclUserActivity Activity = Create(Id))
            {
                Activity.Description = "A description";
                Activity.DisplayText = "A display text";
                Activity.Title = "A title";
                Activity.Protocol = "wcltest";
                Activity.Params = "doc=5:page=2";
                // Active is true only between BeginSession and EndSession; ending the session is
                // what leaves the activity in the published state checked below.
                Assert.Equal(wclConsts.ecOk, Activity.BeginSession());
                Assert.True(Activity.Active);
                Assert.Equal(wclConsts.ecOk, Activity.EndSession());
                Assert.False(Activity.Active);
            }

            // Creating with the same id a second time gives an activity already in asPublished
            // state with all five values set, not a new empty one.
            using (wclUserActivity Activity = Create(Id))
            {
                Assert.Equal(wclUserActivityState.asPublished, Activity.State);
                Assert.Equal("A description", Activity.Description);
                Assert.Equal("A display text", Activity.DisplayText);
                Assert.Equal("A title", Activity.Title);
                Assert.Equal("wcltest", Activity.Protocol);
                Assert.Equal("doc=5:page=2", Activity.Params);
            }
        }

        [Fact]
        public void SettersNeedAnInitialisedActivity()
        {
            // An activity built directly, not through a channel, is uninitialised.
            using (wclUserActivity Activity = new wclUserActivity())
            {
                foreach (Action<wclUserActivity, string> Set in Setters)
                {
                    // A non-empty value throws, but the empty string on the next line must not
                    // throw, or the test fails there.
                    Assert.Throws<wclEUserActivityNotInitialized>(() => Set(Activity, "changed"));
                    Set(Activity, "");
                }
                // The session call reports the same uninitialised state as an error code rather
                // than an exception.
                Assert.Equal(wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_NOT_INITIALIZED, Activity.BeginSession());
            }
        }

        [Fact]
        public void SettersRefuseChangesInASession()
        {
            using (wclUserActivity Activity = CreateForSession())
            {
                Assert.Equal(wclConsts.ecOk, Activity.BeginSession());
                foreach (Action<wclUserActivity, string> Set in Setters)
                    Assert.Throws<wclEUserActivitySessionActive>(() => Set(Activity, "changed"));
                // During the session, assigning the value Protocol already holds ("wcltest") must
                // not throw, unlike the changed values above.
                Activity.Protocol = "wcltest";
            }
        }

        [Fact]
        public void OneSessionPerProcess()
        {
            using (wclUserActivity Activity = CreateForSession())
            using (wclUserActivity Other = CreateForSession())
            {
                Assert.Equal(wclConsts.ecOk, Activity.BeginSession());
                // The same activity trying again gets SESSION_ACTIVE, while a second activity gets
                // SESSION_RUNNING, so only one session runs at a time.
                Assert.Equal(wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_SESSION_ACTIVE, Activity.BeginSession());
                Assert.Equal(wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_SESSION_RUNNING, Other.BeginSession());

                // Disposing the activity in session frees the slot for Other. The using block then
                // disposes it again, so that second Dispose must not throw.
                Activity.Dispose();
                Assert.Equal(wclConsts.ecOk, Other.BeginSession());
            }
        }

        [Fact]
        public void SessionRefusals()
        {
            using (wclUserActivity Activity = Create(Guid.NewGuid().ToString()))
            {
                // No protocol was set, so the session fails to start and leaves the activity
                // inactive; EndSession then has no session to end.
                Assert.Equal(wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_CREATE_URI_CLASS_FAILED,
                    Activity.BeginSession());
                Assert.False(Activity.Active);
                Assert.Equal(wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_SESSION_NOT_STARTED,
                    Activity.EndSession());
            }
        }
    }
}
