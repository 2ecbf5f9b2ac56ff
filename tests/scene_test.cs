/*
 * Shared harness for the level tests: it resets global state before each test, loads scenes and
 * steps frames through Host, and captures console output. The level and load helpers register and
 * load scenes. run and until advance frames, output collects printed lines, and add builds scripts
 * whose values are set before they activate.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's time, scenes and PlayerPrefs are global.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class scene_test
{
    protected static InGameGUI gui { get { return level_scene.gui; } }

    /// <summary>
    /// xUnit makes a new instance for each test, so these statics are reset here before loading an
    /// empty scene.
    /// </summary>
    protected scene_test()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        UnityEngine.Random.InitState(1);
        GameManager.level_no = 1;
        GameManager1.isSoundMute = false;
        main_menu_1.mission_no = 0;
        golden_effect_controller_xray.is_golden_bullet = false;
        InGameGUI.rate_us_iterator = 1;
        level_scene.register();
        Host.register_scene("empty", () => { });
        load("empty");
    }

    protected static void load(string scene)
    {
        Application.LoadLevel(scene);
        Host.frame(0.02f);
    }

    // The example's level scene, with what a test adds to it.
    protected static void level(Action extra = null)
    {
        // Re-registered on each call so the test's own setup runs right after the scene is built.
        Host.register_scene("level", () => { level_scene.build(); extra?.Invoke(); });
        load("level");
    }

    protected static void run(float seconds, float dt = 0.02f)
    {
        // Rounding guards against float division: 0.3 / 0.02 gives just under 15, and Math.Round
        // makes it 15 frames.
        for (int i = 0; i < Math.Round(seconds / dt); i++) Host.frame(dt);
    }

    protected static void until(Func<bool> done, float dt = 0.02f)
    {
        // At most 20000 frames, 400 s of game time at 0.02, so a condition that never holds fails
        // the assertion instead of looping forever.
        for (int i = 0; i < 20000 && !done(); i++) Host.frame(dt);
        Assert.True(done());
    }

    protected static GameObject[] tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }

    protected static GameObject soldier()
    {
        until(() => tagged("enemy_soldier").Length > 0);
        return tagged("enemy_soldier")[0];
    }

    protected static string output(Action act)
    {
        StringWriter writer = new StringWriter();
        TextWriter old = Console.Out, old_error = Console.Error;
        Console.SetOut(writer);
        // Both streams are captured so Debug.LogError's "error:" lines are included. The finally
        // block restores them even when act throws.
        Console.SetError(writer);
        try { act(); } finally { Console.SetOut(old); Console.SetError(old_error); }
        return writer.ToString();
    }

    // A script made at run time, its inspector values set before its Awake and OnEnable.
    protected static T add<T>(string name, Action<T> setup, Transform parent = null) where T : MonoBehaviour, new()
    {
        // Made inactive so setup runs before the object is switched on.
        GameObject go = level_scene.make(name, parent, active: false);
        T script = go.AddComponent<T>();
        setup(script);
        go.SetActive(true);
        return script;
    }
}

public class start_tests : scene_test
{
    [Fact]
    public void the_example_plays_a_level_to_its_end_and_opens_the_menu()
    {
        string printed = output(level_scene.Main);
        Assert.Contains("wave 2 comes in", printed);
        Assert.Contains("level complete", printed);
        Assert.Contains("levels unlocked: 2", printed);
        Assert.Contains("open levels: 1 2", printed);
        Assert.DoesNotContain("error:", printed);
        // Prefs start empty for each test, so the saved total equals the coins this one level
        // shows.
        Assert.Equal(PlayerPrefs.GetInt("total_coins").ToString(), gui.game_end_total_coins.text);
    }
}
