using UnityEngine;
using Xunit;

public class FadeTests : GameTest
{
    // An empty level: time is driven by the stand-in's frames.
    public FadeTests()
    {
        Application.levels = new System.Collections.Generic.List<System.Action> { () => { } };
        Application.Run(0);
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Application.Frame();
        }
    }

    [Fact]
    public void AutomaticFadeRisesHoldsAndFalls()
    {
        Fade fade = new Fade(1f, 2f, 1f, true, 0f);
        Fade stays = new Fade(1f, 2f, 1f, false, 0f);

        Frames(25);
        Assert.Equal(0.5f, fade.GetPourcentage(Time.time), 3);
        Assert.Equal(Fade.StateFade.FadeAppear, fade.GetStateFade());
        Frames(75);
        Assert.Equal(1f, fade.GetPourcentage(Time.time), 3);
        Assert.Equal(Fade.StateFade.WithoutFade, fade.GetStateFade());
        Frames(75);
        Assert.Equal(0.5f, fade.GetPourcentage(Time.time), 3);
        Assert.Equal(Fade.StateFade.FadeDisappear, fade.GetStateFade());
        Assert.Equal(1f, stays.GetPourcentage(Time.time));
        Assert.Equal(Fade.StateFade.Finish, stays.GetStateFade());
        Frames(50);
        Assert.Equal(0f, fade.GetPourcentage(Time.time));
        Assert.Equal(Fade.StateFade.Finish, fade.GetStateFade());
    }

    [Fact]
    public void ManualFadeFollowsSetState()
    {
        Fade fade = new Fade();
        Assert.Equal(Fade.StateFade.Wait, fade.GetStateFade());

        fade.SetState(Fade.StateFade.FadeAppear, 1f);
        Frames(25);
        Assert.Equal(0.5f, fade.GetPourcentage(Time.time), 3);
        Frames(30);
        Assert.Equal(1f, fade.GetPourcentage(Time.time));
        Assert.Equal(Fade.StateFade.Finish, fade.GetStateFade());

        fade.SetState(Fade.StateFade.FadeDisappear, 2f);
        Frames(50);
        Assert.Equal(0.5f, fade.GetPourcentage(Time.time), 3);
        Frames(55);
        Assert.Equal(0f, fade.GetPourcentage(Time.time));
    }
}
