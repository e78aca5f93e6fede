/*
 * Declares, for .NET COM interop, the Windows Runtime interfaces for user activities, and shows a
 * demo notice from Init. The signatures chain into one path: a channel statics interface yields a
 * channel, and the channel's GetOrCreateUserActivityAsync yields an async operation. Its
 * completion handler receives that operation back, and GetResults on it yields an IUserActivity,
 * which exposes visual elements, attribution, content info, SaveAsync and CreateSession. History
 * queries on IUserActivityChannel2 follow the same async pattern but end in vectors of session
 * history items. Strings cross the boundary as raw HSTRING handles in IntPtr, so the callers of
 * these interfaces create and free them. Nothing is shared between calls except two constants.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using wclCommon.Api.Win;
using static wclCommon.Api.Win.Rt;

namespace wclTimeline {
  /// <summary>
  /// A static holder with no instance state, only two constants, the Init method and the nested
  /// interop interfaces. Nothing here has to be set up before an interface is used, and Init may be
  /// called any number of times; it shows the notice again on each call.
  /// </summary>
  internal static class wclUaApi {

    /// <summary>
    /// Fully qualified Windows Runtime class name of the user activity channel class. Activation
    /// takes a name of this form, converted to an HSTRING, to return that class's activation
    /// factory or a statics interface such as IUserActivityChannelStatics below.
    /// </summary>
    public const string UserActivityChannelName =
      "Windows.ApplicationModel.UserActivities.UserActivityChannel";

    /// <summary>
    /// Win32 MessageBox style flag for the warning icon. No button flag is combined with it, so the
    /// box gets the default single OK button and the call returns once that box is dismissed.
    /// </summary>
    private const uint MB_ICONWARNING = 0x00000030;

    /// <summary>
    /// Shows the demo notice by one of two routes and holds the calling thread until the user
    /// responds: console text plus a read from standard input on IoT systems, or a modal warning
    /// box everywhere else.
    /// </summary>
    internal static void Init() {
      // When wclOsVersion.IsWinIot is true, the console is used instead of a window. The return at
      // the end of this branch keeps the message box below from also appearing.
      if (wclCommon.wclOsVersion.IsWinIot) {
        Console.WriteLine("You are using the DEMO version of TIMELINE FRAMEWORK.");
        Console.WriteLine("PRESS ANY KEY TO CONTINUYE");
        // ReadLine returns only once a whole line has been entered or input has ended; if standard
        // input is redirected or already at its end, it returns null at once and the notice does
        // not pause.
        Console.ReadLine();
        return;
      }
      // IntPtr.Zero as the owner leaves the box with no parent window. The return value, which
      // identifies the button pressed, is discarded, so every way of closing the box has the same
      // effect.
      User32.MessageBox(IntPtr.Zero, "You are using the DEMO version of TIMELINE FRAMEWORK.",
        "Timeline Framework Demo", MB_ICONWARNING);
    }

    //The IUserActivity is the interface exposed by the user activity runtime class.
    [ComImport]
    [Guid("FC103E9E-2CAB-4D36-AEA2-B4BB556CEF0F")] //IUserActivity
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivity {
      /// <summary>
      /// Every interface here is declared InterfaceIsIUnknown, so the runtime supplies only the
      /// three IUnknown slots. The three IInspectable methods, GetIids, GetRuntimeClassName and
      /// GetTrustLevel, are therefore written out first in each interface, and each later method
      /// takes the next vtable slot in declaration order. Adding, removing or reordering a method
      /// shifts every following slot, and calls then land on the wrong native function. In GetIids,
      /// SizeParamIndex 0 makes the marshaler size iids from iidCount: a count of 3 yields a
      /// three-element array.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      /// <summary>
      /// The class name comes back as a raw HSTRING handle in an IntPtr. The caller owns that
      /// handle and must release it with WindowsDeleteString after reading it, or the string leaks.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      /// <summary>
      /// TrustLevel is marshaled as a 4-byte unsigned value, so the enum passed here must keep a
      /// 4-byte underlying size to fill the native out slot exactly.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivity Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_State(
          [MarshalAs(UnmanagedType.U4)] out UserActivityState value);

      /// <summary>
      /// PreserveSig makes each method return the native HRESULT as an int instead of throwing.
      /// Zero or any positive value means success and a negative value means failure; after a
      /// failure the out arguments must not be used. get_ActivityId hands back a caller-owned
      /// HSTRING handle that is deleted once read.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_ActivityId(
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr value);

      /// <summary>
      /// Returns the IUserActivityVisualElements object declared further down, which carries the
      /// display text, description, background colour, attribution and card content of this
      /// activity.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_VisualElements(
          [MarshalAs(UnmanagedType.Interface)] out IUserActivityVisualElements value);

      /// <summary>
      /// Content URIs travel as IUriRuntimeClass interface pointers, so a plain .NET Uri or string
      /// cannot be passed. A Windows Runtime Uri object has to be created first and handed over
      /// through this interface.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_ContentUri(
          [MarshalAs(UnmanagedType.Interface)] out IUriRuntimeClass value);

      /// <summary>
      /// The setter takes the same Uri interface that get_ContentUri returns, so a value read from
      /// one activity can be passed straight to another activity's put_ContentUri.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int put_ContentUri(
          [In] [MarshalAs(UnmanagedType.Interface)] IUriRuntimeClass value);

      /// <summary>
      /// The content type is returned as a caller-owned HSTRING handle, to be freed with
      /// WindowsDeleteString after conversion to a managed string.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_ContentType(
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr value);

      /// <summary>
      /// The caller creates this HSTRING. Under Windows Runtime rules the callee does not take
      /// ownership of input strings, so the caller still deletes the handle after the call returns,
      /// whatever the HRESULT.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int put_ContentType(
          [In] [MarshalAs(UnmanagedType.SysInt)] IntPtr value);

      /// <summary>
      /// Same Uri interface marshaling as the content URI; the fallback value is read and written
      /// independently of it.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_FallbackUri(
          [MarshalAs(UnmanagedType.Interface)] out IUriRuntimeClass value);

      /// <summary>
      /// Stores a fallback URI on the activity, passed as the same Uri interface as put_ContentUri.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int put_FallbackUri(
          [In] [MarshalAs(UnmanagedType.Interface)] IUriRuntimeClass value);

      /// <summary>
      /// The marshaler wraps the returned interface pointer in a runtime callable wrapper typed
      /// only as object, so the caller must cast it to the Uri interface it wants before using any
      /// member.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_ActivationUri(
          [MarshalAs(UnmanagedType.Interface)] out Object value);

      /// <summary>
      /// Unlike the getter, this setter takes a raw interface pointer in an IntPtr, so no reference
      /// counting is done by the marshaler. The caller keeps the pointer valid across the call and
      /// releases its own reference afterwards.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int put_ActivationUri(
          [In] [MarshalAs(UnmanagedType.SysInt)] IntPtr value);

      /// <summary>
      /// Returns the IUserActivityContentInfo object attached to the activity; its ToJson method
      /// gives the content info as a JSON HSTRING.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_ContentInfo(
          [MarshalAs(UnmanagedType.Interface)] out IUserActivityContentInfo value);

      /// <summary>
      /// Attaches content info, typically one produced by IUserActivityContentInfoStatics.FromJson,
      /// to this activity.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int put_ContentInfo(
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivityContentInfo value);

      /// <summary>
      /// Returns at once with an IAsyncAction; the save has finished only when that action
      /// completes. Code that depends on the saved activity must wait for that completion rather
      /// than for this call's HRESULT, which only says the save was started.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int SaveAsync(
          [MarshalAs(UnmanagedType.Interface)] out IAsyncAction operation);

      /// <summary>
      /// Returns an IUserActivitySession, declared further down, whose only own member is
      /// get_ActivityId.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int CreateSession(
          [MarshalAs(UnmanagedType.Interface)] out IUserActivitySession result);
    }

    //The IUserActivity2 is the 2nd interface exposed by the user activity runtime class.
    [ComImport]
    [Guid("9DC40C62-08C4-47AC-AA9C-2BB2221C55FD")] //IUserActivity2
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivity2 {
      /// <summary>
      /// A second, separate interface on the activity object, reached by casting or QueryInterface
      /// from IUserActivity. Its vtable starts again with the three IInspectable slots before its
      /// one member.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      /// <summary>
      /// ToJson, the slot right after this one, returns the activity as JSON in a caller-owned
      /// HSTRING handle that must be deleted after reading.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivity2 Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int ToJson(
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr result);
    }

    /// <summary>
    /// The uint base keeps this enum 4 bytes wide, matching the U4 marshaling on
    /// IUserActivity.get_State. The two numeric values are what the native side writes, so they
    /// must not be renumbered.
    /// </summary>
    public enum UserActivityState: uint {
      UserActivityState_New = 0,
      /// <summary>
      /// A value read from get_State other than 0 or 1 still casts to this enum without error,
      /// because C# enums are not range checked; it simply matches neither named member.
      /// </summary>
      UserActivityState_Published = 1
    }

    //The IUserActivity3 is the 3rd interface exposed by the user activity runtime class.
    [ComImport]
    [Guid("E7697744-E1A2-5147-8E06-55F1EEEF271C")] //IUserActivity3
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivity3 {

      /// <summary>
      /// A third interface on the same activity object, holding only the roamable flag. Its vtable
      /// again begins with the IInspectable slots.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivity3 Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_IsRoamable(
          [MarshalAs(UnmanagedType.U1)] out bool value);

      /// <summary>
      /// Both IsRoamable methods marshal bool as U1 because a Windows Runtime boolean is one byte.
      /// Default bool marshaling is the 4-byte Win32 BOOL, which would write or read three bytes
      /// too many here.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int put_IsRoamable(
          [In] [MarshalAs(UnmanagedType.U1)] bool value);
    }

    //The IUserActivityAsyncOperation is an async operation that produce an IUserActivity result. It is returned by GetOrCreateUserActivityAsync.
    [ComImport]
    [Guid("35095983-7790-5974-a660-1c2dbdd2efa7")] //IUserActivityAsyncOperation
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityAsyncOperation {
      /// <summary>
      /// Follows the Windows Runtime async operation pattern. The caller sets one completion
      /// handler through put_Completed, waits for it to be called with the final status, and only
      /// then calls GetResults to take the IUserActivity.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivityAsyncOperation Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int put_Completed(
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivityAsyncOperationCompletedHandler handler);

      /// <summary>
      /// Reads back the handler that put_Completed stored. Windows Runtime allows that handler to
      /// be assigned only once per operation, and if the operation has already finished when it is
      /// assigned, the handler is invoked right away.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_Completed(
          [MarshalAs(UnmanagedType.Interface)] out IUserActivityAsyncOperationCompletedHandler handler);

      /// <summary>
      /// Valid only after the handler has reported the Completed status. When the operation ended
      /// in error or was canceled, this returns a failure HRESULT and the out activity must not be
      /// used.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetResults(
          [MarshalAs(UnmanagedType.Interface)] out IUserActivity results);
    }

    //The IUserActivityAsyncOperationCompletedHandler object is notified when an async operation is completed.
    [ComImport]
    [Guid("652507c7-0bc6-5d0b-82be-97ad2257b685")] //AsyncOperationCompletedHandler<IUserActivity>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityAsyncOperationCompletedHandler {

      /// <summary>
      /// Implemented by a managed class and passed to put_Completed. Native code then calls Invoke
      /// with the finished operation and its AsyncStatus, possibly on a thread other than the one
      /// that started the operation. The int returned goes back to the caller as an HRESULT, so 0
      /// reports success.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int Invoke(
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivityAsyncOperation asyncInfo,
          [In] AsyncStatus status);

    }

    //The IUserActivityAttribution is the interface exposed by the user activity attribution runtime class.
    [ComImport]
    [Guid("34A5C8B5-86DD-4AEC-A491-6A4FAEA5D22E")] //IUserActivityAttribution
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityAttribution {
      /// <summary>
      /// Describes the icon, its alternate text and an image query flag shown with an activity.
      /// Instances come from IUserActivityAttributionFactory.CreateWithUri or from
      /// IUserActivityVisualElements.get_Attribution.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivityAttribution Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_IconUri(
          [MarshalAs(UnmanagedType.Interface)] out IUriRuntimeClass value);

      /// <summary>
      /// The icon URI is set through the same Uri interface that get_IconUri returns.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int put_IconUri(
          [In] [MarshalAs(UnmanagedType.Interface)] IUriRuntimeClass value);

      /// <summary>
      /// Alternate text is returned as a caller-owned HSTRING handle, to be deleted after it has
      /// been read.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_AlternateText(
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr value);

      /// <summary>
      /// Takes a caller-created HSTRING; the caller keeps ownership and deletes it once the call
      /// returns.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int put_AlternateText(
          [In] [MarshalAs(UnmanagedType.SysInt)] IntPtr value);

      /// <summary>
      /// One-byte boolean, marshaled as U1 for the same reason as IsRoamable.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_AddImageQuery(
          [MarshalAs(UnmanagedType.U1)] out bool value);

      /// <summary>
      /// Sets the one-byte image query flag; a bool marshaled as the 4-byte default would not match
      /// the native slot.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int put_AddImageQuery(
          [In] [MarshalAs(UnmanagedType.U1)] bool value);

    }

    //The IUserActivityAttributionFactory enable to a RTO to create the user activity attribution.
    [ComImport]
    [Guid("E62BD252-C566-4F42-9974-916C4D76377E")] //IUserActivityAttributionFactory 
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityAttributionFactory {
      /// <summary>
      /// Creation interface for attributions, used in place of a parameterless constructor.
      /// CreateWithUri takes the icon URI as an IUriRuntimeClass and returns the new
      /// IUserActivityAttribution through its out argument.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivityAttributionFactory Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int CreateWithUri(
          [In] [MarshalAs(UnmanagedType.Interface)] IUriRuntimeClass iconUri,
          [MarshalAs(UnmanagedType.Interface)] out IUserActivityAttribution value);
    }

    //The IUserActivityChannel is the interface exposed by the user activity channel runtime class.
    [ComImport]
    [Guid("BAC0F8B8-A0E4-483B-B948-9CBABD06070C")] //IUserActivityChannel
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityChannel {
      /// <summary>
      /// Channel instance through which activities are found, created and deleted, obtained from
      /// IUserActivityChannelStatics.GetDefault. All three operations here are asynchronous and
      /// return as soon as they have started.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivityChannel Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetOrCreateUserActivityAsync(
          [In] [MarshalAs(UnmanagedType.SysInt)] IntPtr activityId,
          [MarshalAs(UnmanagedType.Interface)] out IUserActivityAsyncOperation operation);

      /// <summary>
      /// Removes a single activity by its HSTRING id, which the caller still owns after the call.
      /// The deletion has happened only once the returned IAsyncAction completes.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int DeleteActivityAsync(
          [In] [MarshalAs(UnmanagedType.SysInt)] IntPtr activityId,
          [MarshalAs(UnmanagedType.Interface)] out IAsyncAction operation);

      /// <summary>
      /// Takes no id and clears every activity reachable through this channel; like the single
      /// delete, it is finished only when the IAsyncAction completes.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int DeleteAllActivitiesAsync(
          [MarshalAs(UnmanagedType.Interface)] out IAsyncAction operation);
    }

    /// <summary>
    /// Extra history queries for a channel, reached by casting an IUserActivityChannel to this
    /// interface. GetRecentUserActivitiesAsync takes its limit as a 4-byte signed int and, like the
    /// per-activity query below, returns an IUserActivitySessionHistoryItemAsyncOperation.
    /// </summary>
    [ComImport]
    [Guid("1698E35B-EB7E-4EA0-BF17-A459E8BE706C")] //IUserActivityChannel2
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityChannel2 {
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivityChannel2 Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRecentUserActivitiesAsync(
          [In] [MarshalAs(UnmanagedType.I4)] int maxUniqueActivities,
          [MarshalAs(UnmanagedType.Interface)] out IUserActivitySessionHistoryItemAsyncOperation operation);

      /// <summary>
      /// The activity id is a caller-owned HSTRING, and the start time is a DateTime struct passed
      /// by value. That struct's layout must match the Windows Runtime DateTime exactly, because it
      /// is copied onto the native stack as is.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetSessionHistoryItemsForUserActivityAsync(
          [In] [MarshalAs(UnmanagedType.SysInt)] IntPtr activityId,
          [In] wclCommon.Api.Win.Rt.DateTime startTime,
          [MarshalAs(UnmanagedType.Interface)] out IUserActivitySessionHistoryItemAsyncOperation operation);
    }

    /// <summary>
    /// Static members of the channel class. Statics interfaces like this one come from the class's
    /// activation factory, which is looked up by a runtime class name such as
    /// UserActivityChannelName.
    /// </summary>
    [ComImport]
    [Guid("C8C005AB-198D-4D80-ABB2-C9775EC4A729")] //IUserActivityChannelStatics
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityChannelStatics {
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      /// <summary>
      /// Returns the default IUserActivityChannel, the usual first step before creating or querying
      /// activities.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetDefault(
          [MarshalAs(UnmanagedType.Interface)] out IUserActivityChannel result);
    }

    /// <summary>
    /// Second statics interface of the channel class, obtained from the same activation factory as
    /// IUserActivityChannelStatics and cast to this interface.
    /// </summary>
    [ComImport]
    [Guid("8E87DE30-AA4F-4624-9AD0-D40F3BA0317C")] //IUserActivityChannelStatics2
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityChannelStatics2 {
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      /// <summary>
      /// Takes no arguments, so its only output is the HRESULT, which must be checked to know
      /// whether the call succeeded.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int DisableAutoSessionCreation();

      /// <summary>
      /// Takes an IWebAccount and returns a channel tied to it through the out argument. Check the
      /// HRESULT before using that out value.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int TryGetForWebAccount(
          [In] [MarshalAs(UnmanagedType.Interface)] IWebAccount account,
          [MarshalAs(UnmanagedType.Interface)] out IUserActivityChannel result);
    }

    //IUserActivityContentInfo is the content info runtime class interface
    [ComImport]
    [Guid("B399E5AD-137F-409D-822D-E1AF27CE08DC")] //IUserActivityContentInfo
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityContentInfo {
      /// <summary>
      /// Content info attached to an activity through put_ContentInfo; its only own member
      /// serializes it.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      /// <summary>
      /// Returns the content info as JSON in a caller-owned HSTRING handle, which must be deleted
      /// after reading.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int ToJson(
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr result);
    }

    /// <summary>
    /// Statics interface that builds content info objects from JSON, the reverse of
    /// IUserActivityContentInfo.ToJson.
    /// </summary>
    [ComImport]
    [Guid("9988C34B-0386-4BC9-968A-8200B004144F")] //IUserActivityContentInfoStatics
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityContentInfoStatics {
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      /// <summary>
      /// The JSON arrives as a caller-created HSTRING that the caller still owns. The new
      /// IUserActivityContentInfo comes back through the out argument only when the HRESULT is a
      /// success.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int FromJson(
          [In] [MarshalAs(UnmanagedType.SysInt)] IntPtr value,
          [MarshalAs(UnmanagedType.Interface)] out IUserActivityContentInfo result);
    }

    //IUserActivityFactory Object
    [ComImport]
    [Guid("7C385758-361D-4A67-8A3B-34CA2978F9A3")] //IUserActivityFactory 
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityFactory {
      /// <summary>
      /// Creates an IUserActivity synchronously from an HSTRING activity id through
      /// CreateWithActivityId, unlike IUserActivityChannel.GetOrCreateUserActivityAsync, which
      /// returns an async operation.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivityFactory Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int CreateWithActivityId(
          [In] [MarshalAs(UnmanagedType.SysInt)] IntPtr activityId,
          [MarshalAs(UnmanagedType.Interface)] out IUserActivity value);
    }

    //IUserActivityIterable Object
    [ComImport]
    [Guid("37e6ab55-1f30-5622-9778-1bdc07ac799f")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityIterable {
      /// <summary>
      /// Iterable collection of activities; First returns a fresh IUserActivityIterator that starts
      /// at the first item. IUserActivityStatics.ToJsonArray takes this interface as its input.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivityIterable Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int First(
          [MarshalAs(UnmanagedType.Interface)] out IUserActivityIterator first);
    }

    //The IUserActivityIterator runtime class object
    [ComImport]
    [Guid("2ca0633b-0505-5f88-a98f-8e7c5b08f25b")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityIterator {
      /// <summary>
      /// Forward-only cursor over activities. Read get_HasCurrent before get_Current, since
      /// get_Current fails when the cursor is past the last item.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivityIterator Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_Current(
          [MarshalAs(UnmanagedType.Interface)] out IUserActivity current);

      /// <summary>
      /// Reports whether the cursor stands on an item; on an empty collection it is false straight
      /// after First.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_HasCurrent(
          [MarshalAs(UnmanagedType.U1)] out bool hasCurrent);

      /// <summary>
      /// Advances the cursor and reports through hasCurrent whether it landed on an item; a loop
      /// stops when this comes back false.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int MoveNext(
          [MarshalAs(UnmanagedType.U1)] out bool hasCurrent);

      /// <summary>
      /// SizeParamIndex 0 ties the array length to capacity. actual reports how many slots were
      /// filled from the current position and can be fewer than capacity near the end, so only
      /// items[0] to items[actual - 1] hold activities.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetMany(
          [In] [MarshalAs(UnmanagedType.U4)] uint capacity,
          [In] [Out] [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Interface, SizeParamIndex = 0)] IUserActivity[] items,
          [MarshalAs(UnmanagedType.U4)] out uint actual);
    }

    //The IUserActivityRequest is the interface exposed by the user activity request runtime class.
    [ComImport]
    [Guid("A0EF6355-CF35-4FF0-8833-50CB4B72E06D")] //IUserActivityRequest
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityRequest {
      /// <summary>
      /// Passed to a requested-activity handler through
      /// IUserActivityRequestedEventArgs.get_Request; SetUserActivity hands back the activity that
      /// answers the request.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivityRequest Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int SetUserActivity(
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivity activity);
    }

    //The IUserActivityRequestManager is the interface exposed by the user activity request manager runtime class.
    [ComImport]
    [Guid("0C30BE4E-903D-48D6-82D4-4043ED57791B")] //IUserActivityRequestManager
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityRequestManager {
      /// <summary>
      /// Raises the request event. add_UserActivityRequested registers an
      /// IUserActivityRequestedEvent handler and returns an EventRegistrationToken that identifies
      /// the registration.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivityRequestManager Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int add_UserActivityRequested(
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivityRequestedEvent handler,
          out EventRegistrationToken token);

      /// <summary>
      /// Takes the token returned by add_UserActivityRequested. Only that registration is removed,
      /// so the token must be kept for as long as the handler is registered.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int remove_UserActivityRequested(
          [In] EventRegistrationToken token);
    }

    //The IUserActivityRequestManagerStatics is a static class interface exposed by the user activity request manager factory runtime class.
    [ComImport]
    [Guid("C0392DF1-224A-432C-81E5-0C76B4C4CEFA")] //IUserActivityRequestManagerStatics
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityRequestManagerStatics {
      /// <summary>
      /// Statics interface of the request manager class, obtained from its activation factory.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      /// <summary>
      /// GetForCurrentView, the next slot, returns the IUserActivityRequestManager through its out
      /// argument; check the HRESULT before using it.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivityRequestManagerStatics Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetForCurrentView(
          [MarshalAs(UnmanagedType.Interface)] out IUserActivityRequestManager result);
    }

    //IUserActivityRequestedEvent object is notified when the request is dispatched.
    [ComImport]
    [Guid("b71f6fda-21f5-5bcd-b83b-6c9eadff2410")] //TypedEventHandler<UserActivityRequestManager, UserActivityRequestedEventArgs>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityRequestedEvent {


      /// <summary>
      /// Implemented by a managed class and registered through add_UserActivityRequested. Native
      /// code calls Invoke with the manager that raised the event and its arguments, and the int
      /// returned goes back as the HRESULT.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int Invoke(
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivityRequestManager sender,
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivityRequestedEventArgs e);

    }

    //IUserActivityRequestedEventArgs is the event object exposed by the IUserActivityRequestedEvent.
    [ComImport]
    [Guid("A4CC7A4C-8229-4CFD-A3BC-C61D318575A4")] //IUserActivityRequestedEventArgs
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityRequestedEventArgs {
      /// <summary>
      /// Event arguments: get_Request gives the IUserActivityRequest to answer, and GetDeferral
      /// lets a handler answer after Invoke has returned.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivityRequestedEventArgs Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_Request(
          [MarshalAs(UnmanagedType.Interface)] out IUserActivityRequest value);

      /// <summary>
      /// A handler that needs to finish its work after returning takes the deferral first and calls
      /// Complete on it once SetUserActivity has been called; without a deferral, the request is
      /// treated as answered when Invoke returns.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetDeferral(
          [MarshalAs(UnmanagedType.Interface)] out IDeferral value);
    }

    //The IUserActivitySession is the interface exposed by the user activity session runtime class.
    [ComImport]
    [Guid("AE434D78-24FA-44A3-AD48-6EDA61AA1924")] //IUserActivitySession
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivitySession {
      /// <summary>
      /// Returned by IUserActivity.CreateSession; its only own member, get_ActivityId, returns a
      /// caller-owned HSTRING handle that must be deleted after reading.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivitySession Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_ActivityId(
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr value);
    }

    //The IUserActivitySessionHistoryItem is the interface exposed by the user activity item runtime class.
    [ComImport]
    [Guid("E8D59BD3-3E5D-49FD-98D7-6DA97521E255")] //IUserActivitySessionHistoryItem
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivitySessionHistoryItem {
      /// <summary>
      /// One entry of the session history, read from the vector views that the channel history
      /// queries return.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivitySessionHistoryItem Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_UserActivity(
          [MarshalAs(UnmanagedType.Interface)] out IUserActivity value);

      /// <summary>
      /// The start time is written into a DateTime struct in place, so that struct's layout must
      /// match the Windows Runtime DateTime.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_StartTime(
          out wclCommon.Api.Win.Rt.DateTime value);

      /// <summary>
      /// The end time comes back as a raw pointer, not as a DateTime struct like the start time, so
      /// callers must not read it as a DateTime value.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_EndTime(
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr value);

    }

    //IUserActivitySessionHistoryItemAsyncOperation is the operation exposed by the GetRecentUserActivitiesAsync and GetSessionHistoryItemsForUserActivityAsync method.
    [ComImport]
    [Guid("d0d0c30a-255c-5238-a7a2-aa905d383919")] //IAsyncOperation<IVectorView<UserActivitySessionHistoryItem>>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivitySessionHistoryItemAsyncOperation {
      /// <summary>
      /// Same async pattern as IUserActivityAsyncOperation, but its results are a read-only vector
      /// of session history items. Set one handler, wait for the Completed status, then call
      /// GetResults.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivitySessionHistoryItemAsyncOperation Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int put_Completed(
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivitySessionHistoryItemAsyncOperationCompletedHandler handler);

      /// <summary>
      /// Reads back the handler stored by put_Completed; the same Windows Runtime rules apply, with
      /// one assignment per operation and an immediate call if the operation has already finished.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_Completed(
          [MarshalAs(UnmanagedType.Interface)] out IUserActivitySessionHistoryItemAsyncOperationCompletedHandler handler);

      /// <summary>
      /// The results are the read-only vector view that the operation's IID is declared for.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetResults(
          [MarshalAs(UnmanagedType.Interface)] out IUserActivitySessionHistoryItemVectorView results);
    }

    //IUserActivitySessionHistoryItemAsyncOperationCompletedHandler object is notified when an async operation is completed.
    [ComImport]
    [Guid("3df67ad8-7d8d-52bd-9892-0ff9bf93fc80")] //AsyncOperationCompletedHandler<IVectorView<UserActivitySessionHistoryItem>>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivitySessionHistoryItemAsyncOperationCompletedHandler {

      /// <summary>
      /// Managed implementations receive the finished history operation and its AsyncStatus.
      /// GetResults should be called from here only when that status is Completed.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int Invoke(
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivitySessionHistoryItemAsyncOperation asyncInfo,
          [In] AsyncStatus status);

    }

    //IUserActivitySessionHistoryItemVector is a vector interface containing user activity session history items.
    [ComImport]
    [Guid("8765461c-2f90-586e-83ec-58b3e4309480")] //IVector<UserActivitySessionHistoryItem>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivitySessionHistoryItemVector {
      /// <summary>
      /// Mutable vector of history items. GetView returns a read-only
      /// IUserActivitySessionHistoryItemVectorView over the same items.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivitySessionHistoryItemVector Members

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetAt(
          [In] [MarshalAs(UnmanagedType.U4)] uint index,
          [MarshalAs(UnmanagedType.Interface)] out IUserActivitySessionHistoryItem item);

      /// <summary>
      /// Number of items. Valid indices for GetAt, SetAt and RemoveAt run from 0 to size - 1, and
      /// InsertAt also accepts size itself.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_Size(
          [MarshalAs(UnmanagedType.U4)] out uint size);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetView(
          [MarshalAs(UnmanagedType.Interface)] out IUserActivitySessionHistoryItemVectorView view);

      /// <summary>
      /// When found is false, index carries no meaning and must not be used. For example, an item
      /// not in a vector of 4 gives found false, not index 4.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int IndexOf(
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivitySessionHistoryItem item,
          [MarshalAs(UnmanagedType.U4)] out uint index,
          [MarshalAs(UnmanagedType.U1)] out bool found);

      /// <summary>
      /// Replaces the item at an existing index; an index equal to or beyond the size fails with a
      /// bounds HRESULT instead of growing the vector.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int SetAt(
          [In] [MarshalAs(UnmanagedType.U4)] uint index,
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivitySessionHistoryItem item);

      /// <summary>
      /// Inserts before the given index and shifts later items up by one; with index equal to the
      /// size it acts like Append.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int InsertAt(
          [In] [MarshalAs(UnmanagedType.U4)] uint index,
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivitySessionHistoryItem item);

      /// <summary>
      /// Removes one item and shifts later items down, so an index read earlier from IndexOf may
      /// now point at a different item.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int RemoveAt(
          [In] [MarshalAs(UnmanagedType.U4)] uint index);

      /// <summary>
      /// Adds the item after the last one; the size grows by one.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int Append(
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivitySessionHistoryItem item);

      /// <summary>
      /// Removes the last item; on an empty vector it fails with a bounds HRESULT.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int RemoveAtEnd();

      /// <summary>
      /// Removes every item, leaving the size at 0.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int Clear();

      /// <summary>
      /// SizeParamIndex 1 ties the array length to capacity, the second parameter. Example: with 5
      /// items, startIndex 3 and capacity 4 give actual 2, and items[2] and items[3] stay
      /// untouched.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetMany(
          [In] [MarshalAs(UnmanagedType.U4)] uint startIndex,
          [In] [MarshalAs(UnmanagedType.U4)] uint capacity,
          [In] [Out] [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Interface, SizeParamIndex = 1)] IUserActivitySessionHistoryItem[] items,
          [MarshalAs(UnmanagedType.U4)] out uint actual);

      /// <summary>
      /// SizeParamIndex 0 makes count the number of array elements sent. The vector ends up holding
      /// exactly those items, whatever it held before.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int ReplaceAll(
          [In] [MarshalAs(UnmanagedType.U4)] uint count,
          [In] [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Interface, SizeParamIndex = 0)] IUserActivitySessionHistoryItem[] value);
    }


    //IUserActivitySessionHistoryItemVectorView is a vector view interface containing user activity session history items.
    [ComImport]
    [Guid("006a83c1-59ff-5870-8d8d-0583814af160")] //IVectorView<UserActivitySessionHistoryItem>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivitySessionHistoryItemVectorView {
      /// <summary>
      /// Read-only view over history items, the type that
      /// IUserActivitySessionHistoryItemAsyncOperation.GetResults returns. It offers only GetAt,
      /// get_Size, IndexOf and GetMany.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivitySessionHistoryItemVectorView Members

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetAt(
          [In] [MarshalAs(UnmanagedType.U4)] uint index,
          [MarshalAs(UnmanagedType.Interface)] out IUserActivitySessionHistoryItem item);

      /// <summary>
      /// Number of items in the view; GetAt accepts indices from 0 to size - 1.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_Size(
          [MarshalAs(UnmanagedType.U4)] out uint size);

      /// <summary>
      /// When found is false, ignore index; it does not mark a position in the view.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int IndexOf(
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivitySessionHistoryItem item,
          [MarshalAs(UnmanagedType.U4)] out uint index,
          [MarshalAs(UnmanagedType.U1)] out bool found);

      /// <summary>
      /// Copies up to capacity items starting at startIndex into items, whose length is taken from
      /// capacity. actual is the number written; for example, 10 items with startIndex 8 and
      /// capacity 5 give 2.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetMany(
          [In] [MarshalAs(UnmanagedType.U4)] uint startIndex,
          [In] [MarshalAs(UnmanagedType.U4)] uint capacity,
          [In] [Out] [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Interface, SizeParamIndex = 1)] IUserActivitySessionHistoryItem[] items,
          [MarshalAs(UnmanagedType.U4)] out uint actual);
    }

    //IUserActivityStatics is a static class interface exposed by the user activity factory runtime class.
    [ComImport]
    [Guid("8C8FD333-0E09-47F6-9AC7-95CF5C39367B")] //IUserActivityStatics
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityStatics {
      /// <summary>
      /// Static JSON helpers of the user activity class. Every string in or out is an HSTRING
      /// handle in an IntPtr: input handles stay owned by the caller, and the output handle from
      /// ToJsonArray must be deleted by it.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      //IUserActivityStatics Members
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int TryParseFromJson(
          [In] [MarshalAs(UnmanagedType.SysInt)] IntPtr json,
          [MarshalAs(UnmanagedType.Interface)] out IUserActivity result);

      /// <summary>
      /// Parses a JSON array into an IUserActivityVector. Check the HRESULT before reading the out
      /// vector.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int TryParseFromJsonArray(
          [In] [MarshalAs(UnmanagedType.SysInt)] IntPtr json,
          [MarshalAs(UnmanagedType.Interface)] out IUserActivityVector result);

      /// <summary>
      /// Takes any IUserActivityIterable and returns the serialized array as a caller-owned HSTRING
      /// handle.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int ToJsonArray(
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivityIterable activities,
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr result);
    }

    //IUserActivityVector is a vector interface containing user activity items.
    [ComImport]
    [Guid("e3004e95-0b05-55dc-bf3b-be06fae03152")] //IVector<UserActivity>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityVector {
      /// <summary>
      /// Mutable vector of activities, for example the result of TryParseFromJsonArray. It has the
      /// same member order and index rules as the history item vector.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      /// <summary>
      /// Index must be below get_Size; otherwise the call fails with a bounds HRESULT and no item
      /// comes back.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetAt(
          [In] [MarshalAs(UnmanagedType.U4)] uint index,
          [MarshalAs(UnmanagedType.Interface)] out IUserActivity item);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_Size(
          [MarshalAs(UnmanagedType.U4)] out uint size);

      /// <summary>
      /// Returns a read-only IUserActivityVectorView over the same activities.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetView(
          [MarshalAs(UnmanagedType.Interface)] out IUserActivityVectorView view);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int IndexOf(
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivity item,
          [MarshalAs(UnmanagedType.U4)] out uint index,
          [MarshalAs(UnmanagedType.U1)] out bool found);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int SetAt(
          [In] [MarshalAs(UnmanagedType.U4)] uint index,
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivity item);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int InsertAt(
          [In] [MarshalAs(UnmanagedType.U4)] uint index,
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivity item);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int RemoveAt(
          [In] [MarshalAs(UnmanagedType.U4)] uint index);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int Append(
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivity item);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int RemoveAtEnd();

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int Clear();

      /// <summary>
      /// SizeParamIndex 1 points at capacity. actual can be less than capacity when fewer items
      /// remain after startIndex.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetMany(
          [In] [MarshalAs(UnmanagedType.U4)] uint startIndex,
          [In] [MarshalAs(UnmanagedType.U4)] uint capacity,
          [In] [Out] [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Interface, SizeParamIndex = 1)] IUserActivity[] items,
          [MarshalAs(UnmanagedType.U4)] out uint actual);

      /// <summary>
      /// count, the first parameter, sets how many array elements are marshaled; the vector is left
      /// holding exactly that many items.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int ReplaceAll(
          [In] [MarshalAs(UnmanagedType.U4)] uint count,
          [In] [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Interface, SizeParamIndex = 0)] IUserActivity[] value);
    }

    //IUserActivityVectorView is a vector view interface containing user activity items.
    [ComImport]
    [Guid("192a5116-61d6-5e18-8679-0af4f7090816")] //IVectorView<UserActivity>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityVectorView {
      /// <summary>
      /// Read-only view over activities; index rules match IUserActivityVector but nothing can
      /// change through it.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName (
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetAt(
          [In] [MarshalAs(UnmanagedType.U4)] uint index,
          [MarshalAs(UnmanagedType.Interface)] out IUserActivity item);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_Size(
          [MarshalAs(UnmanagedType.U4)] out uint size);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int IndexOf(
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivity item,
          [MarshalAs(UnmanagedType.U4)] out uint index,
          [MarshalAs(UnmanagedType.U1)] out bool found);

      /// <summary>
      /// Same bulk copy as the vector's GetMany: capacity sizes the array and actual tells how many
      /// entries were filled.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetMany(
          [In] [MarshalAs(UnmanagedType.U4)] uint startIndex,
          [In] [MarshalAs(UnmanagedType.U4)] uint capacity,
          [In] [Out] [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.Interface, SizeParamIndex = 1)] IUserActivity[] items,
          [MarshalAs(UnmanagedType.U4)] out uint actual);
    }

    //IUserActivityVisualElements is the runtime class to setup the presentation of the activity.
    [ComImport]
    [Guid("94757513-262F-49EF-BBBF-9B75D2E85250")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityVisualElements {
      /// <summary>
      /// Presentation data of one activity, reached through IUserActivity.get_VisualElements.
      /// Setting values here changes the object that getter returned.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName(
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      /// <summary>
      /// Display text is returned as a caller-owned HSTRING handle that must be deleted after
      /// reading.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_DisplayText(
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr value);

      /// <summary>
      /// Takes a caller-created HSTRING, which the caller still deletes after the call.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int put_DisplayText(
          [In] [MarshalAs(UnmanagedType.SysInt)] IntPtr value);

      /// <summary>
      /// The description comes back as a caller-owned HSTRING handle, like the display text.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_Description(
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr value);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int put_Description(
          [In] [MarshalAs(UnmanagedType.SysInt)] IntPtr value);

      /// <summary>
      /// The colour is written into a Color struct in place, so that struct's layout must match the
      /// native colour value field for field.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_BackgroundColor(out Color value);

      /// <summary>
      /// The colour struct is passed by value and copied onto the native stack as is.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int put_BackgroundColor(
          [In] Color value);

      /// <summary>
      /// Returns the IUserActivityAttribution that holds the icon and alternate text.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_Attribution(
          [MarshalAs(UnmanagedType.Interface)] out IUserActivityAttribution value);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int put_Attribution(
          [In] [MarshalAs(UnmanagedType.Interface)] IUserActivityAttribution value);

      /// <summary>
      /// Card content goes in as an IAdaptiveCard interface. Declaring put_Content before
      /// get_Content fixes their two slots in that order.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int put_Content(
          [In] [MarshalAs(UnmanagedType.Interface)] IAdaptiveCard value);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_Content(
          [MarshalAs(UnmanagedType.Interface)] out IAdaptiveCard value);
    }

    //IUserActivityVisualElements2 is the 2nd runtime class interface to setup the presentation of the activity.
    [ComImport]
    [Guid("CAAE7FC7-3EEF-4359-825C-9D51B9220DE3")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUserActivityVisualElements2 {
      /// <summary>
      /// Second visual elements interface, reached by casting the IUserActivityVisualElements
      /// object. Its vtable starts again with the three IInspectable slots.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetIids(
          [MarshalAs(UnmanagedType.U4)] out uint iidCount,
          [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] out Guid[] iids);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetRuntimeClassName(
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr className);

      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int GetTrustLevel(
          [MarshalAs(UnmanagedType.U4)] out TrustLevel trust);

      /// <summary>
      /// Attribution display text is returned as a caller-owned HSTRING handle that must be deleted
      /// after reading.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int get_AttributionDisplayText(
          [MarshalAs(UnmanagedType.SysInt)] out IntPtr value);

      /// <summary>
      /// Takes a caller-created HSTRING, which the caller still owns and deletes after the call
      /// returns.
      /// </summary>
      [MethodImpl(MethodImplOptions.PreserveSig)]
      [return: MarshalAs(UnmanagedType.I4)]
      int put_AttributionDisplayText(
          [In] [MarshalAs(UnmanagedType.SysInt)] IntPtr value);
    }
  }
}
