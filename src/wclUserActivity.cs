/*
 * Wraps one WinRT user activity. The channel passes in a WinRT activity through Init, which copies
 * its Id and state and, for an already published activity, its description, display text,
 * attribution text and activation URI into fields. The public setters change only those cached
 * fields, and only while the wrapper is initialized and has no session. BeginSession writes the
 * cached values back, builds the activation URI as Protocol:Params, saves and waits, then creates
 * a session. A static field allows one running session per process, freed by EndSession or
 * Dispose.
 */
using System;
using System.Runtime.InteropServices;
using wclCommon;
using wclCommon.Api.Win;
using static wclCommon.Api.Win.Rt;
using static wclTimeline.wclUaApi;

namespace wclTimeline
{

    public class wclUserActivity : IDisposable
    {
        /// <summary>
        /// The instance whose session is running, shared across all instances; BeginSession refuses
        /// while it is non-null and EndSession clears it.
        /// </summary>
        private static wclUserActivity FSessionActivity = null;

        // variables
        private bool FDisposed;
        /// <summary>
        /// Description, display text and title are cached in fields and reach the WinRT activity
        /// only through BeginSession.
        /// </summary>
        private string FDescription;
        private string FDisplayText;
        private string FId;
        /// <summary>
        /// Text after the first colon of the activation URI; FProtocol holds the text before it.
        /// </summary>
        private string FParams;
        private string FProtocol;
        /// <summary>
        /// Set only by Init: asNew for a new WinRT activity, asPublished for any other state, and
        /// asNew again if Init fails.
        /// </summary>
        private wclUserActivityState FState;
        private string FTitle;
        /// <summary>
        /// Non-null only after a successful Init; the setters and BeginSession treat a null value
        /// as not initialized.
        /// </summary>
        private IUserActivity FActivity;
        /// <summary>
        /// Running session; Active reports whether it is set.
        /// </summary>
        private IUserActivitySession FSession;
        private IUserActivityVisualElements FVisualElements;
        /// <summary>
        /// Second visual-elements interface, needed for the attribution text behind Title; Init
        /// fails without it.
        /// </summary>
        private IUserActivityVisualElements2 FVisualElements2;

        // private functions
        private void Dispose(bool Disposing)
        {
            if (FDisposed)
                return;

            // Ends any running session first so the static session slot is freed, then drops the
            // WinRT references; EndSession's not-started result is ignored.
            EndSession();

            FVisualElements2 = null;
            FVisualElements = null;
            FActivity = null;

            FDisposed = true;
        }

