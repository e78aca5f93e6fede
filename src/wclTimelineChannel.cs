/*
 * Opens the default WinRT user activity channel and creates timeline activities from it. It also
 * registers or removes a per-user URL protocol under HKEY_CURRENT_USER\Software\Classes so that
 * activities can launch the running executable. Open starts a dedicated thread that loads the
 * WinRT runtime and keeps it loaded until a terminate event is signalled. Open waits for that
 * thread to report its load result, then obtains the channel, and a non-null channel is what
 * Active reports. CreateActivity needs an open channel. Close, Dispose and the finalizer drop the
 * channel before stopping the thread, and the static protocol helpers need no instance.
 */
using System;
using System.Threading;
using wclCommon;
using wclCommon.Api.Win;
using static wclCommon.Api.Win.Rt;
using wclSync;
using static wclTimeline.wclUaApi;

namespace wclTimeline
{
    public class wclTimelineChannel: IDisposable
    {
        // variables
        private bool FDisposed;
        /// <summary>
        /// Default user activity channel; non-null exactly while the instance is open, and Active
        /// reads nothing else.
        /// </summary>
        private IUserActivityChannel FChannel;
        /// <summary>
        /// Set by the WinRT thread only after it has written FWinRtInitResult, so Open reads the
        /// load result only after this event fires.
        /// </summary>
        private wclManualResetEvent FWinRtInitEvent;
        /// <summary>
        /// Result of Rt.Load on the WinRT thread; reset to ecOk whenever the thread is torn down so
        /// a later Open starts from a clean value.
        /// </summary>
        private int FWinRtInitResult;
        /// <summary>
        /// Signalled by Close, or by Open on a failure after a successful load, to let the WinRT
        /// thread unload the runtime and return.
        /// </summary>
        private wclManualResetEvent FWinRtTermEvent;
        /// <summary>
        /// Thread that owns the WinRT load and unload; exists only between a successful thread
        /// start in Open and the matching Close or failure unwind.
        /// </summary>
        private Thread FWinRtThread;

        // private functions
        private static int CheckVersion()
        {
            // Accepts Windows 10 with a build number of at least 16299, or any later OS type, and
            // rejects IoT editions of either; everything else reports the feature as unsupported.
            if (((wclOsVersion.OsType == wclOsType.okWin10) && (wclOsVersion.OsBuild >= 16299)) ||
                (wclOsVersion.OsType > wclOsType.okWin10))
            {
                if (wclOsVersion.IsWinIot)
                    return wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_FEATURE_NOT_SUPPORTED;
                else
                    return wclConsts.ecOk;
            }
            else
                return wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_FEATURE_NOT_SUPPORTED;
        }

        /// <summary>
        /// Shared by Dispose and the finalizer; a second call returns at once. Close's result is
        /// ignored, so disposing an instance that was never opened just marks it disposed.
        /// </summary>
        private void Dispose(bool Disposing)
        {
            if (FDisposed)
                return;

            Close();

            FDisposed = true;
        }

        /// <summary>
        /// Removes a protocol key deepest subkey first, since RegDeleteKey cannot remove a key that
        /// still has subkeys. Results of the three subkey deletions are ignored so a partial
        /// registration is cleaned as far as possible; only failure to delete the top key is
        /// reported.
        /// </summary>
        private static int DeleteKey(string Key)
        {
            Registry.RegDeleteKey(Registry.HKEY_CURRENT_USER, Key + @"\shell\open\command");
            Registry.RegDeleteKey(Registry.HKEY_CURRENT_USER, Key + @"\shell\open");
            Registry.RegDeleteKey(Registry.HKEY_CURRENT_USER, Key + @"\shell");
            if (Registry.RegDeleteKey(Registry.HKEY_CURRENT_USER, Key) != 0)
                return wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_UNREGISTER_PROTOCOL_FAILED;
            return wclConsts.ecOk;
        }

        /// <summary>
        /// Body of the WinRT thread. The load result is stored before the init event is set, so
        /// Open never reads a stale value. On success the thread blocks until the terminate event
        /// and then unloads on this same thread; on failure it returns at once without waiting.
        /// </summary>
        private void WinRtThread()
        {
            FWinRtInitResult = Rt.Load();
            FWinRtInitEvent.SetEvent();
            if (FWinRtInitResult == wclConsts.ecOk)
            {
                FWinRtTermEvent.WaitOne();
                Rt.Unload();
            }
        }

