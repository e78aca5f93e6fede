// Stand-in for Windows here: the message box of user32.dll. It writes the caption and the text to
// the console and returns IDOK, as a user who clicks OK.
using System;

namespace wclCommon.Api.Win
{
    public static class User32
    {
        public const int IDOK = 1;

        public static int MessageBox(IntPtr Wnd, string Text, string Caption, uint Flags)
        {
            Console.WriteLine(Caption + ": " + Text);
            return IDOK;
        }
    } //User32
} //wclCommon.Api.Win
