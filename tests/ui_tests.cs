/*
 * Drives the game's menu, HUD and effect components through a fake scene host and checks what they
 * show. Each test builds objects with make, several and add, seeds saved values in PlayerPrefs,
 * then steps time with Host.frame or run and asserts on active flags, texts, fills, colours and
 * transforms. enable_again deactivates and reactivates a component's object, so its enable-time
 * setup runs again after a saved value changes. Several tests also read back what the code wrote
 * to PlayerPrefs, or what it played or logged.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ui_tests : scene_test
{
    /// <summary>
    /// The object starts active unless asked otherwise, so components added to it run their
    /// enable-time code straight away.
    /// </summary>
    static GameObject make(string name, bool active = true, Transform parent = null) { return level_scene.make(name, parent, active: active); }
    /// <summary>
    /// Names are suffixed with their index, for example blip0 to blip3 for a count of 4.
    /// </summary>
    static GameObject[] several(string name, int count) { return Enumerable.Range(0, count).Select(i => make(name + i)).ToArray(); }
    /// <summary>
    /// The curve runs from (0,0) to (1,1), so its value equals the elapsed fraction, which makes
    /// the expected alphas and scales easy to trace.
    /// </summary>
    static AnimationCurve linear { get { return AnimationCurve.Linear(0, 0, 1, 1); } }

    /// <summary>
    /// Turning the object off and on is enough to rerun a component's enable-time code without
    /// rebuilding it.
    /// </summary>
    static void enable_again(Component c)
    {
        c.gameObject.SetActive(false);
        c.gameObject.SetActive(true);
    }

    [Fact]
    public void shop_rows_show_clip_blips_and_prices_and_weapon_locks()
    {
        GameObject[] blips = several("blip", 4);
        GameObject upgrade = make("upgrade");
        Text price = make("price").AddComponent<Text>();
        clip_size_controller row = add<clip_size_controller>("clip_row", c =>
        {
            c.blips = blips;
            c.upgrade_prices = new[] { 0, 0, 100, 200 };
            c.upgrade_price_text = price;
            c.upgrade_btn = upgrade;
        });
        // Blip 0 is skipped, and only blip 1 is expected on. With prices {0,0,100,200} the shown
        // price is "100", which is index 2, one past that level.
        Assert.Equal(new[] { true, false, false }, blips.Skip(1).Select(b => b.activeSelf));
        Assert.Equal(("100", true), (price.text, upgrade.activeSelf));
        PlayerPrefs.SetInt("weapon_1_clipsize", 3);
        enable_again(row);
        // At a saved size of 3, blips 1 to 3 are on. The next price index would be 4, past the end
        // of the array, so the price is blank and the upgrade button is hidden.
        Assert.All(blips.Skip(1), b => Assert.True(b.activeSelf));
        Assert.Equal(("", false), (price.text, upgrade.activeSelf));

        guns[] weapons = new[] { 1, 2 }.Select(n => add<guns>("gun" + n, g =>
        {
            g.this_weapon_no = n;
            g.locked_obj = make("locked" + n);
            g.unlocked_obj = make("unlocked" + n);
        })).ToArray();
        // Weapon 1 is expected unlocked with no saved flag, while weapon 2 stays locked until its
        // weapons_unlocked_2 key is set.
        Assert.Equal((true, false), (weapons[0].unlocked_obj.activeSelf, weapons[1].unlocked_obj.activeSelf));
        PlayerPrefs.SetInt("weapons_unlocked_2", 1);
        enable_again(weapons[1]);
        Assert.Equal((true, false), (weapons[1].unlocked_obj.activeSelf, weapons[1].locked_obj.activeSelf));
    }

    [Fact]
    public void upgrades_are_bought_for_coins_shown_and_refused_without_them()
    {
        PlayerPrefs.SetInt("total_coins", 60);
        GameObject canvas = make("canvas");
        Text coins = add<weapon_selection>("Weapon_Selection", w => w.total_coins_text = w.gameObject.AddComponent<Text>(), canvas.transform).total_coins_text;
        Assert.Equal("60", coins.text);
        GameObject not_enough = make("not_enough", false);
        inventory row = add<inventory>("damage_row", i =>
        {
            i.inventory_name = "damage";
            i.weapon_number = 2;
            i.upgrade_prices = new[] { 0, 0, 50, 80 };
            i.upgrade_price_text = make("price").AddComponent<Text>();
            i.upgrade_btn = make("upgrade");
            i.not_enough_coinobj = not_enough;
            i.bar_image = make("bar").AddComponent<Image>();
        }, canvas.transform);
        // The bar fills in steps of 0.2: level 1 gives 0.2 and level 2 gives 0.4. The price is
        // again read one index past the level.
        Assert.Equal((0.2f, "50"), (row.bar_image.fillAmount, row.upgrade_price_text.text));
        row.upgrade_pressed();
        // 60 coins minus the price of 50 leaves 10, and both the saved total and the label must be
        // updated.
        Assert.Equal((2, 10, "10"), (PlayerPrefs.GetInt("weapon_2_damage"), PlayerPrefs.GetInt("total_coins"), coins.text));
        Assert.Equal((0.4f, "80"), (row.bar_image.fillAmount, row.upgrade_price_text.text));
        row.upgrade_pressed();
        // The next price is 80 and only 10 coins are left, so the press is refused: the not-enough
        // object appears and neither the level nor the coins change.
        Assert.True(not_enough.activeSelf);
        Assert.Equal((2, 10), (PlayerPrefs.GetInt("weapon_2_damage"), PlayerPrefs.GetInt("total_coins")));
    }

    [Fact]
    public void the_clip_hud_shows_the_saved_clip_size_and_a_shot()
    {
        PlayerPrefs.SetInt("weapon_1_clipsize", 4);
        GameObject[] bullets = several("bullet", 7);
        clip_size_manager hud = add<clip_size_manager>("clip_hud", c =>
        {
            c.bullets = bullets;
            c.fired_bullet_anim = make("fired", false);
        });
        // One frame is stepped before any assertion, so the bullets are only expected to be set by
        // the time it has run.
        Host.frame(0.02f);
        // A saved clip size of 4 lights bullets 1 to 4 and leaves 5 and 6 off. Index 0 is skipped.
        Assert.Equal(new[] { true, true, true, true, false, false }, bullets.Skip(1).Select(b => b.activeSelf));
        Assert.False(hud.fired_bullet_anim.activeSelf);
        hud.set_bullet_active(3);
        Assert.True(hud.fired_bullet_anim.activeSelf);
        // Firing with 3 left turns off bullet 4, the last round of the size-4 clip, and starts the
        // fired animation.
        Assert.False(bullets[4].activeSelf);
    }

    [Fact]
    public void level_selection_opens_the_unlocked_levels_of_each_mission_with_a_click()
    {
        PlayerPrefs.SetInt("levels_unlocked", 7);
        // With 7 levels unlocked and five per mission, mission 0 opens all 5, mission 1 opens the
        // remaining 2, and mission 2 opens none.
        foreach ((int mission, int open) in new[] { (0, 5), (1, 2), (2, 0) })
        {
            main_menu_1.mission_no = mission;
            load("main_menu");
            level_selection_locking menu = level_scene.menu;
            Assert.Equal(Enumerable.Range(1, 5).Select(i => i <= open), menu.unlocked_levels.Skip(1).Select(l => l.activeSelf));
            Assert.Equal(Enumerable.Range(1, 5).Select(i => i > open), menu.locked_levels.Skip(1).Select(l => l.activeSelf));
            // Each load is expected to play exactly one clip on the camera's audio source.
            Assert.Single(Camera.main.GetComponent<AudioSource>().played);
        }
    }

    [Fact]
    public void texts_and_sprites_follow_the_language_and_arabic_is_joined_right_to_left()
    {
        Sprite[] flags = Enumerable.Range(0, 6).Select(i => new Sprite()).ToArray();
        language_changer label = add<language_changer>("label", l =>
        {
            l.gameObject.AddComponent<Text>();
            l.gameObject.AddComponent<Image>();
            l.texts = new[] { "zero", "one", "two", "three", "four", "\u0628\u064A\u062A \u0633\u0644\u0627\u0645 12" };
            l.textures = flags;
        });
        // With no language chosen, index 1 is used for both the text and the sprite, and it is
        // written back to PlayerPrefs.
        Assert.Equal(("one", 1), (label.GetComponent<Text>().text, PlayerPrefs.GetInt("language_selected")));
        Assert.Same(flags[1], label.GetComponent<Image>().sprite);
        language_changer.language_number = 5;
        // The static language number is not read again on its own: change_runtime must be called
        // for the Text to be rewritten from texts[5].
        label.change_runtime();
        Assert.Equal("12 \uFEE1\uFEFC\uFEB3 \uFE96\uFEF4\uFE91", label.GetComponent<Text>().text);
        // Vowel marks don't break the joins and stay after their letters; tatweel joins on both sides.
        label.texts[5] = "\u0645\u064F\u062D\u064E\u0645\u0651\u064E\u062F \u0628\u0640";
        label.change_runtime();
        Assert.Equal("\u0640\uFE91 \uFEAA\uFEE4\u0651\u064E\uFEA4\u064E\uFEE3\u064F", label.GetComponent<Text>().text);
    }

    [Fact]
    public void sound_cues_respect_mute_and_queue_one_cue_while_another_plays()
    {
        level(() => level_scene.spawner.enabled = false);
        interactive_sound_player voices = tagged("interactive_sound")[0].GetComponent<interactive_sound_player>();
        AudioSource source = voices.GetComponent<AudioSource>();
        // While muted, cues are dropped, not queued, so nothing plays after sound is turned back
        // on.
        GameManager1.isSoundMute = true;
        voices.play_head_shot();
        voices.play_open_fire();
        Assert.Empty(source.played);
        GameManager1.isSoundMute = false;
        voices.play_open_fire();
        voices.play_shoot_for_head();
        voices.play_try_again();
        // shoot_for_head is asked for while open_fire is playing and waits, yet try_again is
        // expected to play at once.
        Assert.Equal(new[] { "open_fire", "try_again" }, source.played.Select(c => c.name));
        run(1.05f);
        // After just over a second the held cue plays, after the ones that went before it.
        Assert.Equal(new[] { "open_fire", "try_again", "shoot_for_head" }, source.played.Select(c => c.name));
    }

    [Fact]
    public void fades_reach_full_alpha_and_the_image_fade_chains_its_next_objects()
    {
        curve_fadeout fade = add<curve_fadeout>("fade", f =>
        {
            f.gameObject.AddComponent<RawImage>();
            f.curve = linear;
        });
        RawImage raw = fade.GetComponent<RawImage>();
        Host.frame(0.02f);
        // A precision of 1 compares values rounded to one decimal place, so this only pins the
        // alpha near the curve's midpoint.
        Assert.Equal(0.5f, raw.color.a, 1);
        run(1.1f);
        Assert.Equal(1f, raw.color.a, 3);
        enable_again(fade);
        // Re-enabling restarts the fade from zero alpha.
        Assert.Equal(0f, raw.color.a);

        GameObject next = make("next");
        curve_fadeout_image chain = add<curve_fadeout_image>("chain", f =>
        {
            f.gameObject.AddComponent<Image>();
            f.curve = linear;
            f.next_obj = new[] { next };
            f.should_disable = true;
        });
        run(1.1f);
        // With should_disable set, finishing the fade turns the object off and turns on each of
        // its next objects.
        Assert.Equal((false, true), (chain.gameObject.activeSelf, next.activeSelf));
        chain.gameObject.SetActive(true);
        // Re-enabling the chain turns its next objects off again, and its alpha starts at 0.5
        // rather than 0.
        Assert.False(next.activeSelf);
        Assert.Equal(0.5f, chain.GetComponent<Image>().color.a);
        run(1.1f);
        Assert.Equal((false, true), (chain.gameObject.activeSelf, next.activeSelf));
    }

    [Fact]
    public void popups_grow_and_then_show_their_next_objects_in_both_modes()
    {
        GameObject effect = Host.prefab("effect");
        effect.tag = "effect";
        // One popup runs on its curve alone and the other waits on its hit sound. Both are
        // expected to end in the same state.
        popup_scaling[] popups = new[] { false, true }.Select(sound => add<popup_scaling>("popup", p =>
        {
            p.gameObject.AddComponent<AudioSource>();
            p.curve = linear;
            p.next_obj = new[] { make("next") };
            p.initial_scale_factor = 0.5f;
            p.final_scale_factor = 1f;
            p.is_sound_depended = sound;
            p.hit_sound = level_scene.clip("hit", 1f);
            p.sound_end_effect = effect;
        })).ToArray();
        Host.frame(0.02f);
        Assert.All(popups, p => Assert.False(p.next_obj[0].activeSelf));
        // Only the curve-driven popup is checked mid-way, and it still sits at its initial factor
        // of 0.5.
        Assert.Equal(0.5f, popups[0].transform.localScale.x, 2);
        run(1.1f);
        Assert.All(popups, p => Assert.True(p.next_obj[0].activeSelf && p.transform.localScale.x > 0.99f));
        // Exactly one object carries the effect tag once both popups have finished.
        Assert.Single(tagged("effect"));
    }

    [Fact]
    public void timed_effects_scratch_hide_after_their_clip_and_disable_after_their_delay()
    {
        Image fill = make("scratch_fill").AddComponent<Image>();
        scratch_effect scratch = add<scratch_effect>("scratch", s =>
        {
            s.gameObject.AddComponent<Image>();
            s.child_image = fill;
        });
        GameObject fired = make("fired", false);
        // The clip is named fired_anim_1 and is 0.5 s long, so on_enable_anim is expected to hide
        // the object between the 0.3 s and 0.6 s checks.
        fired.AddComponent<Animation>().AddClip(new AnimationClip { length = 0.5f }, "fired_anim_1");
        fired.AddComponent<on_enable_anim>();
        fired.SetActive(true);
        diable_after later = add<diable_after>("later", d => { });
        run(0.3f);
        Assert.Equal(1f, fill.fillAmount);
        Assert.True(fired.activeSelf);
        run(0.3f);
        Assert.False(fired.activeSelf);
        run(0.5f);
        // The delay object is still on at 1.1 s and off by 1.7 s, so its delay falls between those
        // times.
        Assert.True(later.gameObject.activeSelf);
        run(0.6f);
        Assert.False(later.gameObject.activeSelf);
        run(1f);
        // By 2.7 s the scratch has grown to between 2.5 and 3 times its scale.
        Assert.InRange(scratch.transform.localScale.x, 2.5f, 3f);
    }

    [Fact]
    public void object_effects_rotate_scale_particles_unparent_and_stop_the_casing()
    {
        FPSRandomRotateAngle spin = add<FPSRandomRotateAngle>("spin", s => { });
        Vector3 turned = spin.transform.rotation * Vector3.right;
        Assert.NotEqual(Vector3.right, turned);
        // The random turn is only about the forward axis: forward stays put while right changes,
        // and re-enabling picks a new angle.
        Assert.Equal(Vector3.forward, spin.transform.forward);
        enable_again(spin);
        Assert.NotEqual(turned, spin.transform.rotation * Vector3.right);

        ParticleSystem particles = null;
        FPSParticleSystemScaler scaler = add<FPSParticleSystemScaler>("particles", s => particles = make("sparks", true, s.transform).AddComponent<ParticleSystem>());
        Host.frame(0.02f);
        scaler.particlesScale = 2f;
        // Two frames are stepped after the scale changes before the particle values are checked.
        Host.frame(0.02f);
        Host.frame(0.02f);
        Assert.Equal((2f, 10f), (particles.startSize, particles.startSpeed));

        GameObject parent = make("parent");
        remove_parent child = add<remove_parent>("child", c => c.transform.position = new Vector3(1, 0, 0), parent.transform);
        Host.frame(0.02f);
        parent.transform.position = new Vector3(5, 0, 0);
        // After one frame the child has no parent, so moving the old parent leaves it at (1,0,0).
        Assert.Null(child.transform.parent);
        Assert.Equal(new Vector3(1, 0, 0), child.transform.position);

        force_to_rigidbody casing = add<force_to_rigidbody>("casing", c => c.gameObject.AddComponent<Rigidbody>());
        run(1f);
        Vector3 moving = casing.transform.position;
        Assert.True(moving.x > 0);
        run(0.6f);
        Vector3 stopped = casing.transform.position;
        run(1f);
        // By 2.6 s the casing has turned kinematic and stays where it was at 1.6 s.
        Assert.True(casing.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(stopped, casing.transform.position);
    }

    [Fact]
    public void store_links_open_per_platform_and_nowhere_else()
    {
        open_adv_games links = add<open_adv_games>("more_games", o => { });
        Application.platform = RuntimePlatform.WindowsPlayer;
        // output captures what the call logs. The link is built from the id passed in and depends
        // on the running platform.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.other", output(() => links.open_link("com.other")));
        Application.platform = RuntimePlatform.IPhonePlayer;
        Assert.Contains("OpenURL itms-apps://itunes.apple.com/app/id123", output(() => links.open_link("123")));
        Application.platform = RuntimePlatform.LinuxPlayer;
        // On a platform with no store branch, the call opens nothing and logs nothing.
        Assert.Empty(output(() => links.open_link("123")));
    }
}
