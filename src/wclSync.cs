using System;
using System.Threading;

namespace wclSync
{
    /// <summary>
    /// An event that stays signaled once it is set, until it is disposed.
    /// </summary>
    public class wclManualResetEvent : IDisposable
    {
        private ManualResetEvent FEvent;

        private wclManualResetEvent(ManualResetEvent Event)
        {
            FEvent = Event;
        }

        /// <summary>
        /// Creates a new event in the non-signaled state. Returns null on failure.
        /// </summary>
        public static wclManualResetEvent Create()
        {
            try
            {
                return new wclManualResetEvent(new ManualResetEvent(false));
            }
            catch
            {
                return null;
            }
        }

        public void SetEvent()
        {
            FEvent.Set();
        }

        public void WaitOne()
        {
            FEvent.WaitOne();
        }

        public void Dispose()
        {
            FEvent.Dispose();
        }
    } //wclManualResetEvent
} //wclSync
