/*
 * Exercises the recording API through its completion event: each test runs one GameDVR call and
 * checks the result code that reaches OnRecordCompleted subscribers, alongside plugin start-up and
 * exception formatting. The constructor calls Create before every test, since xUnit builds a fresh
 * instance per test.
 */
using DVR;
using System;
using UnityPlugin;
using Xunit;
using static DVR.GameDVRResult;

public class GameDVRTests
{
    public GameDVRTests()
    {
        GameDVR.Create();
    }

    static void Expect(GameDVRResult expected, Action call)
    {
        // If the call never raises the event, code stays uint.MaxValue and is still cast and
        // compared, so the assertion reports it.
        uint code = uint.MaxValue;
        OnRecordCompletedDelegate handler = (userId, returnCode) => code = returnCode;
        GameDVR.OnRecordCompleted += handler;
        call();
        // Unsubscribes before asserting, because a failing Assert throws and would otherwise leave
        // this handler on the static event for later tests.
        GameDVR.OnRecordCompleted -= handler;
        Assert.Equal(expected, (GameDVRResult)code);
    }

    [Fact]
    public void StartStopSavesClipAndStopWithNothingOpenIsNotReady()
    {
        Expect(SUCCESS, () => GameDVR.StartRecord(1));
        Expect(SUCCESS, () => GameDVR.StopRecord(1, "m", "clip"));
        // Nothing is open after the first stop, so a second stop gives FAILED_NOTREADY.
        Expect(FAILED_NOTREADY, () => GameDVR.StopRecord(1, "m", "clip"));
    }

    [Fact]
    public void CancelDropsRecording()
    {
        GameDVR.StartRecord(2);
        Expect(SUCCESS, () => GameDVR.CancelRecord(2));
        Expect(FAILED_NOTREADY, () => GameDVR.StopRecord(2, "m", "clip"));
    }

    [Fact]
    public void RecordPastDurationNeedsPositiveDuration()
    {
        Expect(SUCCESS, () => GameDVR.RecordPastDuration(3, 5, "m", "clip"));
        Expect(FAILED_OUTOFBOUNDS, () => GameDVR.RecordPastDuration(3, 0, "m", "clip"));
    }

    [Fact]
    public void RecordForDuration()
    {
        Expect(SUCCESS, () => GameDVR.RecordForDuration(4, 5, "m", "clip"));
    }

    [Fact]
    public void GetClipsAndUnknownUser()
    {
        Expect(SUCCESS, () => GameDVR.GetClips(5));
        Expect(FAILED_NOUSER, () => GameDVR.GetClips(99));
    }

    [Fact]
    public void InitializePluginThenFullyInitialized()
    {
        Assert.Equal(0, GameDVRPlugin.InitializePlugin());
        Assert.True(GameDVRPlugin.AmFullyInitialized());
    }

    [Fact]
    public void ThrowingSubscriberIsCaught()
    {
        OnRecordCompletedDelegate handler = (userId, returnCode) => throw new InvalidOperationException();
        GameDVR.OnRecordCompleted += handler;
        // Calls the thunk directly; the test passes only if the subscriber's exception does not
        // escape it.
        GameDVR.OnRecordCompletedThunk(6, 0);
        GameDVR.OnRecordCompleted -= handler;
    }

    [Fact]
    public void FormatExceptionCarriesTypeMessageAndMethod()
    {
        string text = Utils.FormatException(Record.Exception((Action)(() => throw new InvalidOperationException("boom"))));
        Assert.Contains("System.InvalidOperationException: boom", text);
        Assert.Contains(nameof(FormatExceptionCarriesTypeMessageAndMethod), text);
    }
}
