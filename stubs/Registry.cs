// Stand-in for Windows here: the registry functions of advapi32.dll. They hand on to Mono's
// Microsoft.Win32.Registry, which keeps the keys in the user's registry store, through a small
// table of open handles. Failures return Win32 error codes.
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;

namespace wclCommon.Api.Win
{
    public static class Registry
    {
        public static readonly IntPtr HKEY_CURRENT_USER = new IntPtr(unchecked((int)0x80000001));

        public const uint KEY_ALL_ACCESS = 0xF003F;
        public const uint REG_SZ = 1;

        private const int ERROR_SUCCESS = 0;
        private const int ERROR_FILE_NOT_FOUND = 2;
        private const int ERROR_ACCESS_DENIED = 5;
        private const int ERROR_INVALID_HANDLE = 6;
        private const int ERROR_INVALID_PARAMETER = 87;

        private static readonly Dictionary<IntPtr, RegistryKey> FKeys = new Dictionary<IntPtr, RegistryKey>();
        private static int FNextHandle = 0x1000;

        private static RegistryKey GetKey(IntPtr Key)
        {
            if (Key == HKEY_CURRENT_USER)
                return Microsoft.Win32.Registry.CurrentUser;

            lock (FKeys)
            {
                FKeys.TryGetValue(Key, out RegistryKey Result);
                return Result;
            }
        }

        /// <summary>
        /// Opens the sub key, creating it and its parents when they are missing, and hands back a
        /// new handle to it.
        /// </summary>
        public static int RegCreateKeyEx(IntPtr Key, string SubKey, uint Reserved, string Class,
            uint Options, uint Desired, IntPtr SecurityAttributes, ref IntPtr Result, IntPtr Disposition)
        {
            RegistryKey Parent = GetKey(Key);
            if (Parent == null)
                return ERROR_INVALID_HANDLE;

            RegistryKey SubKeyObject;
            try
            {
                SubKeyObject = Parent.CreateSubKey(SubKey);
            }
            catch (ArgumentException)
            {
                return ERROR_INVALID_PARAMETER;
            }
            catch
            {
                return ERROR_ACCESS_DENIED;
            }

            lock (FKeys)
            {
                Result = new IntPtr(++FNextHandle);
                FKeys.Add(Result, SubKeyObject);
            }
            return ERROR_SUCCESS;
        }

        /// <summary>
        /// Writes a value. A name of null is the key's default value. REG_SZ data is UTF-16 with its
        /// terminating null, and Size is its length in bytes; no data is an empty string.
        /// </summary>
        public static int RegSetValueEx(IntPtr Key, string ValueName, uint Reserved, uint Type,
            byte[] Data, uint Size)
        {
            RegistryKey KeyObject = GetKey(Key);
            if (KeyObject == null)
                return ERROR_INVALID_HANDLE;
            if ((Type != REG_SZ) || ((Data == null) && (Size != 0)) || ((Data != null) && (Size > Data.Length)))
                return ERROR_INVALID_PARAMETER;

            string Value = (Data == null) ? "" : Encoding.Unicode.GetString(Data, 0, (int)Size);
            int Terminator = Value.IndexOf('\0');
            if (Terminator != -1)
                Value = Value.Substring(0, Terminator);

            try
            {
                KeyObject.SetValue(ValueName ?? "", Value, RegistryValueKind.String);
            }
            catch
            {
                return ERROR_ACCESS_DENIED;
            }
            return ERROR_SUCCESS;
        }

        public static int RegCloseKey(IntPtr Key)
        {
            RegistryKey KeyObject;
            lock (FKeys)
            {
                if (!FKeys.TryGetValue(Key, out KeyObject))
                    return ERROR_INVALID_HANDLE;
                FKeys.Remove(Key);
            }
            KeyObject.Close();
            return ERROR_SUCCESS;
        }

        /// <summary>
        /// Deletes a key. As in Windows a missing key, or one that still has subkeys, is not
        /// deleted.
        /// </summary>
        public static int RegDeleteKey(IntPtr Key, string SubKey)
        {
            RegistryKey Parent = GetKey(Key);
            if (Parent == null)
                return ERROR_INVALID_HANDLE;

            // DeleteSubKey refuses a missing key with ArgumentException and a key that still has
            // subkeys with InvalidOperationException.
            try
            {
                Parent.DeleteSubKey(SubKey);
            }
            catch (ArgumentException)
            {
                return ERROR_FILE_NOT_FOUND;
            }
            catch
            {
                return ERROR_ACCESS_DENIED;
            }
            return ERROR_SUCCESS;
        }
    } //Registry
} //wclCommon.Api.Win
