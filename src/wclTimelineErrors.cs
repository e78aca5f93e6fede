/*
 * Defines the timeline layer's integer error codes as public constants, split into two blocks that
 * both derive from one root value. Each block starts at its own base, and each code is that base
 * plus a small offset, so the block a code belongs to can be read from its value. Callers compare
 * returned results against these names; the class holds no state and needs no call order.
 */
namespace wclTimeline
{
    /// <summary>
    /// Static holder only; because the members are const, their values are copied into each
    /// assembly that uses them at compile time, so renumbering a code needs those consumers rebuilt
    /// to see it.
    /// </summary>
    public static class wclTimelineErrors
    {
        /// <summary>
        /// Root of the timeline range, 0x00070000; both block bases below derive from it, so
        /// changing it moves every code.
        /// </summary>
        public const int WCL_E_TIMELINE_BASE = unchecked((int)0x00070000 );

        /// <summary>
        /// The channel block starts at offset zero, so it equals the root, 0x00070000, and its
        /// codes run up to 0x00070011.
        /// </summary>
        public const int WCL_E_TIMELINE_CHANNEL_BASE = unchecked(WCL_E_TIMELINE_BASE + 0x0000 );
        /// <summary>
        /// Shares its value with the channel base itself, so a result equal to 0x00070000 means
        /// this code.
        /// </summary>
        public const int WCL_E_TIMELINE_CHANNEL_FEATURE_NOT_SUPPORTED = unchecked( WCL_E_TIMELINE_CHANNEL_BASE );
        public const int WCL_E_TIMELINE_CHANNEL_NOT_ACTIVE = unchecked(WCL_E_TIMELINE_CHANNEL_BASE + 0x0001 );
        public const int WCL_E_TIMELINE_CHANNEL_ACTIVE = unchecked(WCL_E_TIMELINE_CHANNEL_BASE + 0x0002);
        public const int WCL_E_TIMELINE_CHANNEL_UNREGISTER_PROTOCOL_FAILED = unchecked(WCL_E_TIMELINE_CHANNEL_BASE + 0x0003);
        public const int WCL_E_TIMELINE_CHANNEL_CREATE_TERM_EVENT_FAILED = unchecked(WCL_E_TIMELINE_CHANNEL_BASE + 0x0004);
        public const int WCL_E_TIMELINE_CHANNEL_CREATE_INIT_EVENT_FAILED = unchecked(WCL_E_TIMELINE_CHANNEL_BASE + 0x0005);
        public const int WCL_E_TIMELINE_CHANNEL_CREATE_WINRT_THREAD_FAILED = unchecked(WCL_E_TIMELINE_CHANNEL_BASE + 0x0006);
        public const int WCL_E_TIMELINE_CHANNEL_GET_DEFAULT_FAILED = unchecked(WCL_E_TIMELINE_CHANNEL_BASE + 0x0007);
        public const int WCL_E_TIMELINE_CHANNEL_CREATE_PROTOCOL_KEY_FAILED = unchecked(WCL_E_TIMELINE_CHANNEL_BASE + 0x0008);
        public const int WCL_E_TIMELINE_CHANNEL_SET_PROTOCOL_NAME_FAILED = unchecked(WCL_E_TIMELINE_CHANNEL_BASE + 0x0009);
        public const int WCL_E_TIMELINE_CHANNEL_SET_PROTOCOL_PROPERTY_FAILED = unchecked(WCL_E_TIMELINE_CHANNEL_BASE + 0x000A);
        public const int WCL_E_TIMELINE_CHANNEL_CREATE_COMMAND_KEY_FAILED = unchecked(WCL_E_TIMELINE_CHANNEL_BASE + 0x000B);
        public const int WCL_E_TIMELINE_CHANNEL_GET_APP_NAME_FAILED = unchecked(WCL_E_TIMELINE_CHANNEL_BASE + 0x000C);
        public const int WCL_E_TIMELINE_CHANNEL_SET_RUN_CMD_FAILED = unchecked(WCL_E_TIMELINE_CHANNEL_BASE + 0x000D);
        public const int WCL_E_TIMELINE_CHANNEL_CREATE_ACTIVITY_FAILED = unchecked(WCL_E_TIMELINE_CHANNEL_BASE + 0x000E);
        public const int WCL_E_TIMELINE_CHANNEL_GET_ASYNC_INFO_FAILED = unchecked(WCL_E_TIMELINE_CHANNEL_BASE + 0x000F);
        public const int WCL_E_TIMELINE_CHANNEL_GET_ASYNC_RESULT_FAILED = unchecked(WCL_E_TIMELINE_CHANNEL_BASE + 0x0010);
        /// <summary>
        /// Last channel code, 0x00070011; new channel codes can continue from offset 0x0012, well
        /// below the user activity block at offset 0x1000.
        /// </summary>
        public const int WCL_E_TIMELINE_CHANNEL_ACTIVITY_NOT_CREATED = unchecked(WCL_E_TIMELINE_CHANNEL_BASE + 0x0011);