        // internal functions
        internal int Init(IUserActivity Activity)
        {
            // Called once by the channel; a second call after success returns the initialized
            // code. Each HSTRING read from WinRT is converted and deleted at once. On any failure
            // the WinRT references are dropped, Id is cleared and state returns to asNew, leaving
            // the wrapper uninitialized.
            if (FDisposed)
                throw new ObjectDisposedException(ToString());

            if (Activity == null)
                return wclCommon.wclErrors.WCL_E_INVALID_ARGUMENT;

            if (FActivity != null)
                return wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_INITIALIZED;

            // Id is read first and kept through the remaining reads; it is cleared at the end if
            // any later step fails.
            if (wclHelpers.Failed(Activity.get_ActivityId(out IntPtr ValueStr)))
                return wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_GET_ID_FAILED;

            FId = Rt.HStringToString(ValueStr);
            Rt.DeleteHString(ValueStr);

            int Result;
            if (wclHelpers.Failed(Activity.get_State(out UserActivityState State)))
                Result = wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_GET_STATE_FAILED;
            else
            {
                if (State == UserActivityState.UserActivityState_New)
                    FState = wclUserActivityState.asNew;
                else
                    FState = wclUserActivityState.asPublished;

                if (wclHelpers.Failed(Activity.get_VisualElements(out FVisualElements)))
                    Result = wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_GET_VISUAL_ELEMENTS_FAILED;
                else
                {
                    try
                    {
                        // An exception from the cast is caught and treated as null; without the
                        // second interface the first is dropped too.
                        FVisualElements2 = FVisualElements as IUserActivityVisualElements2;
                    }
                    catch
                    {
                        FVisualElements2 = null;
                    }
                    if (FVisualElements2 == null)
                    {
                        FVisualElements = null;
                        Result = wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_GET_VISUAL_ELEMENTS2_FAILED;
                    }
                    else
                        Result = wclConsts.ecOk;
                }

                if (Result == wclConsts.ecOk)
                {
                    // Only published activities have stored visual content to read back; a new one
                    // keeps the empty defaults from the constructor.
                    if (FState == wclUserActivityState.asPublished)
                    {
                        if (wclHelpers.Failed(FVisualElements.get_Description(out ValueStr)))
                            Result = wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_GET_DESCRIPTION_FAILED;
                        else
                        {
                            FDescription = Rt.HStringToString(ValueStr);
                            Rt.DeleteHString(ValueStr);
                        }

                        // Display text is read even if the description read failed, but either
                        // failure skips the title and URI reads that follow.
                        if (wclHelpers.Failed(FVisualElements.get_DisplayText(out ValueStr)))
                            Result = wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_GET_DISPLAY_TEXT_FAILED;
                        else
                        {
                            FDisplayText = Rt.HStringToString(ValueStr);
                            Rt.DeleteHString(ValueStr);
                        }

                        if (Result == wclConsts.ecOk)
                        {
                            if (wclHelpers.Failed(FVisualElements2.get_AttributionDisplayText(out ValueStr)))
                                Result = wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_GET_TITLE_CAPTION_FAILED;
                            else
                            {
                                FTitle = Rt.HStringToString(ValueStr);
                                Rt.DeleteHString(ValueStr);
                            }
                        }

                        if (Result == wclConsts.ecOk)
                        {
                            string s = "";
                            // A null activation URI leaves Protocol and Params as they were.
                            if (wclHelpers.Failed(Activity.get_ActivationUri(out object ActivationUri)))
                                Result = wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_GET_URI_CLASS_FAILED;
                            else if (ActivationUri != null)
                            {
                                // The URI may arrive as a WinRT COM object, read through its raw
                                // URI, or as a managed System.Uri, read through OriginalString.
                                if (ActivationUri.GetType().IsCOMObject)
                                {
                                    if (wclHelpers.Failed((ActivationUri as IUriRuntimeClass).get_RawUri(ref ValueStr)))
                                        Result = wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_GET_URI_FAILED;
                                    else
                                    {
                                        s = Rt.HStringToString(ValueStr);
                                        Rt.DeleteHString(ValueStr);
                                    }
                                }
                                else
                                    s = (ActivationUri as Uri).OriginalString;
                            }

                            if ((Result == wclConsts.ecOk) && (s != ""))
                            {
                                // Splits at the first colon only: myapp:doc:7 gives FProtocol
                                // myapp and FParams doc:7, the split that BeginSession reverses by
                                // joining with a colon.
                                int ProtocolIndex = s.IndexOf(":");
                                if (ProtocolIndex == -1)
                                    Protocol = s;
                                else
                                {
                                    FProtocol = s.Substring(0, ProtocolIndex);
                                    FParams = s.Substring(ProtocolIndex + 1, s.Length - ProtocolIndex - 1);
                                }
                            }
                        }

                        // A failure in the published branch resets description and display text to
                        // empty; title, protocol and params keep whatever was read.
                        if (Result != wclConsts.ecOk)
                        {
                            FDisplayText = "";
                            FDescription = "";
                        }
                    }

                    // FActivity is stored only here, so a partly failed Init leaves the wrapper
                    // uninitialized.
                    if (Result == wclConsts.ecOk)
                        FActivity = Activity;
                    else
                    {
                        FVisualElements2 = null;
                        FVisualElements = null;
                    }
                }

                if (Result != wclConsts.ecOk)
                    FState = wclUserActivityState.asNew;
            }

            if (Result != wclConsts.ecOk)
                FId = "";

            return Result;
        }

        /// <summary>
        /// Starts with empty text fields and state asNew; setters and BeginSession stay unavailable
        /// until the channel calls Init.
        /// </summary>
        public wclUserActivity()
        {
            FDisposed = false;
            FDescription = "";
            FDisplayText = "";
            FId = "";
            FParams = "";
            FProtocol = "";
            FState = wclUserActivityState.asNew;
            FTitle = "";
            FActivity = null;
            FSession = null;
            FVisualElements = null;
            FVisualElements2 = null;
        }

