/*
 * Switches the Gameplay scene in and out of cutscene mode and drives its playable director and
 * fade overlay. The constructor waits 1.1 seconds so the fade that Init starts is over.
 * AssertCutsceneMode checks every switch together: the playing flag, the two cameras, the player,
 * the hidden and shown object lists, and the controls' alpha and raycast blocking. Other tests
 * cover choosing a cutscene, skipping, and automatic fades.
 */
using UnityEngine;
using Xunit;

public class TimelineTests : GameTest
{
    readonly TimelineManager timeline;

    public TimelineTests()
    {
        Load("Gameplay");
        timeline = TimelineManager.Instance;
        // The fade that Init starts is over by then.
        Engine.Run(1.1f);
    }

    /// <summary>
    /// In cutscene mode the controls are at alpha 0 and block no raycasts; outside it they are at
    /// alpha 1 and block raycasts.
    /// </summary>
    void AssertCutsceneMode(bool on)
    {
        var controls = UIManager.Instance.Controls;
        Assert.Equal(on, timeline.TimeLinePlaying);
        Assert.Equal(!on, CameraManager.Instance.MainCamera.gameObject.activeSelf);
        Assert.Equal(on, timeline.CutsceneCamera.gameObject.activeSelf);
        Assert.Equal(!on, GameManager.Instance.Player.activeSelf);
        Assert.All(timeline.CutscenesHideObjects, o => Assert.Equal(!on, o.activeSelf));
        Assert.All(timeline.CutscenesShowObject, o => Assert.Equal(on, o.activeSelf));
        Assert.Equal(on ? 0 : 1, controls.alpha);
        Assert.Equal(!on, controls.blocksRaycasts);
    }

    [Fact]
    public void A_cutscene_switches_cameras_objects_and_UI_and_its_end_fades_back_in()
    {
        timeline.isTimeLine(true);
        AssertCutsceneMode(true);

        // Setting the fade to 1 first shows that leaving cutscene mode fades the screen back in.
        timeline.Fade.alpha = 1;
        timeline.isTimeLine(false);
        AssertCutsceneMode(false);
        Engine.Run(0.5f);
        // Halfway through, after 0.5 seconds, the alpha is near 0.5, and it reaches 0 by 1.1
        // seconds, so the fade-in takes about a second.
        Assert.InRange(timeline.Fade.alpha, 0.4f, 0.6f);
        Engine.Run(0.6f);
        Assert.Equal(0, timeline.Fade.alpha);
    }

    [Fact]
    public void PlayFromTimelines_plays_the_chosen_cutscene_or_the_last_and_Skip_jumps_near_the_end()
    {
        var director = timeline.playableDirector;
        timeline.PlayFromTimelines(Cutscene.Ending);
        Assert.Equal(Cutscene.Ending, timeline.CurrentCutscene);
        Assert.Same(timeline.Custscens[1], director.playableAsset);
        // Values past the defined cutscenes, as an enum or as an int, fall back to the last asset,
        // index 1.
        timeline.PlayFromTimelines((Cutscene)5);
        Assert.Same(timeline.Custscens[1], director.playableAsset);
        timeline.PlayFromTimelines(7);
        Assert.Same(timeline.Custscens[1], director.playableAsset);

        timeline.PlayFromTimelines(0);
        Assert.Same(timeline.Custscens[0], director.playableAsset);
        Engine.Run(1);
        Assert.Equal(1, director.time, 2);
        timeline.SkipButton.onClick.Invoke();
        // Skip moves the director to 0.1 seconds before its end instead of stopping it.
        Assert.Equal(director.duration - 0.1f, director.time, 3);
    }

    [Fact]
    public void FadingAuto_fades_out_holds_and_fades_back_in()
    {
        var fade = timeline.Fade;
        // With 2 as the hold, the screen is fully black and blocks input by 1.1 seconds, is still
        // black at 2.6 seconds, and is clear and passes input again by 4.6 seconds.
        timeline.FadingAuto(2);
        Engine.Run(1.1f);
        Assert.Equal(1, fade.alpha);
        Assert.True(fade.blocksRaycasts);
        Engine.Run(1.5f);
        Assert.Equal(1, fade.alpha);
        Engine.Run(2);
        Assert.Equal(0, fade.alpha);
        Assert.False(fade.blocksRaycasts);
    }
}