        // public functions
        static wclTimelineChannel()
        {
            // Calls wclUaApi.Init once, before any instance or static member of this type is used.
            wclUaApi.Init();
        }

        /// <summary>
        /// Leaves the channel closed; Open must succeed before CreateActivity returns anything but
        /// the not-active code.
        /// </summary>
        public wclTimelineChannel()
        {
            FDisposed = false;
            FChannel = null;
            FWinRtInitEvent = null;
            FWinRtInitResult = wclConsts.ecOk;
            FWinRtTermEvent = null;
            FWinRtThread = null;
        }

        /// <summary>
        /// Finalizer path; skipped once Dispose has called GC.SuppressFinalize.
        /// </summary>
        ~wclTimelineChannel()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Drops the channel first so Active turns false, then signals the terminate event so the
        /// WinRT thread unloads the runtime, and passes the thread to wclThreads.CloseThread before
        /// disposing both events. Returns the not-active code when nothing is open, which lets
        /// Dispose call it unconditionally.
        /// </summary>
        public int Close()
        {
            if (FDisposed)
                throw new ObjectDisposedException(ToString());

            if (!Active)
                return wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_NOT_ACTIVE;

            FChannel = null;

            FWinRtTermEvent.SetEvent();
            wclThreads.CloseThread(ref FWinRtThread);

            FWinRtTermEvent.Dispose();
            FWinRtTermEvent = null;
            FWinRtInitEvent.Dispose();
            FWinRtInitEvent = null;
            FWinRtInitResult = wclConsts.ecOk;

            return wclConsts.ecOk;
        }

        /// <summary>
        /// Runs in a fixed order: OS check, terminate event, init event, WinRT thread, wait for the
        /// load result, activate the channel statics factory, fetch the default channel into
        /// FChannel. Each failure unwinds only what was built before it, in reverse order, so a
        /// failed call leaves the events and thread null. Calling Open on an open channel returns
        /// the active code and changes nothing.
        /// </summary>
        public int Open()
        {
            if (FDisposed)
                throw new ObjectDisposedException(ToString());

            if (Active)
                return wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_ACTIVE;

            int Result = CheckVersion();
            if (Result == wclConsts.ecOk)
            {
                FWinRtTermEvent = wclManualResetEvent.Create();
                if (FWinRtTermEvent == null)
                    return wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_CREATE_TERM_EVENT_FAILED;

                FWinRtInitEvent = wclManualResetEvent.Create();
                if (FWinRtInitEvent == null)
                    Result = wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_CREATE_INIT_EVENT_FAILED;
                else
                {
                    FWinRtInitResult = wclConsts.ecOk;
                    FWinRtThread = wclThreads.CreateThread(WinRtThread);
                    if (FWinRtThread == null)
                        Result = wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_CREATE_WINRT_THREAD_FAILED;
                    else
                    {
                        // Blocks until the WinRT thread has stored its load result; reading it
                        // earlier would see the ecOk preset written just before the thread
                        // started.
                        FWinRtInitEvent.WaitOne();
                        Result = FWinRtInitResult;
                        if (Result == wclConsts.ecOk)
                        {
                            // Any activation error is reported as the feature being unsupported
                            // rather than as the raw result.
                            Result = Rt.ActivateFactory(UserActivityChannelName,
                                typeof(IUserActivityChannelStatics).GUID, out IInspectable FactoryObject);
                            if (Result != wclConsts.ecOk)
                                Result = wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_FEATURE_NOT_SUPPORTED;
                            else if (FactoryObject == null)
                                Result = wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_FEATURE_NOT_SUPPORTED;
                            else
                            {
                                // Writes the default channel straight into FChannel, which is what
                                // makes Active true.
                                if (wclHelpers.Failed((FactoryObject as IUserActivityChannelStatics).GetDefault(out FChannel)))
                                    Result = wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_GET_DEFAULT_FAILED;
                                else if (FChannel == null)
                                    Result = wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_FEATURE_NOT_SUPPORTED;
                            }

                            // Runtime loaded but no channel: the thread is signalled so it unloads
                            // and returns before it is closed below. When the load itself failed
                            // the thread has already returned and is not signalled.
                            if (Result != wclConsts.ecOk)
                                FWinRtTermEvent.SetEvent();
                        }

                        if (Result != wclConsts.ecOk)
                        {
                            // Reached for either a load failure or a channel failure; the thread
                            // is closed and the stored result reset.
                            wclThreads.CloseThread(ref FWinRtThread);
                            FWinRtInitResult = wclConsts.ecOk;
                        }
                    }

                    // The init event is disposed on every failure after it was created, whether or
                    // not the thread started.
                    if (Result != wclConsts.ecOk)
                    {
                        FWinRtInitEvent.Dispose();
                        FWinRtInitEvent = null;
                    }
                }

                // The terminate event is released last because it was created first; a successful
                // Open keeps both events for Close.
                if (Result != wclConsts.ecOk)
                {
                    FWinRtTermEvent.Dispose();
                    FWinRtTermEvent = null;
                }
            }
            return Result;
        }

