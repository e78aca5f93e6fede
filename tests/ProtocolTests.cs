/*
 * Tests registering a URL protocol under HKEY_CURRENT_USER: the key tree written, its removal, the
 * refusal of empty arguments, and the refusal on unsupported systems without writing anything.
 */
using System.Reflection;
using Microsoft.Win32;
using wclCommon;
using wclTimeline;
using Xunit;

namespace wclTimeline.Tests
{
    public class ProtocolTests
    {
        private const string Protocol = "wcltimelinetest";
        private const string KeyName = @"Software\Classes\" + Protocol;

        [Fact]
        public void RegisterWritesTheTreeAndUnregisterRemovesIt()
        {
            // Clears any key left by an earlier run; the result is ignored because the key may not
            // exist.
            wclTimelineChannel.UnregisterProtocol(Protocol);

            Assert.Equal(wclConsts.ecOk, wclTimelineChannel.RegisterProtocol(Protocol, "Timeline Test"));
            using (RegistryKey Key = Registry.CurrentUser.OpenSubKey(KeyName))
            {
                Assert.Equal("Timeline Test", Key.GetValue(""));
                // An empty "URL Protocol" value is what marks the key as a URL protocol handler.
                Assert.Equal("", Key.GetValue("URL Protocol"));
                using (RegistryKey Command = Key.OpenSubKey(@"shell\open\command"))
                {
                    // The open command is the entry assembly's path in quotes, followed by "%1" in
                    // quotes.
                    Assert.Equal("\"" + Assembly.GetEntryAssembly().Location + "\" \"%1\"",
                        Command.GetValue(""));
                }
            }

            Assert.Equal(wclConsts.ecOk, wclTimelineChannel.UnregisterProtocol(Protocol));
            Assert.Null(Registry.CurrentUser.OpenSubKey(KeyName));
            // Removing a protocol that is no longer registered is reported as a failure, not as
            // ecOk.
            Assert.Equal(wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_UNREGISTER_PROTOCOL_FAILED,
                wclTimelineChannel.UnregisterProtocol(Protocol));
        }

        [Fact]
        public void EmptyArgumentsAreRefused()
        {
            Assert.Equal(wclErrors.WCL_E_INVALID_ARGUMENT, wclTimelineChannel.RegisterProtocol("", "Timeline Test"));
            Assert.Equal(wclErrors.WCL_E_INVALID_ARGUMENT, wclTimelineChannel.RegisterProtocol(Protocol, ""));
            Assert.Equal(wclErrors.WCL_E_INVALID_ARGUMENT, wclTimelineChannel.UnregisterProtocol(""));
            // None of the refused calls created the key.
            Assert.Null(Registry.CurrentUser.OpenSubKey(KeyName));
        }

        [Fact]
        public void UnsupportedSystemsWriteNothing()
        {
            // Clears what an earlier run left, and runs the demo notice before the system is
            // changed.
            wclTimelineChannel.UnregisterProtocol(Protocol);
            try
            {
                wclOsVersion.IsWinIot = true;
                Assert.Equal(wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_FEATURE_NOT_SUPPORTED,
                    wclTimelineChannel.RegisterProtocol(Protocol, "Timeline Test"));
                // IoT is switched off again so the next call is refused for the build number
                // alone.
                wclOsVersion.IsWinIot = false;

                // Build 16298 is also refused.
                wclOsVersion.OsBuild = 16298;
                Assert.Equal(wclTimelineErrors.WCL_E_TIMELINE_CHANNEL_FEATURE_NOT_SUPPORTED,
                    wclTimelineChannel.RegisterProtocol(Protocol, "Timeline Test"));
            }
            finally
            {
                wclOsVersion.IsWinIot = false;
                // Both globals are reset to fixed values, not to the ones they held before.
                wclOsVersion.OsBuild = 19045;
            }
            Assert.Null(Registry.CurrentUser.OpenSubKey(KeyName));
        }
    }
}