        /// <summary>
        /// The user activity block sits 0x1000 above the channel base, giving 0x00071000, which
        /// leaves 0x1000 slots for channel codes.
        /// </summary>
        public const int WCL_E_TIMELINE_USER_ACTIVITY_BASE = unchecked(WCL_E_TIMELINE_CHANNEL_BASE + 0x1000 );
        /// <summary>
        /// As in the channel block, the first code reuses the block base, so it equals 0x00071000.
        /// </summary>
        public const int WCL_E_TIMELINE_USER_ACTIVITY_INITIALIZED = unchecked( WCL_E_TIMELINE_USER_ACTIVITY_BASE );
        public const int WCL_E_TIMELINE_USER_ACTIVITY_GET_ID_FAILED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 1);
        public const int WCL_E_TIMELINE_USER_ACTIVITY_GET_STATE_FAILED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 2);
        public const int WCL_E_TIMELINE_USER_ACTIVITY_GET_VISUAL_ELEMENTS_FAILED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 3);
        public const int WCL_E_TIMELINE_USER_ACTIVITY_GET_DESCRIPTION_FAILED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 4);
        public const int WCL_E_TIMELINE_USER_ACTIVITY_GET_DISPLAY_TEXT_FAILED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 5);
        public const int WCL_E_TIMELINE_USER_ACTIVITY_GET_URI_CLASS_FAILED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 6);
        public const int WCL_E_TIMELINE_USER_ACTIVITY_GET_URI_FAILED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 7);

        /// <summary>
        /// Offsets switch from decimal to hex here but continue the same sequence: 0x08 follows 7
        /// with no gap, so this code is 0x00071008.
        /// </summary>
        public const int WCL_E_TIMELINE_USER_ACTIVITY_NOT_INITIALIZED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 0x08 );
        public const int WCL_E_TIMELINE_USER_ACTIVITY_SESSION_ACTIVE = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 0x09);
        public const int WCL_E_TIMELINE_USER_ACTIVITY_SESSION_RUNNING = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 0x0A);
        public const int WCL_E_TIMELINE_USER_ACTIVITY_SET_DESCRIPTION_FAILED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 0x0B);
        public const int WCL_E_TIMELINE_USER_ACTIVITY_SET_DISPLAY_TEXT_FAILED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 0x0C);
        public const int WCL_E_TIMELINE_USER_ACTIVITY_CREATE_URI_CLASS_FAILED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 0x0D);
        public const int WCL_E_TIMELINE_USER_ACTIVITY_SET_ACTIVATION_URI_FAILED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 0x0E);
        public const int WCL_E_TIMELINE_USER_ACTIVITY_SAVE_FAILED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 0x0F);
        public const int WCL_E_TIMELINE_USER_ACTIVITY_GET_SAVE_STATUS_FAILED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 0x10);
        public const int WCL_E_TIMELINE_USER_ACTIVITY_CREATE_SESSION_FAILED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 0x11);
        public const int WCL_E_TIMELINE_USER_ACTIVITY_SESSION_NOT_STARTED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 0x12);
        public const int WCL_E_TIMELINE_USER_ACTIVITY_GET_VISUAL_ELEMENTS2_FAILED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 0x13);
        public const int WCL_E_TIMELINE_USER_ACTIVITY_GET_TITLE_CAPTION_FAILED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 0x14);
        /// <summary>
        /// Highest code in the file: 0x00071000 + 0x15 = 0x00071015; a new code would take offset
        /// 0x16.
        /// </summary>
        public const int WCL_E_TIMELINE_USER_ACTIVITY_SET_TITLE_CAPTION_FAILED = unchecked(WCL_E_TIMELINE_USER_ACTIVITY_BASE + 0x15);

    } //wclTimelineErrors
} //wclTimeline
