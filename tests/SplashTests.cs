using UnityEngine;
using Xunit;

// The splash fades in, holds, fades out and loads level 1; Space or Escape skips it.
public class SplashTests : GameTest
{
    [Fact]
    public void WithNoKeyLevelOneLoadsAfterTimeDisplay()
    {
        Assert.Contains("[SplashImage] a=0.48", Play(0, "12"));
        Assert.Contains("level 0", Run("50", "50 Return", "37"));
        Assert.Contains("level 1", Run("2"));
    }

    [Fact]
    public void SpaceFadesTheImageOutOverTimeAlpha()
    {
        Play(0, "50", "1 Space");
        Assert.Contains("[SplashImage] a=0.52", Run("12"));
        Assert.Contains("level 0", Run("12"));
        Assert.Contains("level 1", Run("2"));
    }

    [Fact]
    public void WithoutCanEscapeKeysDoNothing()
    {
        Play(0, "1");
        Object.FindObjectsOfType<SplashScreen>()[0].canEscape = false;
        Assert.Contains("[SplashImage] a=0.96", Run("49", "1 Escape", "50"));
        Assert.Contains("level 0", Run("48"));
        Assert.Contains("level 1", Run("2"));
    }
}
