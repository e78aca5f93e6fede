// Stand-in for Windows here: the Windows Runtime class
// "Windows.ApplicationModel.UserActivities.UserActivityChannel", with the user activity, its
// visual elements, its session and the async operations that it hands out. The default channel
// keeps, for the process, the activities saved by Id. Members that the library never calls return
// E_NOTIMPL.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using static wclCommon.Api.Win.Rt;
using static wclTimeline.wclUaApi;

namespace wclCommon.Api.Win
{
    /// <summary>
    /// The IInspectable part that every runtime object carries.
    /// </summary>
    internal class wclRtObject : IInspectable
    {
        /// <summary>
        /// Each IInspectable member in this stub gives E_NOTIMPL with zero or null outputs, unlike
        /// the Windows Runtime, where an object reports its interface ids, its class name and its
        /// trust level.
        /// </summary>
        public int GetIids(out uint iidCount, out Guid[] iids)
        {
            iidCount = 0;
            iids = null;
            return E_NOTIMPL;
        }

        public int GetRuntimeClassName(out IntPtr className)
        {
            className = IntPtr.Zero;
            return E_NOTIMPL;
        }

        public int GetTrustLevel(out TrustLevel trust)
        {
            trust = 0;
            return E_NOTIMPL;
        }
    } //wclRtObject

    /// <summary>
    /// Runs its work on the thread pool. The status stays Started until the work ends, then turns
    /// to Completed, or to Error when the work threw.
    /// </summary>
    internal class wclRtAsyncInfo : wclRtObject, IAsyncInfo
    {
        private const int E_ILLEGAL_METHOD_CALL = unchecked((int)0x8000000E);

        private volatile AsyncStatus FStatus = AsyncStatus.Started;

        protected void Start(Action Work)
        {
            Task.Run(() =>
            {
                try
                {
                    Work();
                    FStatus = AsyncStatus.Completed;
                }
                catch
                {
                    FStatus = AsyncStatus.Error;
                }
            });
        }

        protected int Completed()
        {
            return (FStatus == AsyncStatus.Completed) ? wclConsts.ecOk : E_ILLEGAL_METHOD_CALL;
        }

        public int get_Status(out AsyncStatus Status)
        {
            Status = FStatus;
            return wclConsts.ecOk;
        }

        public int Close()
        {
            return wclConsts.ecOk;
        }
    } //wclRtAsyncInfo

    internal class wclRtAsyncAction : wclRtAsyncInfo, IAsyncAction
    {
        public wclRtAsyncAction(Action Work)
        {
            Start(Work);
        }
    } //wclRtAsyncAction

    internal class wclRtUserActivityAsyncOperation : wclRtAsyncInfo, IUserActivityAsyncOperation
    {
        private IUserActivity FResult;

        public wclRtUserActivityAsyncOperation(Func<IUserActivity> Work)
        {
            Start(() => FResult = Work());
        }

        /// <summary>
        /// The completion handler is refused with E_NOTIMPL here, so nothing is called back when
        /// the work ends. The Windows Runtime stores the handler and calls it on completion, so
        /// callers of this stub must poll get_Status instead.
        /// </summary>
        public int put_Completed(IUserActivityAsyncOperationCompletedHandler handler)
        {
            return E_NOTIMPL;
        }

        public int get_Completed(out IUserActivityAsyncOperationCompletedHandler handler)
        {
            handler = null;
            return E_NOTIMPL;
        }

        public int GetResults(out IUserActivity results)
        {
            int Result = Completed();
            results = (Result == wclConsts.ecOk) ? FResult : null;
            return Result;
        }
    } //wclRtUserActivityAsyncOperation

    /// <summary>
    /// The factory of the channel class: its statics.
    /// </summary>
    internal class wclRtUserActivityChannelStatics : wclRtObject, IUserActivityChannelStatics
    {
        private static readonly wclRtUserActivityChannel FDefault = new wclRtUserActivityChannel();

        public int GetDefault(out IUserActivityChannel result)
        {
            result = FDefault;
            return wclConsts.ecOk;
        }
    } //wclRtUserActivityChannelStatics

    internal class wclRtUserActivityChannel : wclRtObject, IUserActivityChannel
    {
        private readonly Dictionary<string, wclRtUserActivity> FSaved = new Dictionary<string, wclRtUserActivity>();

