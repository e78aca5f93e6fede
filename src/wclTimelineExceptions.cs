/*
 * Exception hierarchy for the timeline wrappers: wclETimeline derives from wclException and has
 * one branch for the channel and one for user activities. The two user-activity leaves are thrown
 * by wclUserActivity's property setters when the wrapper is uninitialized or its session is
 * running.
 */
using System;
using wclCommon;

namespace wclTimeline
{
#pragma warning disable 1591

    public class wclETimeline : wclException
    {
        public wclETimeline(String message) :
           base(message)
        {
        }
    }

    public class wclETimelineChannel : wclETimeline
    {
        public wclETimelineChannel(String message) :
           base(message)
        {
        }
    }

    public class wclEUserActivity : wclETimeline
    {
        public wclEUserActivity(String message) :
           base(message)
        {
        }
    }

    public class wclEUserActivitySessionActive : wclEUserActivity
    {
        public wclEUserActivitySessionActive(String message) :
           base(message)
        {
        }
    }

    public class wclEUserActivityNotInitialized : wclEUserActivity
    {
        public wclEUserActivityNotInitialized(String message) :
           base(message)
        {
        }
    }

#pragma warning restore 1591
}