        /// <summary>
        /// Finalizer path; skipped once Dispose has called GC.SuppressFinalize.
        /// </summary>
        ~wclUserActivity()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Guards run in order: initialized, no session on this instance, no session on any
        /// instance. Each later step runs only if all earlier ones succeeded: description, display
        /// text and title are written, the activation URI is rebuilt, the activity is saved with a
        /// blocking wait, and a session is created. A failure partway leaves earlier writes on the
        /// WinRT activity but no session, so the call can be repeated.
        /// </summary>
        public int BeginSession()
        {
            if (FDisposed)
                throw new ObjectDisposedException(ToString());

            if (FActivity == null)
                return wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_NOT_INITIALIZED;

            if (Active)
                return wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_SESSION_ACTIVE;

            if (FSessionActivity != null)
                return wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_SESSION_RUNNING;

            int Result = Rt.StringToHString(FDescription, out IntPtr DescriptionStr);
            if (Result == wclConsts.ecOk)
            {
                // The HSTRING is deleted before the put result is checked, so it is freed on both
                // paths; the same pattern follows for display text and title.
                int r = FVisualElements.put_Description(DescriptionStr);
                Rt.DeleteHString(DescriptionStr);
                if (wclHelpers.Failed(r))
                    Result = wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_SET_DESCRIPTION_FAILED;
            }

            if (Result == wclConsts.ecOk)
            {
                Result = Rt.StringToHString(FDisplayText, out IntPtr DisplayTextStr);
                if (Result == wclConsts.ecOk)
                {
                    int r = FVisualElements.put_DisplayText(DisplayTextStr);
                    Rt.DeleteHString(DisplayTextStr);
                    if (wclHelpers.Failed(r))
                        Result = wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_SET_DISPLAY_TEXT_FAILED;
                }
            }

            if (Result == wclConsts.ecOk)
            {
                Result = Rt.StringToHString(FTitle, out IntPtr TitleStr);
                if (Result == wclConsts.ecOk)
                {
                    int r = FVisualElements2.put_AttributionDisplayText(TitleStr);
                    Rt.DeleteHString(TitleStr);
                    if (wclHelpers.Failed(r))
                        Result = wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_SET_TITLE_CAPTION_FAILED;
                }
            }

            if (Result == wclConsts.ecOk)
            {
                Result = Rt.ActivateFactory("Windows.Foundation.Uri",
                    typeof(IUriRuntimeClassFactory).GUID, out IInspectable FactoryObject);

                if (Result == wclConsts.ecOk)
                {
                    IUriRuntimeClassFactory Factory = FactoryObject as IUriRuntimeClassFactory;
                    // Joins protocol and params with a colon, so myapp and doc/7 give myapp:doc/7;
                    // with both empty the string is a lone colon.
                    Result = Rt.StringToHString(FProtocol + ":" + FParams, out IntPtr ActivationUriStr);
                    if (Result == wclConsts.ecOk)
                    {
                        IntPtr ActivationUri = IntPtr.Zero;
                        // CreateUri hands back a raw interface pointer; the local reference is
                        // released after the put whether or not the put succeeded.
                        if (wclHelpers.Failed(Factory.CreateUri(ActivationUriStr, ref ActivationUri)))
                            Result = wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_CREATE_URI_CLASS_FAILED;
                        else
                        {
                            if (wclHelpers.Failed(FActivity.put_ActivationUri(ActivationUri)))
                                Result = wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_SET_ACTIVATION_URI_FAILED;

                            Marshal.Release(ActivationUri);
                        }
                        Rt.DeleteHString(ActivationUriStr);
                    }
                }
            }

            if (Result == wclConsts.ecOk)
            {
                // The save is waited on synchronously so the activity is stored before the session
                // is created; the async object is closed after the wait.
                if (wclHelpers.Failed(FActivity.SaveAsync(out IAsyncAction Operation)))
                    Result = wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_SAVE_FAILED;
                else
                {
                    IAsyncInfo AsyncInfo;
                    try
                    {
                        AsyncInfo = Operation as IAsyncInfo;
                    }
                    catch
                    {
                        AsyncInfo = null;
                    }

                    if (AsyncInfo == null)
                        Result = wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_GET_SAVE_STATUS_FAILED;
                    else
                    {
                        Result = Rt.WaitAsync(AsyncInfo);
                        AsyncInfo.Close();
                    }
                }
            }

            if (Result == wclConsts.ecOk)
            {
                // The static slot is claimed only when session creation succeeds.
                if (wclHelpers.Failed(FActivity.CreateSession(out FSession)))
                    Result = wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_CREATE_SESSION_FAILED;
                else
                    FSessionActivity = this;
            }

            return Result;
        }

