/*
 * Tests the enemy side of a level: wave and vehicle spawning, soldier damage and death, patrol
 * slot locking, enemy guns and rockets, helicopters, humvees, the golden-bullet kill cam, player
 * bullets and the enemy kill cam. Each test builds the level through scene_test.level, often with
 * a setup action that changes spawner values or adds objects before the scene starts. It then
 * advances frames with Host.frame, run or until and checks tags, GameManager counters and GUI
 * text. Prefabs are retagged so tagged() can count their copies, and several tests disable the
 * spawner so only the objects they make are in play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class enemy_tests : scene_test
{
    /// <summary>
    /// Read through level_scene on every use rather than stored, so it always refers to the spawner
    /// of the level loaded last.
    /// </summary>
    static enemy_spawner spawner { get { return level_scene.spawner; } }

    /// <summary>
    /// Quaternion.LookRotation makes the copy's forward axis point along facing, so Vector3.back
    /// turns it toward negative z.
    /// </summary>
    static GameObject spawn(GameObject prefab, Vector3 at, Vector3 facing)
    {
        return Object.Instantiate(prefab, at, Quaternion.LookRotation(facing));
    }

    [Fact]
    public void waves_spawn_when_no_soldier_is_left_with_helis_and_humvees()
    {
        level(() =>
        {
            // Each array has an entry per index, and index 1 is the one that lines up with the
            // GameManager.level_no of 1 that scene_test sets: 2 waves and 3 humvees.
            spawner.number_of_waves = new[] { 0, 2 };
            spawner.max_number_of_waves = new[] { 0, 2 };
            spawner.number_of_humvees = new[] { 0, 3 };
            // Retagging the prefabs lets tagged() count the helicopters and humvees they spawn.
            spawner.heli_prefab.tag = "heli";
            spawner.humvee_prefab.tag = "humvee";
        });
        until(() => tagged("enemy_soldier").Length == 1);
        // The first soldier of a wave stands at (-10, 0, 45), and the second follows one frame
        // later at (0, 0, 50).
        Assert.Equal(new Vector3(-10, 0, 45), tagged("enemy_soldier")[0].transform.position);
        Host.frame(0.02f);
        Assert.Equal(new Vector3(0, 0, 50), tagged("enemy_soldier")[1].transform.position);
        Host.frame(0.02f);
        // Two frames in, one helicopter and one humvee exist, and the level is not yet marked as
        // having finished its waves.
        Assert.Equal((1, 1, false), (tagged("heli").Length, tagged("humvee").Length, GameManager.waves_completed));
        run(0.5f);
        Assert.Equal(2, tagged("enemy_soldier").Length);
        // Killing both soldiers ends the first wave. After 0.3 s the second and last wave brings
        // two new soldiers, the humvee count reaches the level's 3 and waves_completed turns true.
        foreach (GameObject s in tagged("enemy_soldier")) s.GetComponent<enemy_damage>().damage_is(100f);
        run(0.3f);
        Assert.Equal(2, tagged("enemy_soldier").Length);
        Assert.Equal((1, 3, true), (tagged("heli").Length, tagged("humvee").Length, GameManager.waves_completed));
    }

    [Fact]
    public void invoked_humvees_and_helis_come_10_and_12_seconds_apart()
    {
        level(() =>
        {
            spawner.number_of_waves = new[] { 0, 0 };
            spawner.number_of_humvees = new[] { 0, 2 };
            spawner.number_of_helis = new[] { 0, 2 };
            spawner.heli_prefab.tag = "heli";
            spawner.humvee_prefab.tag = "humvee";
        });
        // Both are started in the same frame. By 12.1 s one humvee (due at 10 s) and one
        // helicopter (due at 12 s) exist. By 24.1 s there are two of each: humvees at 10 and 20 s,
        // helicopters at 12 and 24 s, each capped at the level's count of 2.
        spawner.invoke_humvees();
        spawner.invoke_heli();
        run(9.9f);
        Assert.Equal((0, 0), (tagged("humvee").Length, tagged("heli").Length));
        run(2.2f);
        Assert.Equal((1, 1), (tagged("humvee").Length, tagged("heli").Length));
        run(12f);
        Assert.Equal((2, 2), (tagged("humvee").Length, tagged("heli").Length));
    }

    [Fact]
    public void a_level_without_a_wave_size_or_vehicle_counts_still_spawns_its_waves()
    {
        level(() =>
        {
            // An empty wave-size array and vehicle arrays with no entry at index 1 must not stop
            // the level from spawning at least ten soldiers.
            spawner.max_number_of_waves = new int[0];
            spawner.number_of_helis = spawner.number_of_humvees = new[] { 0 };
        });
        until(() => tagged("enemy_soldier").Length >= 10);
        run(0.5f);
        Assert.Equal(3, enemy_spawner.max_rockets);
    }

    [Fact]
    public void soldiers_take_damage_die_once_and_are_removed()
    {
        level();
        GameObject s = soldier();
        enemy_damage damage = s.GetComponent<enemy_damage>();
        // The two hits total 100.8, yet the test expects the soldier to stay alive until one more
        // point lands.
        damage.damage_is(50.9f);
        damage.damage_is(49.9f);
        Assert.Equal("enemy_soldier", s.tag);
        damage.damage_is(1f);
        // Death retags the soldier, counts one kill and shows it in the GUI, hides its overhead
        // HUD and sets the animator's die flag.
        Assert.Equal(("dead_soldier", 1, "1"), (s.tag, GameManager.soldier_killed, gui.enemies_killed_count.text));
        Assert.False(damage.hud.activeSelf);
        Assert.True(damage.animator.GetBool("die"));
        // A hit on a soldier that is already dead must not count a second kill.
        damage.damage_is(100f);
        Assert.Equal(1, GameManager.soldier_killed);
        // The body must still exist at 4.9 s and be gone by 5.1 s. Unity's object-to-bool
        // conversion reports a destroyed object as false.
        run(4.9f);
        Assert.True(s);
        run(0.2f);
        Assert.False(s);
        GameObject[] others = tagged("enemy_soldier");
        // The barrel-explosion and air-strike death paths each add one kill, bringing the total to
        // 3.
        others[0].GetComponent<enemy_damage>().die_with_barrel_explosion();
        others[1].SendMessage("die_with_air_strike");
        Assert.Equal(3, GameManager.soldier_killed);
    }

    [Fact]
    public void patrol_slots_are_locked_walked_to_and_freed_and_a_hit_hands_over_to_attack()
    {
        level();
        run(0.5f);
        position_distributor slots = tagged("dest_wand")[0].GetComponent<position_distributor>();
        // After half a second, three of the position_distributor's slots are marked locked.
        Assert.Equal(3, slots.pos_free_lock_wand.Count(locked => locked));
        GameObject s = tagged("enemy_soldier")[0];
        NavMeshAgent agent = s.GetComponent<NavMeshAgent>();
        Animator anim = s.GetComponent<Animator>();
        until(() => !agent.hasPath);
        Assert.Equal(0.1f, anim.GetFloat("mover_speed"));
        // The slot the soldier stands on is found as the one within 1 unit of it.
        int held = slots.positions.ToList().FindIndex(p => Vector3.Distance(p.position, s.transform.position) <= 1);
        // Cycling the animator through idle_state and back to walk sends the soldier on a new
        // path. Its old slot must be freed while a new one is locked, so the count stays at 3.
        anim.Play("idle_state");
        Host.frame(0.02f);
        anim.Play("walk");
        Host.frame(0.02f);
        Assert.True(agent.hasPath);
        Assert.False(slots.pos_free_lock_wand[held]);
        Assert.Equal(3, slots.pos_free_lock_wand.Count(locked => locked));

        // A hit followed by the hit and first-reaction states must leave the soldier where it
        // stopped, with movement switched off and attacking switched on.
        s.GetComponent<enemy_damage>().damage_is(10f);
        Vector3 stopped_at = s.transform.position;
        foreach (string state in new[] { "hit_state", "walk", "first_reaction_state", "walk" })
        {
            anim.Play(state);
            Host.frame(0.02f);
        }
        Assert.Equal(stopped_at, s.transform.position);
        Assert.False(s.GetComponent<enemy_movement2>().enabled);
        Assert.True(s.GetComponent<enemy_attacking_1>().enabled);
        s.GetComponent<enemy_damage>().damage_is(100f);
        // Killing the soldier releases its slot, dropping the locked count to 2.
        Assert.Equal(2, slots.pos_free_lock_wand.Count(locked => locked));

        // With every slot locked, asking for a slot and releasing index -1 must neither throw nor
        // free any slot.
        for (int i = 0; i < slots.pos_free_lock_wand.Length; i++) slots.pos_free_lock_wand[i] = true;
        slots.get_random_pos_2(tagged("enemy_soldier")[0].GetComponent<enemy_movement2>(), 0);
        slots.release_wand_pos(-1);
        Assert.All(slots.pos_free_lock_wand, Assert.True);
    }

    /// <summary>
    /// Prefab copies carry an enemy_bullet_mover, so a test can read the target each bullet or
    /// rocket was fired at.
    /// </summary>
    static GameObject projectile(string tag)
    {
        GameObject prefab = Host.prefab(tag);
        prefab.tag = tag;
        prefab.AddComponent<enemy_bullet_mover>();
        return prefab;
    }

    static enemy_weapon_controller weapon(float min_distance, bool has_rocket = false)
    {
        enemy_weapon_controller w = add<enemy_weapon_controller>("weapon", script =>
        {
            script.min_distance = min_distance;
            script.has_rocket = has_rocket;
            script.bullet_prefab = projectile("enemy_bullet");
            script.rocket_prefab = projectile("rocket");
            script.bullet_pos = script.transform;
        });
        // Placed 25 units along z from where its shots land (z = 0). A min_distance of 10
        // therefore keeps it silent, and 30 lets it fire.
        w.transform.position = new Vector3(0, 1.5f, 25);
        return w;
    }

    [Fact]
    public void enemies_fire_at_the_player_once_in_range_and_only_in_normal_mode()
    {
        level(() => spawner.enabled = false);
        enemy_weapon_controller w = weapon(10f);
        run(0.5f);
        Assert.Empty(tagged("enemy_bullet"));
        w.min_distance = 30f;
        run(0.2f);
        GameObject bullet = tagged("enemy_bullet")[0];
        Vector3 target = bullet.GetComponent<enemy_bullet_mover>().target;
        // The shot lands 0 to 3 units along x at z = 0, and the bullet is gone within 0.3 s.
        Assert.InRange(target.x, 0f, 3f);
        Assert.Equal(0f, target.z);
        run(0.3f);
        Assert.False(bullet);
        // Mode 1 is the paused mode set by the pause button. In it no new bullets are fired.
        gui.Mode = 1;
        run(0.5f);
        Assert.Empty(tagged("enemy_bullet"));
    }

    [Fact]
    public void a_rocket_carrier_starts_in_rocket_or_bullet_mode()
    {
        level(() => spawner.enabled = false);
        // Seeding the random generator before the weapon is made fixes its choice: seed 2 gives
        // rocket mode and seed 1 gives bullet mode.
        UnityEngine.Random.InitState(2);
        weapon(100f, true);
        run(0.2f);
        GameObject rocket = tagged("rocket").Single();
        Assert.Empty(tagged("enemy_bullet"));
        Vector3 aim = (rocket.GetComponent<enemy_bullet_mover>().target - rocket.transform.position).normalized;
        // The rocket must face its target, with the cosine between its forward axis and its aim
        // above 0.999.
        Assert.True(Vector3.Dot(aim, rocket.transform.forward) > 0.999f);
        // Loading the level again clears the first weapon and its rocket before the second case.
        level(() => spawner.enabled = false);
        UnityEngine.Random.InitState(1);
        weapon(100f, true);
        run(0.2f);
        Assert.NotEmpty(tagged("enemy_bullet"));
        Assert.Empty(tagged("rocket"));
        // In bullet mode the interactive sound source plays the heavy-fire warning exactly once.
        Assert.Single(tagged("interactive_sound")[0].GetComponent<AudioSource>().played, c => c.name == "under_heavy_fire");
    }

    [Fact]
    public void a_helicopter_flies_to_its_slot_turns_to_the_player_fires_and_dies_once()
    {
        level(() => spawner.enabled = false);
        GameObject heli = spawn(spawner.heli_prefab, new Vector3(-15, 20, 100), Vector3.back);
        // The spawn id is sent as a message, as the spawner would send it.
        heli.SendMessage("my_spawn_id", 0);
        heli_controller script = heli.GetComponent<heli_controller>();
        enemy_weapon_controller gun = script.weapon.GetComponent<enemy_weapon_controller>();
        gun.min_distance = 0f;
        gun.bullet_prefab.tag = "enemy_bullet";
        until(() => tagged("enemy_bullet").Length > 0);
        // By the time it first fires, the helicopter must be within 20 units of (-15, 20, 60) and
        // facing the player.
        Assert.True(Vector3.Distance(heli.transform.position, new Vector3(-15, 20, 60)) < 20);
        Vector3 to_player = (level_scene.player.transform.position - heli.transform.position).normalized;
        Assert.True(Vector3.Dot(to_player, heli.transform.forward) > 0.999f);
        // 24 damage leaves it flying and 1 more (25 in all) brings it down. The extra 5 in the
        // same frame must not count a second destruction.
        script.damage(24);
        Host.frame(0.02f);
        Assert.True(heli);
        script.damage(1);
        script.damage(5);
        Host.frame(0.02f);
        Assert.False(heli);
        Assert.Equal(1, GameManager.heli_destroyed);
    }

    [Fact]
    public void a_humvee_keeps_its_spawn_id_and_counts_once_in_the_score()
    {
        level(() => spawner.enabled = false);
        GameObject humvee = spawn(spawner.humvee_prefab, new Vector3(20, 0, 80), Vector3.back);
        humvee.SendMessage("set_spawn_id", 0);
        humvee_controller script = humvee.GetComponent<humvee_controller>();
        // 49 damage leaves the humvee intact and 1 more (50) destroys it, with the further 10
        // ignored. Ending the game as won then shows 5 coins, the worth of one humvee with no
        // kills.
        script.damage(49);
        Host.frame(0.02f);
        Assert.True(humvee);
        script.damage(1);
        script.damage(10);
        Host.frame(0.02f);
        Assert.False(humvee);
        gui.game_is_ended(true);
        Assert.Equal("5", gui.game_end_total_coins.text);
    }

    [Fact]
    public void the_golden_bullet_kills_its_soldier_counts_a_headshot_and_gives_the_camera_back()
    {
        GameObject golden = null, cam = null;
        level(() =>
        {
            // The kill cam gets a Camera, a 2.9 s animation and a point it returns to. The golden
            // bullet prefab gets a hit sound, an inactive x-ray mesh and blood, all before the
            // level starts.
            GameObject back_to = level_scene.make("lerp_pos", level_scene.player.transform);
            cam = level_scene.make("kill_cam", level_scene.player.transform);
            cam.AddComponent<Camera>();
            cam.AddComponent<Animation>().AddClip(new AnimationClip { length = 2.9f }, "cam_anim1");
            cam.AddComponent<goBack_to_player>().lerp_pos = back_to.transform;
            golden = Host.prefab("golden_bullet");
            golden.AddComponent<AudioSource>();
            golden.AddComponent<bullet_hit_sound>().hit_clip = level_scene.clip("hit", 0.5f);
            golden_effect_controller_xray script = golden.AddComponent<golden_effect_controller_xray>();
            script.xray_mesh = level_scene.make("xray", golden.transform, active: false);
            script.blood = Host.prefab("blood");
            script.cam_object = cam;
        });
        run(0.5f);
        GameObject[] targets = tagged("enemy_soldier");
        NavMeshAgent other = targets[1].GetComponent<NavMeshAgent>();
        Camera camera = cam.GetComponent<Camera>();
        // Two bullets in a row: each shows the skeleton only at its x-ray stage.
        for (int i = 0; i < 2; i++)
        {
            GameObject target = targets[i];
            // The kill cam starts away from the player, where its animation would take it.
            cam.transform.position = new Vector3(0, 3, -5);
            GameObject bullet = Object.Instantiate(golden, level_scene.player.transform.position, Quaternion.identity);
            AudioSource hit = bullet.GetComponent<AudioSource>();
            // Creating the golden bullet sets the shared flag, slows time to 0.005 and removes
            // layer 8 from the camera mask. -1 ^ 1 << 8 is every bit but 256, which equals -257.
            Assert.Equal((true, 0.005f, -1 ^ 1 << 8), (golden_effect_controller_xray.is_golden_bullet, Time.timeScale, camera.cullingMask));
            golden_effect_controller_xray flight = bullet.GetComponent<golden_effect_controller_xray>();
            flight.set_final_target(target.transform.position);
            flight.set_final_gb(target);
            // The freeze message stops the target's animator, so the bullet flies at a still
            // target.
            target.SendMessage("golden_shot_stop_navmesh_agent", SendMessageOptions.DontRequireReceiver);
            Assert.Equal(0f, target.GetComponent<Animator>().speed);
            flight.start_moving();
            GameObject xray = bullet.transform.Find("xray").gameObject;
            until(() => xray.activeSelf);
            // While the x-ray mesh is shown, the camera draws every layer (mask -1).
            Assert.Equal(-1, camera.cullingMask);
            until(() => !golden_effect_controller_xray.is_golden_bullet);
            // When the flag clears, the target is dead, one more headshot is counted, time runs at
            // 1 again, the mask is back to -257 and the camera sits on its return point.
            Assert.Equal(("dead_soldier", i + 1, 1f), (target.tag, GameManager.headshot_count, Time.timeScale));
            Assert.Equal(-1 ^ 1 << 8, camera.cullingMask);
            Assert.Equal(cam.GetComponent<goBack_to_player>().lerp_pos.position, cam.transform.position);
            Assert.Contains(tagged("interactive_sound")[0].GetComponent<AudioSource>().played, c => c.name == "head_shot");
            // The bullet plays its hit clip once and is destroyed.
            Assert.Single(hit.played);
            Assert.False(bullet);
            // Waits for the second soldier to stop walking before it is shot.
            if (i == 0) until(() => !other.hasPath);
        }
    }

    [Fact]
    public void a_player_bullet_damages_the_soldier_it_hits_and_other_hits_only_remove_it()
    {
        level();
        GameObject s = soldier();
        level_scene.shoot(s);
        run(0.1f);
        // After the shot, 49 damage leaves the soldier standing and 1 more kills it, which the
        // damage test shows would not happen from 50 alone.
        s.GetComponent<enemy_damage>().damage_is(49f);
        Assert.Equal("enemy_soldier", s.tag);
        s.GetComponent<enemy_damage>().damage_is(1f);
        Assert.Equal("dead_soldier", s.tag);
        level_scene.bullet_prefab.tag = "bullet";
        // A bullet that hits anything but a soldier disappears within 0.1 s and adds no kill.
        level_scene.shoot(level_scene.player);
        Assert.Single(tagged("bullet"));
        run(0.1f);
        Assert.Empty(tagged("bullet"));
        Assert.Equal(1, GameManager.soldier_killed);
    }

    [Fact]
    public void an_enemy_kill_cam_slows_time_takes_the_look_and_then_loses_the_level()
    {
        level(() =>
        {
            GameObject fade = level_scene.make("fade", gui.transform, active: false);
            fade.AddComponent<UnityEngine.UI.Image>();
            curve_fadeout_image fader = fade.AddComponent<curve_fadeout_image>();
            // A linear fade curve and an empty list of follow-on objects give the fade a known
            // run.
            fader.curve = AnimationCurve.Linear(0, 0, 1, 1);
            fader.next_obj = new GameObject[0];
            level_scene.player.AddComponent<enemy_effect_controller>().fade_in_object = fade;
        });
        GameObject s = soldier();
        Animation anim = level_scene.make("model", s.transform).AddComponent<Animation>();
        // The effect slows time to 0.2 and disables the player's mouse look. The fail panel must
        // stay hidden after 0.3 s and appear only later, with the soldier in its killing animation
        // and no object tagged gun left.
        level_scene.player.GetComponent<enemy_effect_controller>().start_the_effect(anim);
        Assert.Equal(0.2f, Time.timeScale);
        Assert.False(level_scene.player.GetComponent<MouseLook>().enabled);
        run(0.3f);
        Assert.False(gui.level_fail_panel.activeSelf);
        until(() => gui.level_fail_panel.activeSelf);
        Assert.True(s.GetComponent<Animator>().GetBool("killing"));
        Assert.Empty(tagged("gun"));
    }
}
