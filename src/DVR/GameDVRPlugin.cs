/*
 * P/Invoke declarations for the native GameDVR library. They cover plugin setup, the recording
 * calls that take the handle from GameDVR_Init plus a user id, and adding or removing the
 * completion callback. GameDVRResult numbers its values from 0 (SUCCESS) to 5 (FAILED_UNKNOWN).
 */
using System;
using System.Runtime.InteropServices;

namespace DVR
{
    internal enum GameDVRResult
    {
        SUCCESS,
        FAILED_NOUSER,
        FAILED_OUTOFBOUNDS,
        FAILED_NOTREADY,
        FAILED_EXCEPTION,
        FAILED_UNKNOWN,
    };

    /// <summary>
    /// The signature the library uses to call back. A delegate passed to it must stay referenced
    /// for as long as it is registered.
    /// </summary>
    public delegate void OnRecordCompletedDelegate(int userId, uint returnCode);

    public class GameDVRPlugin
    {
        [DllImport("GameDVR")]
        public static extern int InitializePlugin();

        [DllImport("GameDVR")]
        public static extern bool AmFullyInitialized();

        // wrapper methods
        [DllImport("GameDVR")]
        public static extern IntPtr GameDVR_Init();

        [DllImport("GameDVR")]
        public static extern void GameDVR_CancelRecord(IntPtr self, int userId);

        [DllImport("GameDVR")]
        public static extern void GameDVR_StartRecord(IntPtr self, int userId);

        /// <summary>
        /// No CharSet is set, so momentId and clipName are marshalled as ANSI strings. Log passes
        /// its message as UTF-16 instead.
        /// </summary>
        [DllImport("GameDVR")]
        public static extern void GameDVR_StopRecord(IntPtr self, int userId, string momentId, string clipName);

        [DllImport("GameDVR")]
        public static extern void GameDVR_RecordPastDuration(IntPtr self, int userId, float duration, string momentId, string clipName);

        [DllImport("GameDVR")]
        public static extern void GameDVR_RecordForDuration(IntPtr self, int userId, float duration, string momentId, string clipName);

        [DllImport("GameDVR")]
        public static extern void GameDVR_GetClips(IntPtr self, int userId);


        // Register/Remove Callbacks

        [DllImport("GameDVR")]
        public static extern void RegisterOnDRVCompletedCallback(OnRecordCompletedDelegate callback);

        [DllImport("GameDVR")]
        public static extern void RemoveOnDRVCompletedCallback(OnRecordCompletedDelegate callback);
    }
}
