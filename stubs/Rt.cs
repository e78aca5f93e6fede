// Stand-in for Windows here: the Windows Runtime's loader, its strings and the base types that the
// library names. Runtime classes are served from the table FClasses; a class that it does not
// hold is not registered, as on a Windows without it.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace wclCommon.Api.Win
{
    public static class Rt
    {
        internal const int E_NOTIMPL = unchecked((int)0x80004001);
        internal const int E_NOINTERFACE = unchecked((int)0x80004002);
        internal const int E_FAIL = unchecked((int)0x80004005);
        internal const int E_INVALIDARG = unchecked((int)0x80070057);
        internal const int CO_E_NOTINITIALIZED = unchecked((int)0x800401F0);
        internal const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        public enum AsyncStatus : uint
        {
            Started = 0,
            Completed = 1,
            Canceled = 2,
            Error = 3
        } //AsyncStatus

        public enum TrustLevel : uint
        {
        } //TrustLevel

        public struct Color
        {
        } //Color

        public struct DateTime
        {
        } //DateTime

        public struct EventRegistrationToken
        {
        } //EventRegistrationToken

        public interface IInspectable
        {
        } //IInspectable

        public interface IAsyncInfo
        {
            int get_Status(out AsyncStatus Status);
            int Close();
        } //IAsyncInfo

        public interface IAsyncAction
        {
        } //IAsyncAction

        public interface IClosable
        {
            int Close();
        } //IClosable

        public interface IUriRuntimeClass
        {
            int get_RawUri(ref IntPtr Value);
        } //IUriRuntimeClass

        public interface IUriRuntimeClassFactory
        {
            int CreateUri(IntPtr Uri, ref IntPtr Instance);
        } //IUriRuntimeClassFactory

        public interface IWebAccount
        {
        } //IWebAccount

        public interface IDeferral
        {
        } //IDeferral

        public interface IAdaptiveCard
        {
        } //IAdaptiveCard

        private static int FLoadCount = 0;
        private static readonly Dictionary<string, Func<IInspectable>> FClasses =
            new Dictionary<string, Func<IInspectable>>()
            {
                { "Windows.ApplicationModel.UserActivities.UserActivityChannel", () => new wclRtUserActivityChannelStatics() },
                { "Windows.Foundation.Uri", () => new wclRtUriFactory() }
            };

        /// <summary>
        /// Loads the runtime for the process. Each Load needs its own Unload.
        /// </summary>
        public static int Load()
        {
            Interlocked.Increment(ref FLoadCount);
            return wclConsts.ecOk;
        }

        public static void Unload()
        {
            if (Interlocked.Decrement(ref FLoadCount) < 0)
                Interlocked.Increment(ref FLoadCount);
        }

        /// <summary>
        /// Gets the factory of a runtime class through the interface Iid. It fails while the runtime
        /// is not loaded, and for a class that the table does not hold.
        /// </summary>
        public static int ActivateFactory(string ClassName, Guid Iid, out IInspectable Factory)
        {
            Factory = null;
            if (Volatile.Read(ref FLoadCount) <= 0)
                return CO_E_NOTINITIALIZED;
            if ((ClassName == null) || !FClasses.TryGetValue(ClassName, out Func<IInspectable> Create))
                return REGDB_E_CLASSNOTREG;

            IInspectable Result = Create();
            if (!Array.Exists(Result.GetType().GetInterfaces(), i => i.GUID == Iid))
                return E_NOINTERFACE;
            Factory = Result;
            return wclConsts.ecOk;
        }

        /// <summary>
        /// Makes a string handle: its length, then its UTF-16 characters, in unmanaged memory. An
        /// empty string is the handle zero.
        /// </summary>
        public static int StringToHString(string Value, out IntPtr Handle)
        {
            Handle = IntPtr.Zero;
            if (string.IsNullOrEmpty(Value))
                return wclConsts.ecOk;

            Handle = Marshal.AllocHGlobal(sizeof(int) + Value.Length * sizeof(char));
            Marshal.WriteInt32(Handle, Value.Length);
            Marshal.Copy(Value.ToCharArray(), 0, Handle + sizeof(int), Value.Length);
            return wclConsts.ecOk;
        }

        public static string HStringToString(IntPtr Handle)
        {
            if (Handle == IntPtr.Zero)
                return "";
            return Marshal.PtrToStringUni(Handle + sizeof(int), Marshal.ReadInt32(Handle));
        }

        public static void DeleteHString(IntPtr Handle)
        {
            if (Handle != IntPtr.Zero)
                Marshal.FreeHGlobal(Handle);
        }

        /// <summary>
        /// Waits until the operation leaves Started. Gives ecOk when it completed and E_FAIL when it
        /// was cancelled or failed.
        /// </summary>
        public static int WaitAsync(IAsyncInfo Info)
        {
            AsyncStatus Status;
            int Result = Info.get_Status(out Status);
            while ((!wclHelpers.Failed(Result)) && (Status == AsyncStatus.Started))
            {
                Thread.Sleep(1);
                Result = Info.get_Status(out Status);
            }

            if (wclHelpers.Failed(Result))
                return Result;
            if (Status != AsyncStatus.Completed)
                return E_FAIL;
            return wclConsts.ecOk;
        }
    } //Rt
} //wclCommon.Api.Win