        /// <summary>
        /// Returns a new activity or an existing one with the same Id, and always waits for the
        /// operation to finish. Activity is null on every failure; on an Init failure the wrapper
        /// is disposed first. A null Id fails the empty check and reaches StringToHString.
        /// </summary>
        public int CreateActivity(string Id, out wclUserActivity Activity)
        {
            if (FDisposed)
                throw new ObjectDisposedException(ToString());
            Activity = null;

            if (Id == "")
                return wclCommon.wclErrors.WCL_E_INVALID_ARGUMENT;

            if (!Active)
                return wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_NOT_ACTIVE;

            // The Id goes to WinRT as an HSTRING, which is deleted only after the whole operation
            // has finished.
            int Result = Rt.StringToHString(Id, out IntPtr IdStr);
            if (Result == wclConsts.ecOk)
            {
                // GetOrCreateUserActivityAsync yields an existing activity with this Id or a new
                // one; if the call itself fails there is no operation to wait on or close.
                if (wclHelpers.Failed(FChannel.GetOrCreateUserActivityAsync(IdStr, out IUserActivityAsyncOperation Operation)))
                    Result = wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_CREATE_ACTIVITY_FAILED;
                else
                {
                    IAsyncInfo AsyncInfo;
                    try
                    {
                        // The operation is cast to IAsyncInfo so it can be waited on and closed;
                        // an exception from the cast is caught and treated as null.
                        AsyncInfo = Operation as IAsyncInfo;
                    }
                    catch
                    {
                        AsyncInfo = null;
                    }
                    if (AsyncInfo == null)
                        Result = wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_GET_ASYNC_INFO_FAILED;
                    else
                    {
                        // Blocks the calling thread until the operation completes; results are
                        // read only when the wait succeeds.
                        Result = Rt.WaitAsync(AsyncInfo);
                        if (Result == wclConsts.ecOk)
                        {
                            if (wclHelpers.Failed(Operation.GetResults(out IUserActivity RtActivity)))
                                Result = wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_GET_ASYNC_RESULT_FAILED;
                            else if (RtActivity == null)
                                Result = wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_ACTIVITY_NOT_CREATED;
                            else
                            {
                                // Init copies the Id, state and, for a published activity, its
                                // stored text and activation URI into the wrapper.
                                Activity = new wclUserActivity();
                                Result = Activity.Init(RtActivity);
                                if (Result != wclConsts.ecOk)
                                {
                                    Activity.Dispose();
                                    Activity = null;
                                }
                            }
                        }
                        // The async operation is closed whether or not the wait or the result read
                        // succeeded.
                        AsyncInfo.Close();
                    }
                }
                Rt.DeleteHString(IdStr);
            }

            return Result;
        }

