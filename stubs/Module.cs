// Stand-in for Windows here: GetModuleFileName of kernel32.dll, for the running program's own file.
using System;
using System.Reflection;
using System.Text;

namespace wclCommon.Api.Win
{
    public static class Module
    {
        /// <summary>
        /// Copies the file of the entry assembly into the buffer, cut to its size, and returns the
        /// number of characters written. Returns 0 when there is no such file. Only the running
        /// program (a module handle of zero) is known.
        /// </summary>
        public static uint GetModuleFileName(IntPtr ModuleHandle, StringBuilder FileName, uint Size)
        {
            Assembly Entry = Assembly.GetEntryAssembly();
            if ((ModuleHandle != IntPtr.Zero) || (Entry == null) || (Entry.Location == "") || (Size == 0))
                return 0;

            string s = Entry.Location;
            if (s.Length > Size)
                s = s.Substring(0, (int)Size);
            FileName.Clear();
            FileName.Append(s);
            return (uint)s.Length;
        }
    } //Module
} //wclCommon.Api.Win
