using System;
using System.Threading;

namespace wclCommon
{
    /// <summary>
    /// Result codes shared by every part of the library.
    /// </summary>
    public static class wclConsts
    {
        public const int ecOk = 0;
    } //wclConsts

    /// <summary>
    /// Common error codes. They lie below the timeline base 0x00070000.
    /// </summary>
    public static class wclErrors
    {
        public const int WCL_E_INVALID_ARGUMENT = 0x00010001;
    } //wclErrors

    public static class wclHelpers
    {
        /// <summary>
        /// True for a failed HRESULT, which is any value below zero.
        /// </summary>
        public static bool Failed(int Result)
        {
            return (Result < 0);
        }
    } //wclHelpers

    /// <summary>
    /// Base of the exceptions thrown by the library.
    /// </summary>
    public class wclException : Exception
    {
        public wclException(String message) :
           base(message)
        {
        }
    } //wclException

    public static class wclThreads
    {
        /// <summary>
        /// Creates and starts a thread. Returns null when the thread cannot be created or started.
        /// </summary>
        public static Thread CreateThread(ThreadStart Start)
        {
            try
            {
                Thread Result = new Thread(Start);
                Result.IsBackground = true;
                Result.Start();
                return Result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Waits for the thread to end and clears the reference.
        /// </summary>
        public static void CloseThread(ref Thread Handle)
        {
            if (Handle == null)
                return;

            Handle.Join();
            Handle = null;
        }
    } //wclThreads
} //wclCommon
