using System.Runtime.InteropServices;

namespace Weather.Client.Utility
{
    public static class WindowStatus
    {
        private const uint ES_CONTINUOUS = 0x80000000;
        private const uint ES_SYSTEM_REQUIRED = 0x00000001;
        private const uint ES_DISPLAY_REQUIRED = 0x00000002;

        [DllImport("kernel32.dll")]
        private static extern uint SetThreadExecutionState(uint esFlags);

        /// <summary>
        /// 阻止屏幕关闭: keeps the display and the system on until the program ends.
        /// </summary>
        public static void DisableDisplayTimeout()
        {
            SetThreadExecutionState(ES_CONTINUOUS | ES_SYSTEM_REQUIRED | ES_DISPLAY_REQUIRED);
        }
    }
}