        /// <summary>
        /// Keeps a copy of the activity, published, under its Id.
        /// </summary>
        internal void Save(wclRtUserActivity Activity)
        {
            lock (FSaved)
                FSaved[Activity.Id] = new wclRtUserActivity(Activity);
        }

        public int GetOrCreateUserActivityAsync(IntPtr activityId, out IUserActivityAsyncOperation operation)
        {
            operation = null;
            string Id = HStringToString(activityId);
            if (Id == "")
                return E_INVALIDARG;

            operation = new wclRtUserActivityAsyncOperation(() =>
            {
                lock (FSaved)
                {
                    if (FSaved.TryGetValue(Id, out wclRtUserActivity Saved))
                        return new wclRtUserActivity(Saved);
                }
                return new wclRtUserActivity(this, Id);
            });
            return wclConsts.ecOk;
        }

        /// <summary>
        /// Deleting one activity or all of them gives E_NOTIMPL in this stub and removes nothing
        /// from FSaved, unlike Windows, which deletes them from the user's activity history.
        /// </summary>
        public int DeleteActivityAsync(IntPtr activityId, out IAsyncAction operation)
        {
            operation = null;
            return E_NOTIMPL;
        }

        public int DeleteAllActivitiesAsync(out IAsyncAction operation)
        {
            operation = null;
            return E_NOTIMPL;
        }
    } //wclRtUserActivityChannel

    internal class wclRtUserActivity : wclRtObject, IUserActivity
    {
        private readonly wclRtUserActivityChannel FChannel;
        private readonly string FId;
        private UserActivityState FState;
        private readonly wclRtUserActivityVisualElements FVisualElements;
        private Uri FActivationUri;

        /// <summary>
        /// A new activity: state New, empty texts and no activation URI.
        /// </summary>
        public wclRtUserActivity(wclRtUserActivityChannel Channel, string Id)
        {
            FChannel = Channel;
            FId = Id;
            FState = UserActivityState.UserActivityState_New;
            FVisualElements = new wclRtUserActivityVisualElements();
            FActivationUri = null;
        }

        /// <summary>
        /// A published copy of another activity.
        /// </summary>
        public wclRtUserActivity(wclRtUserActivity Source)
        {
            FChannel = Source.FChannel;
            FId = Source.FId;
            FState = UserActivityState.UserActivityState_Published;
            FVisualElements = new wclRtUserActivityVisualElements(Source.FVisualElements);
            FActivationUri = Source.FActivationUri;
        }

        internal string Id
        {
            get
            {
                return FId;
            }
        }

        public int get_State(out UserActivityState value)
        {
            value = FState;
            return wclConsts.ecOk;
        }

        public int get_ActivityId(out IntPtr value)
        {
            return StringToHString(FId, out value);
        }

        public int get_VisualElements(out IUserActivityVisualElements value)
        {
            value = FVisualElements;
            return wclConsts.ecOk;
        }

        /// <summary>
        /// The content URI, content type, fallback URI and content info are not kept by this stub:
        /// each getter and setter gives E_NOTIMPL, where Windows stores and returns them.
        /// </summary>
        public int get_ContentUri(out IUriRuntimeClass value)
        {
            value = null;
            return E_NOTIMPL;
        }

        public int put_ContentUri(IUriRuntimeClass value)
        {
            return E_NOTIMPL;
        }

        public int get_ContentType(out IntPtr value)
        {
            value = IntPtr.Zero;
            return E_NOTIMPL;
        }

        public int put_ContentType(IntPtr value)
        {
            return E_NOTIMPL;
        }

        public int get_FallbackUri(out IUriRuntimeClass value)
        {
            value = null;
            return E_NOTIMPL;
        }

        public int put_FallbackUri(IUriRuntimeClass value)
        {
            return E_NOTIMPL;
        }

        /// <summary>
        /// Hands back the URI in its projected form, a System.Uri, or null when none is set.
        /// </summary>
        public int get_ActivationUri(out object value)
        {
            value = FActivationUri;
            return wclConsts.ecOk;
        }

