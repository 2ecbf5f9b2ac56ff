/*
 * Drives the in-level HUD and the pause, success and failure screens. It shows counts and health,
 * pauses and resumes play through Time.timeScale, and sends loading, sound and ad requests by
 * SendMessage to objects found by tag or linked in the inspector. Mode tracks the screen state: 0
 * while playing, 1 when paused, and 2 from one second after the game ends. When the level ends,
 * game_is_ended runs calculate_scores once; that method computes the coin reward and, on a win,
 * writes coins and unlock progress to PlayerPrefs, and the reward and share buttons later add to
 * those stored coins. Item counts arrive through set_items_gui_values and decide whether the item
 * buttons use an item or open the store.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Linq;

using System.Collections.Generic;

public class InGameGUI : MonoBehaviour
{
	public GameObject[] ingameObjects; 

	/// <summary>
	/// Static, so it keeps counting ad requests across scene reloads for the whole session;
	/// show_ads raises it only when an ads object exists.
	/// </summary>
	public static int ads_counter=0;
	bool is_game_ended;
	bool game_status;
	int soldier_killed;
	int infantry_units_killed;
	int heli_destroyed;
	int total_coins;
	int player_health;
	int level_no;
	
	int failure_rand;

	int total_air_strikes;
	int total_shields;
	int total_medic_packs;

	store_item_controller store_controller;

	[HideInInspector]
	public int Mode;
	/// <summary>
	/// Mode value for normal play; paused_btn_pressed sets 1 and make_game_end_mode sets 2, both as
	/// bare numbers.
	/// </summary>
	public const int normalmode=0;
	[HideInInspector]
	public  int rocket_remaining;
	int shield_value;

	float native_width=1280f;
	float native_height=800f;
	

	public GameObject rocket_launcher_obj;
	
	public int total_level_rockets;
	
	store store_script;
	int last_saved_missile_count;
	
	[HideInInspector]
	public bool should_show_crosshair;
	[HideInInspector]
	public bool red_cross_hair;
	
	[HideInInspector]
	public bool can_fire;

	private bool should_show_rate_us;
	
	int store_random_help_index;
	GameObject ads_obj;

	bool loading;

	//========================steel_buster_Variable Decalration================================


	public GameObject loading_obj;
	public GameObject store_panel;
	public GameObject ingame_penel;
	public GameObject pause_panel;
	public GameObject level_success_panel;
	public GameObject level_fail_panel;
	public GameObject rate_us_panel;
	public GameObject scrath_panel;

	public Text air_strike_count;
	public Text medi_kit_count;

	public Image health_value_count;
	public Text enemies_killed_count;
	public Text armour_value_count;
	public GameObject armour_label;

	public GameObject share_us_panel;
	public GameObject share_added_coins;
	public GameObject doubled_panel;

	public Text double_coins_text;
	public Text game_end_total_coins;
	public Text game_end_enimies_killed_count;
	public Text headshot_count;
	public Text clipsize_count;

		string[] failure_string = {"Losing health too soon?\nGet a med kit and last longer!", "Out of major firepower?\nVisit the armory to get blasting\n at it again!", "Protect yourself from bullets\n with this Kevlar coated armor", "Feeling overwhelmed?\nOrder in the airforce to \n eliminate the resistance"};

	/// <summary>
	/// Static and starting at 1, so the prompt cadence in the check scheduled by game_is_ended
	/// carries across level reloads within a session.
	/// </summary>
	public static int rate_us_iterator = 1;
	/// <summary>
	/// Awake runs before any Start, so Mode and full health are already set when other scripts'
	/// Start methods run.
	/// </summary>
	void Awake(){
		
		Mode=normalmode;

		player_health=100;
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
		Screen.orientation=ScreenOrientation.LandscapeLeft;
	}	
	
	// Use this for initialization

	void Start()
	{
		enemies_killed_count.text="0";

		store_script=this.gameObject.GetComponent<store>();
		 level_no=GameManager.level_no;

		total_level_rockets=enemy_spawner.max_rockets;

		// Found by tag; the item buttons and refresh_values call into this controller, so the
		// scene needs an object with that tag.
		store_controller=GameObject.FindGameObjectWithTag("store_item_controller").GetComponent<store_item_controller>();

		last_saved_missile_count=PlayerPrefs.GetInt("saved_missiles",0);

		can_fire=false;

		// The ads object is optional; every ad call below checks ads_obj for null, and remove_ads
		// searches for it again.
		if(GameObject.FindGameObjectWithTag("ads_obj")!=null){
			ads_obj=GameObject.FindGameObjectWithTag("ads_obj");
		}
		
		red_cross_hair=false;


		// Creates the key with 0 so later reads find it set.
		if(!PlayerPrefs.HasKey("video_watched"))
		{
			PlayerPrefs.SetInt("video_watched",0);
		}


		//===steel_buster_updating starting values gui===

		update_soldier_killed();
		// Zero damage draws a full bar and hides the armour label.
		health_changes(0);

	}

	/// <summary>
	/// Shows the gameplay objects and drops the banner; HideIngameObjects does the reverse, and
	/// each screen change below calls one of the two.
	/// </summary>
	public void ShowIngameObjects ()
	{
		foreach (GameObject go in ingameObjects) {
			go.SetActive (true);
		}
		Hide_Banner ();
	}

	public void HideIngameObjects()
	{
		foreach (GameObject go in ingameObjects) {
			go.SetActive (false);
		}
		Show_Banner ();
		
	}

	public void Show_Banner()
	{
		if (ads_obj!=null) {
			// The banner is requested only when read_date.dev_release is true.
			if(read_date.dev_release)
				ads_obj.SendMessage("show_fb_custom_banner");
		}
	}
	public void Hide_Banner()
	{
		if (ads_obj!=null) {
			ads_obj.SendMessage("dispose_custom_banner");
		}
	}
	// Update is called once per frame

	void Update()
	{
		
	}

	//bullet count update
	public void bullet_count_update(int ammo){
		
		clipsize_count.text=ammo.ToString();
	}
	public void update_soldier_killed()
	{
		enemies_killed_count.text=GameManager.soldier_killed.ToString();
		game_end_enimies_killed_count.text=enemies_killed_count.text;
	}
	/// <summary>
	/// Freezes gameplay by setting timeScale to 0; anything driven by scaled time, including the
	/// Invoke calls in game_is_ended and permit_to_fire, stalls until resume_pressed restores 1.
	/// </summary>
	public void paused_btn_pressed()
	{
		HideIngameObjects();

		ingame_penel.SetActive(false);
		pause_panel.SetActive(true);
		Time.timeScale=0.0f;
		Mode=1;


		// An extra ad is shown from the pause screen only when the stored country matches and
		// main_menu_1.ignore_country is set.
		if(PlayerPrefs.GetString("which_country")=="Pakistan" && main_menu_1.ignore_country)
		{
			Debug.Log("taldemex sending call from pause");
			show_ads ();
		}

		Camera.main.SendMessage("play_click_sound");
	}
	public void resume_pressed()
	{

		ShowIngameObjects();

		Time.timeScale=1.0f;
		Mode=normalmode;
		
		ingame_penel.SetActive(true);
		pause_panel.SetActive(false);
		
		Camera.main.SendMessage("play_click_sound");
	}
	
	public void  restart_btn_pressed()
	{
		HideIngameObjects();

		// timeScale is reset first because it persists into the next scene; leaving from the pause
		// screen would otherwise load a frozen scene.
		Time.timeScale=1.0f;

		loading_obj.SetActive(true);
		loading_obj.SendMessage("start_loading_loaded");
		Camera.main.SendMessage("play_click_sound");
	}

	public void home_btn_pressed()
	{
		HideIngameObjects();

		Time.timeScale=1.0f;
		loading_obj.SetActive(true);
		loading_obj.SendMessage("start_loading","main_menu");
		
		Camera.main.SendMessage("play_click_sound");
	}
	public void rate_us_pressed()
	{
		Application.OpenURL( links.rate_us_link);
		PlayerPrefs.SetInt("rate_us_pressed",1);
		Camera.main.SendMessage("play_click_sound");
	}

	/// <summary>
	/// Advances the shared level number before loading, so the next scene reads level_no+1 from
	/// GameManager; make_weapon_selection is raised for that scene too.
	/// </summary>
	public void next_button_pressed()
	{
		HideIngameObjects();

		Time.timeScale=1.0f;
		level_no=level_no+1;
		GameManager.level_no=level_no;
		
		loading_obj.SetActive(true);
		GameManager1.make_weapon_selection=true;
		loading_obj.SendMessage("start_loading","main_menu");
		
		Camera.main.SendMessage("play_click_sound");
	}

	public void buy_button_pressed(){
		HideIngameObjects();
		store_panel.SetActive(true);
		// Hands the fail panel to the store through set_prev_panel before hiding it.
		store_panel.SendMessage("set_prev_panel",level_fail_panel);
		level_fail_panel.SetActive(false);

		Camera.main.SendMessage("play_click_sound");
	}
	
	/// <summary>
	/// With strikes left, the controller bombards and the request sound plays; DontRequireReceiver
	/// avoids an error if the camera has no handler. With none left, the button opens the store
	/// over the HUD instead. The count comes only from set_items_gui_values.
	/// </summary>
	public void air_strike_pressed(){

		if(total_air_strikes>0){
			store_controller.bombard_enemies();
			Camera.main.SendMessage("play_request_air_strike",SendMessageOptions.DontRequireReceiver);
		}else{

			store_panel.SetActive(true);
			store_panel.SendMessage("set_prev_panel",ingame_penel);
			ingame_penel.SetActive(false);
			HideIngameObjects();
		}
	}

	/// <summary>
	/// Same choice as air_strike_pressed: use a kit when the last count from set_items_gui_values
	/// is above zero, otherwise open the store.
	/// </summary>
	public void medi_kit_pressed(){

		if(total_medic_packs>0){

			store_controller.use_medic_kit();
		}else{
			
			store_panel.SetActive(true);
			store_panel.SendMessage("set_prev_panel",ingame_penel);
			ingame_penel.SetActive(false);
			HideIngameObjects();
		}
	}

	/// <summary>
	/// is_game_ended makes this run once per level, so a later win or loss report is ignored and
	/// the first status decides the outcome. Scores show at once, the prompt check follows after
	/// 0.25 s, and Mode becomes 2 after 1 s, all in scaled time.
	/// </summary>
	public void game_is_ended(bool status)
	{
		if(!is_game_ended)
		{
			is_game_ended=true;
			game_status=status;
			
			calculate_scores();
			Invoke("make_game_end_mode",1.0f);


			Invoke("check_is_heyzap_avail",0.25f);
		}
	}

	public void make_game_end_mode()
	{
		Mode=2;
	}

	/// <summary>
	/// Coin reward: each soldier is worth 3 to 5 coins (Random.Range with int bounds excludes 6),
	/// each humvee 5 and each headshot 10. For example, 10 soldiers at a roll of 4, 2 humvees and 3
	/// headshots give 40+10+30 = 80.
	/// </summary>
	public void calculate_scores()
	{
		HideIngameObjects();

		show_ads ();

		soldier_killed=GameManager.soldier_killed;
		headshot_count.text=GameManager.headshot_count.ToString();

		infantry_units_killed=GameManager.humvee_destroyed;
		heli_destroyed=GameManager.heli_destroyed;

		int rand_coin=UnityEngine.Random.Range(3,6);

		total_coins=(soldier_killed*rand_coin)+(infantry_units_killed*5)+GameManager.headshot_count*10;

		// Only a win banks the coins and advances progress; a loss shows the fail panel without
		// saving anything.
		if(game_status)
		{
			int temp_total_coins=PlayerPrefs.GetInt("total_coins");
			temp_total_coins=temp_total_coins+total_coins;
			PlayerPrefs.SetInt("total_coins",temp_total_coins);

			int levels_unlocked=PlayerPrefs.GetInt("levels_unlocked",1);

			// Progress grows only when the played level is at or beyond the unlocked count, so
			// replaying an earlier level unlocks nothing; for example, 4 unlocked and level 4 won
			// gives 5.
			if(level_no>=levels_unlocked)
			{

				if(levels_unlocked==9) // 10th level
				{
					int availabe_air_strike_count=PlayerPrefs.GetInt("air_strike_count");
					availabe_air_strike_count=availabe_air_strike_count+3;
					PlayerPrefs.SetInt("air_strike_count",availabe_air_strike_count);
				}
				levels_unlocked=levels_unlocked+1;
				PlayerPrefs.SetInt("levels_unlocked",levels_unlocked);
			}


			if(GameObject.FindGameObjectWithTag("interactive_sound")!=null)
			{
				GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_success");
			}
			ingame_penel.SetActive(false);
			pause_panel.SetActive(false);
			scrath_panel.SetActive(false);
			
			level_success_panel.SetActive(true);

			game_end_total_coins.text=total_coins.ToString();
		}
		else
		{

			if(GameObject.FindGameObjectWithTag("interactive_sound")!=null)
			{
				GameObject.FindGameObjectWithTag("interactive_sound").SendMessage("play_fail");
			}
			ingame_penel.SetActive(false);
			pause_panel.SetActive(false);
			scrath_panel.SetActive(false);
			level_fail_panel.SetActive(true);

		}
	}

	/// <summary>
	/// overall_damage counts down from 100 health, and a negative value yields armour. For example,
	/// -20 gives 120, which becomes 20 armour on the label with health capped at 100; 30 gives 70,
	/// a 0.7 fill and no armour. The fill is set from the uncapped value before the clamps below.
	/// </summary>
	public void health_changes(int overall_damage){
		

		player_health=100-overall_damage;

		shield_value=0;
		float health=player_health/100f;
		health_value_count.fillAmount=health;

		if(player_health > 100)
		{
			shield_value=(player_health-100);
			player_health=100;
		}
		if(player_health <0)
		{
			player_health=0;
		}

		if(shield_value>0)
		{
			armour_label.SetActive(true);
			armour_value_count.text=shield_value.ToString();
		}

		else
		{
			armour_label.SetActive(false); // No armor, hide the label.
		}
	}
	
	/// <summary>
	/// Stores the smaller of the saved count and rocket_remaining, so the saved missiles can only
	/// go down here: saved 5 with 3 left stores 3, and with 8 left it keeps 5.
	/// </summary>
	public void check_for_rockets()
	{
		int missiles=PlayerPrefs.GetInt("saved_missiles",0);
		if(rocket_remaining>missiles)
		{
			PlayerPrefs.SetInt("saved_missiles",missiles);
		}
		else
		{
			PlayerPrefs.SetInt("saved_missiles",rocket_remaining);
		}
	}

	/// <summary>
	/// Caches the counts the item buttons test; only air strikes and medic packs have labels.
	/// </summary>
	public void set_items_gui_values(int air_strike_value, int medic_pack_value, int shield_count_value){
		total_air_strikes=air_strike_value;
		total_medic_packs=medic_pack_value;
		total_shields=shield_count_value;

		air_strike_count.text=total_air_strikes.ToString();
		medi_kit_count.text=total_medic_packs.ToString();
	}

	/// <summary>
	/// Reloads the current scene with time running again.
	/// </summary>
	public void start_play()
	{
		Time.timeScale=1.0f;
		Application.LoadLevel(Application.loadedLevel);
	}
	

	public void refresh_values(){
		
		store_controller.calculate_variable_values();
	}
	

	/// <summary>
	/// Enables firing 0.3 s after the coroutine starts; WaitForSeconds uses scaled time, so the
	/// wait does not run out while paused.
	/// </summary>
	public IEnumerator permit_to_fire(){
		yield return new WaitForSeconds(0.3f);
		can_fire=true;
	}
	
	public void show_ads()
	{
		if(ads_obj!=null){
			ads_counter++;
			ads_obj.SendMessage("start_ad");
		}
	}

	/// <summary>
	/// rate_us_iterator goes 2, 3, 4 and so on across calls, so a prompt appears on every third
	/// game end in a session, first at the third (value 4). The rate panel is offered until rating
	/// is pressed, then the share panel until shared; otherwise both stay hidden.
	/// </summary>
	public void check_is_heyzap_avail ()
	{
		rate_us_iterator++;
		
			if(PlayerPrefs.GetInt("rate_us_pressed",0)==0 && rate_us_iterator%3==1 ){

			should_show_rate_us=true;
			rate_us_panel.SetActive(true);
			
		} 
		else if(PlayerPrefs.GetInt("share_us_propmt",0)==0 && rate_us_iterator%3==1 )
		{
			should_show_rate_us=false;
			rate_us_panel.SetActive(false);
			share_us_panel.SetActive(true);
			
		}
		

		else
		{
			
			rate_us_panel.SetActive(false);
			share_us_panel.SetActive(false);
		}
	}

	/// <summary>
	/// Adds the level's coins to the stored total a second time and doubles the shown figure; for
	/// example, 80 earned shows 160. Each further call doubles it again.
	/// </summary>
	public void reward_video_add_coins ()
	{
		int temp_total_coins=PlayerPrefs.GetInt("total_coins");
		temp_total_coins=temp_total_coins+total_coins;
		PlayerPrefs.SetInt("total_coins",temp_total_coins);

		doubled_panel.SetActive(true);
		total_coins=total_coins+total_coins;
		double_coins_text.text=total_coins.ToString();
		game_end_total_coins.text=total_coins.ToString();

	}

	/// <summary>
	/// Adds a flat 100 to both the stored total and the shown reward.
	/// </summary>
	public void share_add_coins()
	{
		int temp_total_coins=PlayerPrefs.GetInt("total_coins");
		temp_total_coins=temp_total_coins+100;
		PlayerPrefs.SetInt("total_coins",temp_total_coins);

		total_coins=total_coins+100;
		game_end_total_coins.text=total_coins.ToString();

	}

	public void share_game()
	{
		// This flag keeps the prompt check from offering the share panel again.
		PlayerPrefs.SetInt("share_us_propmt",1);
		share_add_coins();
		share_us_panel.SetActive(false);
		share_added_coins.SetActive(true);
	}

	public void simple_share()//  non fb share
	{

	}

	public void share_close_btn()
	{
		share_us_panel.SetActive(false);
	}
	public void ok_pressed_doubled()
	{
		doubled_panel.SetActive(false);
	}


	public void ok_pressed_share_added_coins()
	{
		share_us_panel.SetActive(false);
		share_added_coins.SetActive(false);
	}

	public void open_more_games()
	{

	}

	/// <summary>
	/// Looks the ads object up again if it was missing at Start, then forwards the purchase
	/// request.
	/// </summary>
	public void remove_ads()
	{
		Debug.Log("ads_removed");
		if(ads_obj==null)
		{
			ads_obj=GameObject.FindGameObjectWithTag("ads_obj");
		}
		if(ads_obj!=null)
		{
			ads_obj.SendMessage("buy_remove_ads");
		}
	}

	public void facebook()
	{

	}
}
