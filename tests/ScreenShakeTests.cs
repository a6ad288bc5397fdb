/*
 * Tests the camera-shake timer and the easing curves on the engine's static time values. A shared
 * helper sets the frame time and time scale, gives a fresh shake a power of 0.2 and starts it for
 * 0.5 seconds, so each test begins from a known running shake.
 */
using UnityEngine;
using Xunit;

public class ScreenShakeTests {

    private static ScreenShake Shake(float deltaTime, float timeScale) {
        // Time is static and shared across tests, so each test sets it before creating the shake.
        Time.deltaTime = deltaTime;
        Time.timeScale = timeScale;
        var shake = new ScreenShake();
        JsonUtility.FromJsonOverwrite("{\"power\":0.2}", shake);
        shake.StartShake(0.5f);
        return shake;
    }

    [Fact]
    public void ShakeEasesOutOverItsDurationOnTheEngineTime() {
        var shake = Shake(0.25f, 1);

        Assert.True(shake.Active);
        Assert.True(shake.CurrentOffset.magnitude <= 0.2f);
        var roll = shake.CurrentRotation;
        Assert.Equal(0, roll.x);
        Assert.Equal(0, roll.y);
        Assert.True(System.Math.Abs(roll.z) <= Mathf.Sin(1 * Mathf.Deg2Rad));

        // With 0.25 seconds per frame, one update uses half of the 0.5-second duration, so the
        // power becomes 0.2 × 0.5 = 0.1.
        shake.Update();
        Assert.Same(TimeDefault.Instance, shake.Time);
        Assert.Equal(0.5f, shake.PercentLeft);
        Assert.Equal(0.1f, shake.CurrentPower, 5);

        // By now the duration is used up, and the shake must report no offset and no rotation.
        shake.Update();
        shake.Update();
        Assert.False(shake.Active);
        Assert.Equal(Vector3.zero, shake.CurrentOffset);
        Assert.Equal(Quaternion.identity, shake.CurrentRotation);
    }

    [Fact]
    public void PausedTimeFreezesTheShake() {
        var shake = Shake(0.25f, 0);
        var offset = shake.CurrentOffset;
        try {
            shake.Update();
            Assert.Equal(1, shake.PercentLeft);
            Assert.Equal(offset, shake.CurrentOffset);
        } finally {
            // Restores the shared time scale so a paused clock cannot freeze the shakes of later
            // tests.
            Time.timeScale = 1;
        }
    }

    [Fact]
    public void StartShakeZeroStaysInactiveAndStartShakeReusesTheDuration() {
        var shake = Shake(0.25f, 1);
        shake.StartShake(0);
        Assert.False(shake.Active);

        shake.StartShake(0.4f);
        shake.Update();
        // Calling StartShake with no argument reuses the last duration (0.4) and resets the
        // remaining fraction to 1.
        shake.StartShake();
        Assert.Equal(0.4f, shake.Duration);
        Assert.Equal(1, shake.PercentLeft);
    }

    [Theory]
    [InlineData(EaseType.Linear, 1, 2)]
    [InlineData(EaseType.QuadIn, 1, 1.5)]
    [InlineData(EaseType.QuadOut, 1, 2.5)]
    [InlineData(EaseType.QuadInOut, 0.5, 1.25)]
    [InlineData(EaseType.QuadInOut, 1.5, 2.75)]
    public void EaseChangesFromStartByChangeOverDuration(EaseType type, float time, float expected) {
        // Arguments are time, start 1, change 2 and duration 2. For example, QuadInOut at time 1.5
        // gives 1 + 1 × (1 − 0.5 × (0.5 − 2)) = 2.75.
        Assert.Equal(expected, Ease.ChangeFloat(type, time, 1, 2, 2), 5);
    }
}