        /// <summary>
        /// Takes the COM reference that the Uri factory made and keeps the URI behind it.
        /// </summary>
        public int put_ActivationUri(IntPtr value)
        {
            if (value == IntPtr.Zero)
                return E_INVALIDARG;
            Uri ActivationUri = Marshal.GetObjectForIUnknown(value) as Uri;
            if (ActivationUri == null)
                return E_NOINTERFACE;
            FActivationUri = ActivationUri;
            return wclConsts.ecOk;
        }

        public int get_ContentInfo(out IUserActivityContentInfo value)
        {
            value = null;
            return E_NOTIMPL;
        }

        public int put_ContentInfo(IUserActivityContentInfo value)
        {
            return E_NOTIMPL;
        }

        /// <summary>
        /// Stores the activity's values in the channel and makes it Published.
        /// </summary>
        public int SaveAsync(out IAsyncAction operation)
        {
            operation = new wclRtAsyncAction(() =>
            {
                FChannel.Save(this);
                FState = UserActivityState.UserActivityState_Published;
            });
            return wclConsts.ecOk;
        }

        public int CreateSession(out IUserActivitySession result)
        {
            result = new wclRtUserActivitySession(FId);
            return wclConsts.ecOk;
        }
    } //wclRtUserActivity

    /// <summary>
    /// Serves both IUserActivityVisualElements and IUserActivityVisualElements2.
    /// </summary>
    internal class wclRtUserActivityVisualElements : wclRtObject, IUserActivityVisualElements,
        IUserActivityVisualElements2
    {
        private string FDescription;
        private string FDisplayText;
        private string FAttributionDisplayText;

        public wclRtUserActivityVisualElements()
        {
            FDescription = "";
            FDisplayText = "";
            FAttributionDisplayText = "";
        }

        public wclRtUserActivityVisualElements(wclRtUserActivityVisualElements Source)
        {
            FDescription = Source.FDescription;
            FDisplayText = Source.FDisplayText;
            FAttributionDisplayText = Source.FAttributionDisplayText;
        }

        public int get_DisplayText(out IntPtr value)
        {
            return StringToHString(FDisplayText, out value);
        }

        public int put_DisplayText(IntPtr value)
        {
            FDisplayText = HStringToString(value);
            return wclConsts.ecOk;
        }

        public int get_Description(out IntPtr value)
        {
            return StringToHString(FDescription, out value);
        }

        public int put_Description(IntPtr value)
        {
            FDescription = HStringToString(value);
            return wclConsts.ecOk;
        }

        /// <summary>
        /// Background color, attribution and adaptive card content give E_NOTIMPL here, while
        /// Windows keeps them on the visual elements.
        /// </summary>
        public int get_BackgroundColor(out Color value)
        {
            value = new Color();
            return E_NOTIMPL;
        }

        public int put_BackgroundColor(Color value)
        {
            return E_NOTIMPL;
        }

        public int get_Attribution(out IUserActivityAttribution value)
        {
            value = null;
            return E_NOTIMPL;
        }

        public int put_Attribution(IUserActivityAttribution value)
        {
            return E_NOTIMPL;
        }

        public int put_Content(IAdaptiveCard value)
        {
            return E_NOTIMPL;
        }

        public int get_Content(out IAdaptiveCard value)
        {
            value = null;
            return E_NOTIMPL;
        }

        public int get_AttributionDisplayText(out IntPtr value)
        {
            return StringToHString(FAttributionDisplayText, out value);
        }

        public int put_AttributionDisplayText(IntPtr value)
        {
            FAttributionDisplayText = HStringToString(value);
            return wclConsts.ecOk;
        }
    } //wclRtUserActivityVisualElements

    /// <summary>
    /// The time that an activity is in use. Close ends it.
    /// </summary>
    internal class wclRtUserActivitySession : wclRtObject, IUserActivitySession, IClosable
    {
        private readonly string FActivityId;

        public wclRtUserActivitySession(string ActivityId)
        {
            FActivityId = ActivityId;
        }

        public int get_ActivityId(out IntPtr value)
        {
            return StringToHString(FActivityId, out value);
        }

        /// <summary>
        /// Closing the session does nothing here and records no time for the activity, while in
        /// Windows closing a session ends the period of engagement that CreateSession began.
        /// </summary>
        public int Close()
        {
            return wclConsts.ecOk;
        }
    } //wclRtUserActivitySession
} //wclCommon.Api.Win
