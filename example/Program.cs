using DVR;
using System;

namespace Example
{
    /// <summary>
    /// Does the engine's part: a game script that records clips for two users.
    /// </summary>
    class Program
    {
        static void Main()
        {
            GameDVR.Create();
            GameDVR.OnRecordCompleted += (userId, returnCode) => Console.WriteLine("user " + userId + ": code " + returnCode);

            foreach (int userId in new[] { 1, 2 })
            {
                GameDVR.StartRecord(userId);
                GameDVR.StopRecord(userId, "moment.win", "Victory");
                GameDVR.StartRecord(userId);
                GameDVR.CancelRecord(userId);
                GameDVR.RecordPastDuration(userId, 30, "moment.goal", "Goal");
                // User 2 asks for no time at all, which gets FAILED_OUTOFBOUNDS (2).
                GameDVR.RecordForDuration(userId, userId == 1 ? 10 : 0, "moment.race", "Race");
                GameDVR.GetClips(userId);
            }
        }
    }
}
