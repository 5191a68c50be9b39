/*
 * Exercises the gameplay UI manager: alert messages, the activity timer and its failure path,
 * rewards saved to PlayerPrefs, the saved activity, scene loading, the control sets, the info
 * panel, typed help text, and what happens on lost connectivity and on pause. The `ui` property
 * reads UIManager.Instance again on every use, so after a scene reload it refers to the new
 * manager. The timer test keeps the old manager in `failed` to show it was destroyed. Most tests
 * load Gameplay themselves, so PlayerPrefs can be set before Start reads them.
 */
using UnityEngine;
using Xunit;

public class GameplayUITests : GameTest
{
    /// <summary>
    /// Evaluated on each access, so it never holds a manager from a scene that has been unloaded.
    /// </summary>
    UIManager ui => UIManager.Instance;

    [Fact]
    public void Msg_shows_the_alert_with_its_colour_and_action_and_an_alert_only_message_hides_the_button()
    {
        Load("Gameplay");
        int acted = 0;
        // The arguments are the text, its colour, whether the message is an alert only, and the
        // action for the button.
        ui.Msg("Careful", Color.red, false, () => acted++);
        Assert.True(ui.AlertPanel.activeSelf);
        Assert.Equal("Careful", ui.AlertMsgText.text);
        Assert.Equal(Color.red, ui.AlertMsgText.color);
        Assert.True(ui.AlertPanelActionButton.gameObject.activeSelf);
        ui.AlertPanelActionButton.onClick.Invoke();
        Assert.Equal(1, acted);

        // An alert-only message hides the action button. The listener from the first call is still
        // attached, so invoking the button counts up to 2.
        ui.Msg("Note", Color.white, true, null);
        Assert.False(ui.AlertPanelActionButton.gameObject.activeSelf);
        ui.AlertPanelActionButton.onClick.Invoke();
        Assert.Equal(2, acted);
    }

    [Fact]
    public void When_the_timer_runs_out_the_activity_fails_with_Times_Up_and_Restart_reloads_the_scene()
    {
        Load("Gameplay");
        // 62 seconds less 0.5 leaves 61.5, shown as "1:1", which is minutes and whole seconds
        // without zero padding.
        ui.TimeForActivityComplete = 62;
        Engine.Run(0.5f);
        Assert.Equal("1:1", ui.ActivityTimeTxt.text);
        Assert.False(ui.AlertPanel.activeSelf);

        // Keeps the manager that times out, so the test can check later that the reload destroyed
        // it.
        var failed = ui;
        // Another 61.5 seconds uses up the remaining time, which sets Timeout and shows the red
        // "Time's Up" alert with its Restart button.
        Engine.Run(61.5f);
        Assert.True(failed.Timeout);
        Assert.True(failed.AlertPanel.activeSelf);
        Assert.Equal("Time's Up", failed.AlertMsgText.text);
        Assert.Equal(Color.red, failed.AlertMsgText.color);
        Assert.True(failed.AlertPanelActionButton.gameObject.activeSelf);

        failed.AlertPanelActionButton.onClick.Invoke();
        Assert.True(failed.Loading.activeSelf);
        Engine.Run(0.1f);
        Assert.Equal("Gameplay", ActiveScene);
        // Unity's bool conversion of a destroyed object is false, so this proves the reload
        // replaced the manager, and `ui` now reads the new one.
        Assert.False(failed);
        Assert.False(ui.Timeout);
    }

