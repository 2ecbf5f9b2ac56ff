/*
 * Tests the in-level GUI and game flow: the HUD at start, pause and resume, scene changes from the
 * pause and end panels, coin and unlock rewards on a win, a loss, health and armour, the air
 * strike and medic kit, the rate and share prompts, ads and saved rockets. Each test writes
 * PlayerPrefs or GameManager statics, loads the level through scene_test, calls InGameGUI handlers
 * directly and checks panels, texts and saved values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class level_tests : scene_test
{
    /// <summary>
    /// Button clicks play on the main camera's AudioSource, so its played list counts them.
    /// </summary>
    static AudioSource click { get { return level_scene.main_camera.GetComponent<AudioSource>(); } }

    /// <summary>
    /// The end-of-level coins are computed from these three counters when the game is ended as won.
    /// </summary>
    static void win(int kills, int humvees, int headshots)
    {
        GameManager.soldier_killed = kills;
        GameManager.humvee_destroyed = humvees;
        GameManager.headshot_count = headshots;
        gui.game_is_ended(true);
    }

    [Fact]
    public void level_start_shows_no_kills_and_the_saved_items()
    {
        // Saved before the level loads, so the HUD reads them as it starts.
        PlayerPrefs.SetInt("air_strike_count", 2);
        PlayerPrefs.SetInt("medic_pack_count", 1);
        level();
        Assert.Equal("0", gui.enemies_killed_count.text);
        Assert.False(gui.armour_label.activeSelf);
        Assert.Equal("2", gui.air_strike_count.text);
        Assert.Equal("1", gui.medi_kit_count.text);
    }

    [Fact]
    public void pause_and_resume_switch_panels_mode_and_time_with_a_click()
    {
        level();
        gui.paused_btn_pressed();
        Assert.True(gui.pause_panel.activeSelf);
        // Pausing hides the in-game panel and objects, stops time and sets Mode 1. Resuming
        // reverses all three.
        Assert.False(gui.ingame_penel.activeSelf || gui.ingameObjects[0].activeSelf);
        Assert.Equal((0f, 1), (Time.timeScale, gui.Mode));
        gui.resume_pressed();
        Assert.False(gui.pause_panel.activeSelf);
        Assert.True(gui.ingame_penel.activeSelf && gui.ingameObjects[0].activeSelf);
        Assert.Equal((1f, 0), (Time.timeScale, gui.Mode));
        Assert.Equal(2, click.played.Count);
        // With sound muted, a further press adds no click to the two already played.
        GameManager1.isSoundMute = true;
        gui.paused_btn_pressed();
        Assert.Equal(2, click.played.Count);
    }

    [Fact]
    public void restart_home_and_next_load_their_scenes()
    {
        level();
        InGameGUI first = gui;
        GameManager.soldier_killed = 5;
        gui.paused_btn_pressed();
        // Restart zeroes the kill count and replaces the GUI with a new one, loading build index 0
        // at time scale 1. Home and next both load index 1, and next also raises the level number
        // and asks for weapon selection.
        gui.restart_btn_pressed();
        Host.frame(0.02f);
        Assert.Equal((0, "0"), (GameManager.soldier_killed, gui.enemies_killed_count.text));
        Assert.False(first);
        Assert.NotSame(first, gui);
        Assert.Equal((0, 1f), (Application.loadedLevel, Time.timeScale));
        gui.home_btn_pressed();
        Host.frame(0.02f);
        Assert.Equal(1, Application.loadedLevel);
        level();
        gui.next_button_pressed();
        Host.frame(0.02f);
        Assert.Equal((1, 2), (Application.loadedLevel, GameManager.level_no));
        Assert.True(GameManager1.make_weapon_selection);
    }

    [Fact]
    public void a_win_saves_the_coins_once_and_shows_the_success_panel()
    {
        load("main_menu");
        // On fresh prefs the menu shows the second level entry open and the third closed.
        Assert.Equal(new[] { true, false }, level_scene.menu.unlocked_levels.Skip(1).Take(2).Select(l => l.activeSelf));
        PlayerPrefs.SetInt("total_coins", 100);
        level();
        win(4, 2, 1);
        int coins = int.Parse(gui.game_end_total_coins.text);
        // 4 kills at 3 to 5 coins each plus 10 for two humvees at 5 each plus 10 for the headshot
        // gives 32, 36 or 40.
        Assert.Contains(coins, new[] { 4 * 3 + 10 + 10, 4 * 4 + 10 + 10, 4 * 5 + 10 + 10 });
        Assert.Equal(100 + coins, PlayerPrefs.GetInt("total_coins"));
        Assert.Equal(2, PlayerPrefs.GetInt("levels_unlocked"));
        Assert.True(gui.level_success_panel.activeSelf);
        Assert.False(gui.ingame_penel.activeSelf);
        // A loss after the win neither shows the fail panel nor changes the saved coins.
        gui.game_is_ended(false);
        Assert.False(gui.level_fail_panel.activeSelf);
        Assert.Equal(100 + coins, PlayerPrefs.GetInt("total_coins"));
        run(1.1f);
        Assert.Equal(2, gui.Mode);
    }

    [Fact]
    public void only_the_frontier_level_unlocks_and_the_tenth_grants_air_strikes()
    {
        PlayerPrefs.SetInt("levels_unlocked", 3);
        level();
        // Winning level 1 with 3 already unlocked leaves the count at 3.
        win(0, 0, 0);
        Assert.Equal(3, PlayerPrefs.GetInt("levels_unlocked"));
        GameManager.level_no = 9;
        PlayerPrefs.SetInt("levels_unlocked", 9);
        PlayerPrefs.SetInt("air_strike_count", 1);
        // Ten wave entries give index 9 a value. Winning level 9 while it is the frontier unlocks
        // 10 and adds 3 air strikes (1 to 4).
        level(() => level_scene.spawner.number_of_waves = Enumerable.Repeat(2, 10).ToArray());
        win(0, 0, 0);
        Assert.Equal((10, 4), (PlayerPrefs.GetInt("levels_unlocked"), PlayerPrefs.GetInt("air_strike_count")));
    }

    [Fact]
    public void a_loss_shows_the_fail_panel_and_saves_nothing()
    {
        level();
        GameManager.soldier_killed = 5;
        gui.game_is_ended(false);
        Assert.True(gui.level_fail_panel.activeSelf);
        Assert.False(gui.level_success_panel.activeSelf);
        Assert.False(PlayerPrefs.HasKey("total_coins") || PlayerPrefs.HasKey("levels_unlocked"));
    }

    [Fact]
    public void game_manager_wins_the_level_once_the_waves_are_done_and_no_soldier_is_left()
    {
        level();
        GameObject enemy = soldier();
        // With the waves done, one living soldier still blocks the win. Once all are dead, the
        // next frame shows the success panel.
        GameManager.waves_completed = true;
        run(0.1f);
        Assert.False(gui.level_success_panel.activeSelf);
        foreach (GameObject s in tagged("enemy_soldier")) s.GetComponent<enemy_damage>().damage_is(100f);
        Host.frame(0.02f);
        Assert.True(gui.level_success_panel.activeSelf);
    }

    [Fact]
    public void health_changes_set_the_bar_and_the_armour()
    {
        level();
        // A negative change keeps the bar full and shows 30 armour. Then 40 drops the bar to 0.6
        // and hides the armour, and 150 more empties it, with fillAmount clamped at 0 by the Image
        // setter.
        gui.health_changes(-30);
        Assert.Equal(1f, gui.health_value_count.fillAmount);
        Assert.True(gui.armour_label.activeSelf);
        Assert.Equal("30", gui.armour_value_count.text);
        gui.health_changes(40);
        Assert.Equal(0.6f, gui.health_value_count.fillAmount, 3);
        Assert.False(gui.armour_label.activeSelf);
        gui.health_changes(150);
        Assert.Equal(0f, gui.health_value_count.fillAmount);
    }

    [Fact]
    public void air_strike_and_medic_kit_are_used_when_owned_and_else_open_the_store()
    {
        PlayerPrefs.SetInt("air_strike_count", 1);
        PlayerPrefs.SetInt("medic_pack_count", 1);
        level();
        soldier();
        // An owned air strike logs no error, plays its request sound, removes every soldier and
        // shows 0 left.
        Assert.DoesNotContain("error:", output(gui.air_strike_pressed));
        Assert.Contains(tagged("interactive_sound")[0].GetComponent<AudioSource>().played, c => c.name == "request_air_support");
        Assert.Empty(tagged("enemy_soldier"));
        Assert.Equal("0", gui.air_strike_count.text);
        gui.health_changes(50);
        gui.medi_kit_pressed();
        Assert.Equal(1f, gui.health_value_count.fillAmount);
        Assert.Equal(0, PlayerPrefs.GetInt("medic_pack_count"));
        // With no kits left, pressing again opens the store and hides the in-game view. Closing it
        // restores the view and shows the count saved meanwhile.
        gui.medi_kit_pressed();
        Assert.True(gui.store_panel.activeSelf);
        Assert.False(gui.ingame_penel.activeSelf || gui.ingameObjects[0].activeSelf);
        PlayerPrefs.SetInt("medic_pack_count", 2);
        gui.store_panel.GetComponent<store>().close_pressed();
        Assert.True(gui.ingame_penel.activeSelf && gui.ingameObjects[0].activeSelf);
        Assert.Equal("2", gui.medi_kit_count.text);
        Assert.False(gui.store_panel.activeSelf);
        // Closing the store after a buy press ends on the fail panel with the in-game objects
        // hidden.
        gui.buy_button_pressed();
        gui.store_panel.GetComponent<store>().close_pressed();
        Assert.True(gui.level_fail_panel.activeSelf);
        Assert.False(gui.ingameObjects[0].activeSelf);
    }

    [Fact]
    public void prompts_share_coins_and_reward_doubling()
    {
        level();
        win(0, 1, 0);
        // An iterator of 3 shows the rate prompt. After rating, the next check shows neither
        // prompt.
        InGameGUI.rate_us_iterator = 3;
        gui.check_is_heyzap_avail();
        Assert.True(gui.rate_us_panel.activeSelf);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.program.shooter", output(gui.rate_us_pressed));
        gui.check_is_heyzap_avail();
        Assert.False(gui.rate_us_panel.activeSelf || gui.share_us_panel.activeSelf);
        InGameGUI.rate_us_iterator = 6;
        gui.check_is_heyzap_avail();
        Assert.True(gui.share_us_panel.activeSelf);
        // A reward video doubles the 5 coins of one humvee to 10 and saves them. Sharing then adds
        // 100 for 110.
        gui.reward_video_add_coins();
        Assert.Equal(("10", 10), (gui.double_coins_text.text, PlayerPrefs.GetInt("total_coins")));
        gui.share_game();
        Assert.Equal(("110", 110), (gui.game_end_total_coins.text, PlayerPrefs.GetInt("total_coins")));
        Assert.True(gui.share_added_coins.activeSelf && !gui.share_us_panel.activeSelf);
        InGameGUI.rate_us_iterator = 9;
        gui.check_is_heyzap_avail();
        Assert.False(gui.share_us_panel.activeSelf);
    }

    [Fact]
    public void ads_are_counted_and_remove_ads_answers_unpaid()
    {
        level();
        int before = InGameGUI.ads_counter;
        // Each show_ads call goes to the logging ad_service and raises ads_counter by one. Remove
        // ads answers unpaid, so ads still show.
        Assert.Contains("interstitial", output(gui.show_ads));
        Assert.Equal(before + 1, InGameGUI.ads_counter);
        Assert.Contains("not purchased", output(gui.remove_ads));
        Assert.Contains("interstitial", output(gui.show_ads));
    }

    [Fact]
    public void saved_rockets_only_go_down()
    {
        PlayerPrefs.SetInt("saved_missiles", 5);
        level();
        // A count of 7 above the saved 5 leaves it at 5, while 3 lowers it to 3.
        gui.rocket_remaining = 7;
        gui.check_for_rockets();
        Assert.Equal(5, PlayerPrefs.GetInt("saved_missiles"));
        gui.rocket_remaining = 3;
        gui.check_for_rockets();
        Assert.Equal(3, PlayerPrefs.GetInt("saved_missiles"));
    }
}