        /// <summary>
        /// Writes a per-user URL protocol so an activation URI of the form protocol:params starts
        /// this executable. For Protocol myapp and an executable at C:\App\app.exe, the key
        /// Software\Classes\myapp gets the display name as its default value and an empty URL
        /// Protocol value. Its shell\open\command default value becomes "C:\App\app.exe" "%1". Any
        /// failure after the top key exists deletes the tree again.
        /// </summary>
        public static int RegisterProtocol(string Protocol, string DisplayName)
        {
            if ((Protocol == "") || (DisplayName == ""))
                return wclCommon.wclErrors.WCL_E_INVALID_ARGUMENT;

            int Result = CheckVersion();
            if (Result == wclConsts.ecOk)
            {
                string Key = @"Software\Classes\" + Protocol;
                IntPtr KeyHandle = IntPtr.Zero;
                // If the top key cannot be created or opened the method returns immediately, with
                // nothing written and nothing to clean up.
                if (Registry.RegCreateKeyEx(Registry.HKEY_CURRENT_USER, Key, 0, null, 0,
                    Registry.KEY_ALL_ACCESS, IntPtr.Zero, ref KeyHandle, IntPtr.Zero) != 0)
                    return wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_CREATE_PROTOCOL_KEY_FAILED;

                // REG_SZ data is UTF-16 and includes its terminating null, so a 5-character
                // display name becomes (5 + 1) × 2 = 12 bytes.
                byte[] Value = System.Text.Encoding.Unicode.GetBytes(DisplayName + "\0");
                if (Registry.RegSetValueEx(KeyHandle, null, 0, Registry.REG_SZ, Value, (uint)Value.Length) != 0)
                    Result = wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_SET_PROTOCOL_NAME_FAILED;
                else if (Registry.RegSetValueEx(KeyHandle, "URL Protocol", 0, Registry.REG_SZ, null, 0) != 0)
                    Result = wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_SET_PROTOCOL_PROPERTY_FAILED;
                else
                {
                    // The top key handle is closed here so the single KeyHandle variable can be
                    // reused for the command key; every other path closes it after the branches.
                    Registry.RegCloseKey(KeyHandle);
                    KeyHandle = IntPtr.Zero;

                    if (Registry.RegCreateKeyEx(Registry.HKEY_CURRENT_USER, Key + @"\shell\open\command", 0, null, 0,
                        Registry.KEY_ALL_ACCESS, IntPtr.Zero, ref KeyHandle, IntPtr.Zero) != 0)
                        Result = wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_CREATE_COMMAND_KEY_FAILED;
                    else
                    {
                        // GetModuleFileName with a null module handle gives the path of the
                        // current process's executable, limited here to the builder's
                        // 255-character capacity.
                        System.Text.StringBuilder FilePath = new System.Text.StringBuilder(255);
                        if (Module.GetModuleFileName(IntPtr.Zero, FilePath, (uint)FilePath.Capacity) == 0)
                            Result = wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_GET_APP_NAME_FAILED;
                        else
                        {
                            // Quotes both the executable path and the %1 placeholder so paths and
                            // arguments containing spaces stay whole; the shell substitutes the
                            // activation URI for %1.
                            string s = "\"" + FilePath + "\" \"%1\"";
                            Value = System.Text.Encoding.Unicode.GetBytes(s + "\0");

                            if (Registry.RegSetValueEx(KeyHandle, null, 0, Registry.REG_SZ, Value,
                                (uint)Value.Length) != 0)
                                Result = wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_SET_RUN_CMD_FAILED;
                            else
                            {
                                Result = wclConsts.ecOk;
                            }
                        }
                    }
                }

                if (KeyHandle != IntPtr.Zero)
                    Registry.RegCloseKey(KeyHandle);

                // Removes the partly written tree on any failure after the top key was created;
                // DeleteKey's own result is ignored so the first error is the one returned.
                if (Result != wclConsts.ecOk)
                    DeleteKey(Key);
            }

            return Result;
        }

        /// <summary>
        /// Performs only the OS check and the removal of Software\Classes\&lt;Protocol&gt; with its
        /// shell\open\command subkeys; the result reflects whether the top key could be deleted.
        /// </summary>
        public static int UnregisterProtocol(string Protocol)
        {
            if (Protocol == "")
                return wclCommon.wclErrors.WCL_E_INVALID_ARGUMENT;

            int Result = CheckVersion();
            if (Result == wclConsts.ecOk)
            {
                Result = DeleteKey(@"Software\Classes\" + Protocol);
            }

            return Result;
        }

        // properties
        public bool Active
        {
            // Throws on a disposed instance, which is why Close checks FDisposed before reading
            // this.
            get
            {
                if (FDisposed)
                    throw new ObjectDisposedException(ToString());

                return (FChannel != null);
            }
        }
    }
}
