// Stand-in for Windows here: reports the system that the library runs on. There is no Windows on
// these machines, so it reports Windows 10 build 19045, not IoT. A test may set other values to
// check the refusal, and puts them back.
namespace wclCommon
{
    public enum wclOsType
    {
        okWin10
    } //wclOsType

    public static class wclOsVersion
    {
        public static wclOsType OsType { get; set; } = wclOsType.okWin10;
        public static uint OsBuild { get; set; } = 19045;
        public static bool IsWinIot { get; set; } = false;
    } //wclOsVersion
} //wclCommon
