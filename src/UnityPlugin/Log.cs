/*
 * Declares the native call that logs exceptions caught in callbacks, passing the message as a
 * UTF-16 string.
 */
using System.Runtime.InteropServices;

namespace UnityPlugin
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.XboxOne.Globalization", "AP0003:PInvokeCallsMustHaveBeginEndChars", Justification = "Unicode is used for Xbox One.")]
    class Log
    {
        [DllImport("GameDVR")]
        public static extern void LogCallbackException([MarshalAs(UnmanagedType.LPWStr)] string message);
    }
}
