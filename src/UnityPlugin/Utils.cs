using System;

namespace UnityPlugin
{
    class Utils
    {
        /// <summary>
        /// The text handed to Log.LogCallbackException: the exception's type, message and stack trace.
        /// </summary>
        public static string FormatException(Exception e)
        {
            return e.ToString();
        }
    }
}