        /// <summary>
        /// Closes the WinRT session through IClosable when the session exposes it, then clears both
        /// the instance session and the static slot so another activity can begin one. With no
        /// running session it returns the not-started code and changes nothing.
        /// </summary>
        public int EndSession()
        {
            if (FDisposed)
                throw new ObjectDisposedException(ToString());

            if (!Active)
                return wclTimelineErrors.WCL_E_TIMELINE_USER_ACTIVITY_SESSION_NOT_STARTED;

            IClosable Closable;
            try
            {
                // An exception from the cast is caught and treated as null; the references are
                // cleared even when the session is not closed.
                Closable = FSession as IClosable;
            }
            catch
            {
                Closable = null;
            }
            if (Closable != null)
                Closable.Close();

            FSession = null;
            FSessionActivity = null;

            return wclConsts.ecOk;
        }

        // public properties
        public bool Active
        {
            // Throws on a disposed instance; true only between a successful BeginSession and the
            // following EndSession.
            get
            {
                if (FDisposed)
                    throw new ObjectDisposedException(ToString());

                return (FSession != null);
            }
        }

        public string Description
        {
            get
            {
                if (FDisposed)
                    throw new ObjectDisposedException(ToString());

                return FDescription;
            }
            // Assigning the current value does nothing and never throws, even before Init or
            // during a session; any change needs an initialized wrapper with no running session
            // and reaches WinRT only at the next BeginSession.
            set
            {
                if (FDisposed)
                    throw new ObjectDisposedException(ToString());

                if (value != FDescription)
                {
                    if (FActivity == null)
                        throw new wclEUserActivityNotInitialized("User Activity is not initialized.");

                    if (Active)
                        throw new wclEUserActivitySessionActive("Session is active.");

                    FDescription = value;
                }
            }
        }

        public string DisplayText
        {
            get
            {
                if (FDisposed)
                    throw new ObjectDisposedException(ToString());

                return FDisplayText;
            }
            // Same change rules as Description; the new text is written as the display text at the
            // next BeginSession.
            set
            {
                if (FDisposed)
                    throw new ObjectDisposedException(ToString());

                if (value != FDisplayText)
                {
                    if (FActivity == null)
                        throw new wclEUserActivityNotInitialized("User Activity is not initialized.");

                    if (Active)
                        throw new wclEUserActivitySessionActive("Session is active.");

                    FDisplayText = value;
                }
            }
        }

        /// <summary>
        /// Read-only; copied from the WinRT activity during Init and empty if Init failed or has
        /// not run.
        /// </summary>
        public string Id
        {
            get
            {
                if (FDisposed)
                    throw new ObjectDisposedException(ToString());

                return FId;
            }
        }

        public string Params
        {
            get
            {
                if (FDisposed)
                    throw new ObjectDisposedException(ToString());

                return FParams;
            }

            // Same change rules as Description; the value becomes the part after the colon of the
            // next activation URI.
            set
            {
                if (FDisposed)
                    throw new ObjectDisposedException(ToString());

                if (value != FParams)
                {
                    if (FActivity == null)
                        throw new wclEUserActivityNotInitialized("User Activity is not initialized.");

                    if (Active)
                        throw new wclEUserActivitySessionActive("Session is active.");

                    FParams = value;
                }
            }
        }

        public string Protocol
        {
            get
            {
                if (FDisposed)
                    throw new ObjectDisposedException(ToString());

                return FProtocol;
            }
            // Same change rules as Description; the value becomes the part before the colon of the
            // next activation URI.
            set
            {
                if (FDisposed)
                    throw new ObjectDisposedException(ToString());

                if (value != FProtocol)
                {
                    if (FActivity == null)
                        throw new wclEUserActivityNotInitialized("User Activity is not initialized.");

                    if (Active)
                        throw new wclEUserActivitySessionActive("Session is active.");

                    FProtocol = value;
                }
            }
        }

        /// <summary>
        /// Read-only value fixed by Init.
        /// </summary>
        public wclUserActivityState State
        {
            get
            {
                if (FDisposed)
                    throw new ObjectDisposedException(ToString());

                return FState;
            }
        }

        /// <summary>
        /// Backed by the attribution display text of the second visual-elements interface.
        /// </summary>
        public string Title
        {
            get
            {
                return FTitle;
            }

            // Same change rules as the other setters; the new text is written as the attribution
            // display text at the next BeginSession.
            set
            {
                if (value != FTitle)
                {
                    if (FActivity == null)
                        throw new wclEUserActivityNotInitialized("User Activity is not initialized.");

                    if (Active)
                        throw new wclEUserActivitySessionActive("Session is active.");

                    FTitle = value;
                }
            }
        }
    }
}