    [Fact]
    public void ActivityComplete_adds_the_reward_to_the_saved_cash()
    {
        // Set before the load so the saved cash is already 300 when the reward is added: 300 + 100
        // = 400.
        PlayerPrefs.SetInt("Cash", 300);
        Load("Gameplay");
        ui.ActivityComplete(100);
        Assert.True(ui.ActivityCompletePanel.activeSelf);
        Assert.Equal("$100", ui.ActivityCompleteCashTxt.text);
        Assert.Equal(400, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void The_saved_activity_is_the_current_one_held_to_the_last_and_next_moves_on()
    {
        // The saved index 5 lies past the end of the list, so the current activity is held to the
        // last one, index 1, and only that one is active.
        PlayerPrefs.SetInt("Activity", 5);
        Load("Gameplay");
        var activities = ActivityManager.Instance.Activities;
        Assert.Same(activities[1], ActivityManager.Instance.currentActivity);
        Assert.False(activities[0].gameObject.activeSelf);
        Assert.True(activities[1].gameObject.activeSelf);

        // next() raises the stored value from 5 to 6, not the held index.
        ui.next();
        Assert.Equal(6, PlayerPrefs.GetInt("Activity"));
    }

    [Fact]
    public void SceneLoad_fills_the_loading_bar_and_loads_the_scene()
    {
        Load("Gameplay");
        // One frame fills the bar to 1 and "100%", and the scene switches on the frame after that.
        ui.SceneLoad("Shop");
        Assert.True(ui.Loading.activeSelf);
        Engine.Step();
        Assert.Equal(1, ui.LoadingSlider.value);
        Assert.Equal("100%", ui.LoadingText.text);
        Engine.Step();
        Assert.Equal("Shop", ActiveScene);
    }

    [Fact]
    public void Drive_swaps_the_player_and_car_controls()
    {
        Load("Gameplay");
        ui.Drive(true);
        Assert.All(ui.PlayerControls, c => Assert.False(c.activeSelf));
        Assert.All(ui.CarControls, c => Assert.True(c.activeSelf));
        ui.Drive(false);
        Assert.All(ui.PlayerControls, c => Assert.True(c.activeSelf));
        Assert.All(ui.CarControls, c => Assert.False(c.activeSelf));
    }

    [Fact]
    public void The_info_panel_closes_after_eight_seconds_and_showInfo_opens_and_closes_it()
    {
        Load("Gameplay");
        var info = ui.infoPanel.GetComponent<Animator>();
        // The info panel closes by itself between 7.9 and 8.1 seconds after the scene starts.
        Engine.Run(7.9f);
        Assert.False(info.GetBool("Close"));
        Engine.Run(0.2f);
        Assert.True(info.GetBool("Close"));

        ui.showInfo(true);
        Assert.True(info.GetBool("Open"));
        Assert.False(info.GetBool("Close"));
        ui.showInfo(false);
        Assert.False(info.GetBool("Open"));
        Assert.True(info.GetBool("Close"));
    }

    [Fact]
    public void HelpSentence_types_the_help_text_into_the_info_panel()
    {
        Load("Gameplay");
        // HelpSentence reactivates the panel even if it was hidden.
        ui.infoPanel.SetActive(false);
        ui.HelpSentence(new Strings { helpSentence = "Hi!" });
        Assert.True(ui.infoPanel.activeSelf);
        Assert.Equal("H", ui.infoText.text);
        // The three characters of "Hi!" are all typed within 0.1 seconds.
        Engine.Run(0.1f);
        Assert.Equal("Hi!", ui.infoText.text);
    }

    [Fact]
    public void Losing_the_internet_during_play_loads_Splash_once()
    {
        Load("Gameplay");
        // The loss is noticed within 0.1 seconds, and the single log entry shows that Splash is
        // loaded only once and not again on every frame.
        Application.internetReachability = NetworkReachability.NotReachable;
        Engine.Run(0.1f);
        Assert.Equal("Splash", ActiveScene);
        Assert.Single(Log, line => line == "Loaded scene Splash");
    }

    [Fact]
    public void Pausing_quits_from_the_splash_always_and_from_play_only_offline()
    {
        Load("Gameplay");
        // Pausing while online in Gameplay does not quit, but pausing while offline does.
        Engine.SendApplicationPause(true);
        Assert.DoesNotContain("Application.Quit", Log);
        Application.internetReachability = NetworkReachability.NotReachable;
        Engine.SendApplicationPause(true);
        Assert.Single(Log, line => line == "Application.Quit");

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // In Splash, a pause quits even while online, so the count of quits becomes 2.
        Load("Splash");
        Engine.SendApplicationPause(true);
        Assert.Equal(2, Log.FindAll(line => line == "Application.Quit").Count);
    }
}
