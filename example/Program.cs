// Does the host's part that Unity would: builds the level scene and the main menu with the game's own scripts
// and their inspector values, then plays a level to its end. Art and sound are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// The static fields keep what the last build and build_menu made, so Main can reach the HUD, the
/// player and the menu once a scene has loaded; each new load of a scene overwrites them.
/// </summary>
public static class level_scene
{
    public static InGameGUI gui;
    public static enemy_spawner spawner;
    public static GameObject player;
    public static GameObject main_camera;
    public static GameObject bullet_prefab;
    public static level_selection_locking menu;

    public static void register()
    {
        // links.rate_us_link appends Application.identifier to its store address, so the
        // identifier set here ends up in that link.
        Application.platform = RuntimePlatform.Android;
        Application.identifier = "com.program.shooter";
        Host.layers["skeleton"] = 8;
        Host.register_scene("level", build);
        Host.register_scene("main_menu", build_menu);
    }

    public static AudioClip clip(string name, float seconds)
    {
        // The sample count is seconds times the 44100 Hz rate, truncated: 0.1 s gives 4410 samples
        // and 2 s gives 88200, all in one channel.
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    public static GameObject make(string name, Transform parent = null, string tag = "Untagged", bool active = true)
    {
        // SetActive comes after parenting, so active: false turns off only this object's own flag;
        // an object made under an inactive parent still has activeSelf true.
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static Text text(string name, GameObject parent)
    {
        return make(name, parent.transform).AddComponent<Text>();
    }

    static Transform[] points(string name, string tag, params Vector3[] at)
    {
        // The holder carries the tag, and each point is an untagged child named name_index at a
        // world position; only the point transforms are returned, so two positions for
        // "heli_start" give heli_start_0 and heli_start_1.
        GameObject holder = make(name, null, tag);
        return at.Select((p, i) => { Transform t = make(name + "_" + i, holder.transform).transform; t.position = p; return t; }).ToArray();
    }

    static GameObject make_camera(Transform parent)
    {
        // click_sound plays through GetComponent<AudioSource>() on its own object, so the
        // AudioSource must sit on the camera beside it.
        GameObject cam = make("Main Camera", parent, "MainCamera");
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>();
        cam.AddComponent<click_sound>().click_clip = clip("click", 0.1f);
        return cam;
    }

    public static void build()
    {
        // GameManager, store, store_item_controller and enemy_attacking_1 all find the HUD by the
        // tag ingamegui, so this tag is what connects them to gui.
        GameObject hud = make("InGameGUI", null, "ingamegui");
        gui = hud.AddComponent<InGameGUI>();
        gui.ingameObjects = new[] { make("controls", hud.transform), make("crosshair", hud.transform) };
        gui.ingame_penel = make("ingame_panel", hud.transform);
        // The end panels must start inactive: Main's loop stops as soon as the success or fail
        // panel is active, then reads which one it is to report the result.
        gui.pause_panel = make("pause_panel", hud.transform, active: false);
        gui.level_success_panel = make("level_success_panel", hud.transform, active: false);
        gui.level_fail_panel = make("level_fail_panel", hud.transform, active: false);
        gui.rate_us_panel = make("rate_us_panel", hud.transform, active: false);
        gui.share_us_panel = make("share_us_panel", hud.transform, active: false);
        gui.share_added_coins = make("share_added_coins", hud.transform, active: false);
        gui.doubled_panel = make("doubled_panel", hud.transform, active: false);
        gui.scrath_panel = make("scratch_panel", hud.transform);
        gui.store_panel = make("store_panel", hud.transform, active: false);
        gui.store_panel.AddComponent<store>();
        gui.loading_obj = make("loading", hud.transform, active: false);
        gui.loading_obj.AddComponent<loading_screen>();
        gui.rocket_launcher_obj = make("rocket_launcher", gui.ingame_penel.transform);
        gui.air_strike_count = text("air_strike_count", gui.ingame_penel);
        gui.medi_kit_count = text("medi_kit_count", gui.ingame_penel);
        gui.health_value_count = make("health_bar", gui.ingame_penel.transform).AddComponent<Image>();
        gui.enemies_killed_count = text("enemies_killed_count", gui.ingame_penel);
        gui.clipsize_count = text("clipsize_count", gui.ingame_penel);
        gui.armour_label = make("armour_label", gui.ingame_penel.transform);
        gui.armour_value_count = text("armour_value_count", gui.armour_label);
        gui.game_end_total_coins = text("game_end_total_coins", gui.level_success_panel);
        gui.game_end_enimies_killed_count = text("game_end_enimies_killed_count", gui.level_success_panel);
        gui.headshot_count = text("headshot_count", gui.level_success_panel);
        gui.double_coins_text = text("double_coins_text", gui.doubled_panel);

        make("store_item_controller", null, "store_item_controller").AddComponent<store_item_controller>();
        make("ads", null, "ads_obj").AddComponent<ad_service>();

        GameObject sound = make("interactive_sound");
        sound.AddComponent<AudioSource>();
        interactive_sound_player voices = sound.AddComponent<interactive_sound_player>();
        voices.wave_sounds = new[] { clip("wave", 2f) };
        voices.you_are_spotted = new[] { clip("spotted", 1f) };
        voices.golden_bullet = new[] { clip("golden_bullet", 1f) };
        voices.enemy_die_sound = clip("enemy_die", 0.5f);
        voices.head_shot = clip("head_shot", 1f);
        voices.success_music = clip("success", 3f);
        voices.fail_music = clip("fail", 3f);
        voices.open_fire = clip("open_fire", 1f);
        voices.shoot_for_head = clip("shoot_for_head", 1.5f);
        voices.try_again = clip("try_again", 1f);
        voices.request_air_support = clip("request_air_support", 2f);
        voices.under_heavy_fire = clip("under_heavy_fire", 2f);
        voices.you_not_forjob = clip("you_not_forjob", 1.5f);

        GameObject manager = make("GameManager");
        manager.AddComponent<GameManager>();
        // 50 replaces the field's default of 10, as an inspector value would.
        manager.AddComponent<bullet_manager>().bullet_damage_capacity = 50f;

        player = make("Player", null, "Player");
        player.transform.position = new Vector3(0, 1.5f, 0);
        player.AddComponent<MouseLook>();
        GameObject gun = make("gun", player.transform, "gun");
        gun.AddComponent<Gun>();
        player.AddComponent<player_gun>().gun_obj = gun;
        main_camera = make_camera(player.transform);

        make("env", null, "env").AddComponent<array_start_pos>().array_enemy_pos =
            points("enemy_start", "Untagged", new Vector3(-10, 0, 45), new Vector3(0, 0, 50), new Vector3(10, 0, 45));
        make("humvee_spawn", null, "humvee_spawn_pos").AddComponent<class_of_trans>().trasn =
            points("humvee_start", "Untagged", new Vector3(20, 0, 80));
        make("heli_spawn", null, "heli_spawn_pos").AddComponent<class_of_trans>().trasn =
            points("heli_start", "Untagged", new Vector3(-40, 30, 150), new Vector3(40, 30, 150));
        make("heli_dest", null, "heli_dest_pos").AddComponent<class_of_trans>().trasn =
            points("heli_slot", "Untagged", new Vector3(-15, 20, 60), new Vector3(15, 20, 60));
        // Six patrol slots: x = 6i - 15 gives -15, -9, -3, 3, 9, 15, and z = 25 + (i % 2) * 5
        // alternates 25 and 30. The engine's scene load wakes objects after build returns, and
        // Awake sizes pos_free_lock_wand from positions, so positions must be set within build.
        make("dest_wand", null, "dest_wand").AddComponent<position_distributor>().positions =
            points("patrol", "Untagged", Enumerable.Range(0, 6).Select(i => new Vector3(i * 6 - 15, 0, 25 + i % 2 * 5)).ToArray());

        bullet_prefab = Host.prefab("bullet");
        // The bullet template gets its mover here; shoot copies it with Instantiate, so every shot
        // carries its own simple_bullet_mover.
        bullet_prefab.AddComponent<simple_bullet_mover>();
        GameObject enemy_bullet = Host.prefab("enemy_bullet");
        enemy_bullet.AddComponent<enemy_bullet_mover>();

        GameObject soldier = Host.prefab("soldier");
        soldier.tag = "enemy_soldier";
        Animator animator = soldier.AddComponent<Animator>();
        // The controller's default: a soldier spawns walking, not standing.
        animator.SetFloat("mover_speed", 0.2f);
        soldier.AddComponent<NavMeshAgent>();
        soldier.AddComponent<Collider>();
        enemy_damage damage = soldier.AddComponent<enemy_damage>();
        // hud and animator point inside the soldier, so each spawned copy gets references to its
        // own child and Animator, while the three effect prefabs sit outside it and stay shared.
        damage.hud = make("hud", soldier.transform);
        damage.blood_prefab = Host.prefab("blood");
        damage.explosion_prefeb = Host.prefab("explosion");
        damage.barrel_explosion = Host.prefab("barrel_explosion");
        damage.animator = animator;
        soldier.AddComponent<enemy_properties>();
        soldier.AddComponent<enemy_movement2>().anim_controller = animator;
        enemy_attacking_1 attack = soldier.AddComponent<enemy_attacking_1>();
        attack.anim_controller = animator;
        // Off until enemy_movement2 hands over: while disabled it gets no Update or OnEnable, but
        // Awake still runs and caches the NavMeshAgent that stop_movement uses.
        attack.enabled = false;

        GameObject heli = Host.prefab("heli");
        heli_controller heli_script = heli.AddComponent<heli_controller>();
        heli_script.weapon = make("heli_gun", heli.transform);
        // The gun is a child of the heli, so in each copy weapon and bullet_pos point at that
        // copy's own gun, while enemy_bullet, outside the tree, stays one template for every heli.
        enemy_weapon_controller heli_gun = heli_script.weapon.AddComponent<enemy_weapon_controller>();
        heli_gun.min_distance = 100f;
        heli_gun.bullet_prefab = enemy_bullet;
        heli_gun.bullet_pos = heli_script.weapon.transform;
        GameObject humvee = Host.prefab("humvee");
        humvee.AddComponent<humvee_controller>();

        spawner = make("enemy_spawner").AddComponent<enemy_spawner>();
        spawner.number_of_waves = new[] { 0, 2, 3 };
        spawner.max_number_of_waves = new[] { 0, 3, 4 };
        spawner.number_of_helis = new[] { 0, 1, 1 };
        spawner.number_of_humvees = new[] { 0, 1, 2 };
        spawner.enemy_soldier_prefab = soldier;
        spawner.heli_prefab = heli;
        spawner.humvee_prefab = humvee;
    }

    public static void build_menu()
    {
        make_camera(null);
        GameObject levels = make("level_selection");
        menu = levels.AddComponent<level_selection_locking>();
        // Six entries each, numbered 0 to 5; Main's report checks only unlocked entries 1 to 5.
        menu.unlocked_levels = Enumerable.Range(0, 6).Select(i => make("unlocked_" + i, levels.transform)).ToArray();
        menu.locked_levels = Enumerable.Range(0, 6).Select(i => make("locked_" + i, levels.transform)).ToArray();
    }

    // Fires one of the player's bullets at the target, as the gun does.
    public static void shoot(GameObject target)
    {
        // A fresh copy of the bullet template starts at the player's position with no rotation;
        // the target's position is read once, at firing.
        simple_bullet_mover bullet = UnityEngine.Object.Instantiate(bullet_prefab, player.transform.position, Quaternion.identity).GetComponent<simple_bullet_mover>();
        bullet.set_final_target(target.transform.position);
        bullet.set_final_gb(target);
    }

    public static void Main()
    {
        // level_no is set before the load, and GameManager's Awake resets only the kill counters
        // and wave flag, so level 1 carries into the scene.
        register();
        GameManager.level_no = 1;
        Application.LoadLevel("level");
        int wave = 0;
        bool in_wave = false;
        string kills = "0";
        float next_shot = 0f;
        // At most ten minutes of play.
        for (int frame = 0; frame < 18000 && !(gui && (gui.level_success_panel.activeSelf || gui.level_fail_panel.activeSelf)); frame++)
        {
            // Each step is 1/30 s of unscaled time; the engine adds that times the time scale to
            // Time.time, so the 0.3 s spacing of shots stretches while time is slowed.
            Host.frame(1f / 30f);
            GameObject[] soldiers = GameObject.FindGameObjectsWithTag("enemy_soldier");
            // A wave is counted when the soldier count goes from zero to above zero; if the next
            // wave arrives before the last soldier dies, the two are printed as one.
            if (soldiers.Length > 0 && !in_wave)
            {
                Console.WriteLine("wave " + (++wave) + " comes in");
            }
            in_wave = soldiers.Length > 0;
            // Prints only when the HUD's kill text differs from the last printed value, which
            // starts as "0".
            if (gui.enemies_killed_count.text != kills)
            {
                kills = gui.enemies_killed_count.text;
                Console.WriteLine("kills: " + kills);
            }
            // Every 0.3 s of game time one bullet goes at soldiers[0], whichever soldier the tag
            // search returns first.
            if (soldiers.Length > 0 && Time.time >= next_shot)
            {
                next_shot = Time.time + 0.3f;
                shoot(soldiers[0]);
            }
        }
        // If the frame limit ran out with neither panel active, this also prints level failed.
        Console.WriteLine(gui.level_success_panel.activeSelf ? "level complete" : "level failed");
        Console.WriteLine("enemies killed: " + gui.game_end_enimies_killed_count.text + ", headshots: " + gui.headshot_count.text
            + ", humvees: " + GameManager.humvee_destroyed);
        Console.WriteLine("coins won: " + gui.game_end_total_coins.text + ", coins saved: " + PlayerPrefs.GetInt("total_coins"));
        Console.WriteLine("levels unlocked: " + PlayerPrefs.GetInt("levels_unlocked"));
        // 45 frames of 1/30 s let a second and a half of unscaled time pass before Next is
        // pressed.
        for (int i = 0; i < 45; i++) Host.frame(1f / 30f);
        gui.next_button_pressed();
        // menu is set only when build_menu runs, so the scene asked for by Next must load during
        // this frame before menu is read.
        Host.frame(1f / 30f);
        Console.WriteLine("main menu, level " + GameManager.level_no + " selected; open levels: "
            + string.Join(" ", Enumerable.Range(1, 5).Where(i => menu.unlocked_levels[i].activeSelf)));
    }
}
