/*
 * Static wrapper that sends recording requests for a user to the native GameDVR library. Create
 * stores the handle that every later call passes on, so it must run first. Create also registers
 * the completion callback. The library reports finished recordings through OnRecordCompletedThunk,
 * which raises OnRecordCompleted.
 */
using UnityPlugin;
using System;

namespace DVR
{
    public class GameDVR
    {
        public static void Create()
        {
            m_Self = GameDVRPlugin.GameDVR_Init();

            // The callback passed here is the static field, not a new delegate, so the library
            // never calls into a delegate that has been garbage-collected.
            GameDVRPlugin.RegisterOnDRVCompletedCallback(gOnRecordCompletedThunk);
        }

        public static void CancelRecord(int userId)
        {
            GameDVRPlugin.GameDVR_CancelRecord(m_Self, userId);
        }

        public static void StartRecord(int userId)
        {
            GameDVRPlugin.GameDVR_StartRecord(m_Self, userId);
        }

        public static void StopRecord(int userId, string momentId, string clipName)
        {
            GameDVRPlugin.GameDVR_StopRecord(m_Self, userId, momentId, clipName);
        }

        public static void RecordPastDuration(int userId, float duration, string momentId, string clipName)
        {
            GameDVRPlugin.GameDVR_RecordPastDuration(m_Self, userId, duration, momentId, clipName);
        }

        public static void RecordForDuration(int userId, float duration, string momentId, string clipName)
        {
            GameDVRPlugin.GameDVR_RecordForDuration(m_Self, userId, duration, momentId, clipName);
        }

        public static void GetClips(int userId)
        {
            GameDVRPlugin.GameDVR_GetClips(m_Self, userId);
        }

        /// <summary>
        /// Receives the user id and the library's return code unchanged from
        /// OnRecordCompletedThunk.
        /// </summary>
        public static event OnRecordCompletedDelegate OnRecordCompleted;

        #region Internals

        private GameDVR(IntPtr self)
        {
        }

        /// <summary>
        /// Under Unity's AOT compilation, this attribute is what lets native code call this static
        /// method through a delegate.
        /// </summary>
        [UnityAOT.MonoPInvokeCallback(typeof(OnRecordCompletedDelegate))]
        public static void OnRecordCompletedThunk(int userId, uint returnCode)
        {
            // An exception must not escape into the native caller. With no subscribers,
            // OnRecordCompleted is null and the completion is not delivered.
            try
            {          
                OnRecordCompleted?.Invoke(userId, returnCode);
            }
            catch (Exception e)
            {
                Log.LogCallbackException(Utils.FormatException(e));
            }
        }

        /// <summary>
        /// The static readonly field keeps the one registered delegate alive for the life of the
        /// app.
        /// </summary>
        static readonly OnRecordCompletedDelegate gOnRecordCompletedThunk = new OnRecordCompletedDelegate(OnRecordCompletedThunk);

        /// <summary>
        /// The handle from GameDVR_Init, passed as the first argument of every native recording
        /// call.
        /// </summary>
        static IntPtr m_Self;

        #endregion
    }
}
