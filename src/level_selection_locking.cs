/*
 * On enable, shows an unlocked or locked marker for each level slot of the selected mission, based
 * on the global count of unlocked levels.
 */
using UnityEngine;

public class level_selection_locking : MonoBehaviour {

	int mission_selected;
	public GameObject[] unlocked_levels;
	public GameObject[] locked_levels;

	int levels_unlocked=1;
	void OnEnable () {

		levels_unlocked=PlayerPrefs.GetInt("levels_unlocked",1);
		mission_selected=main_menu_1.mission_no;

		int local_unlocked;
		
		// With 10 levels per mission and 23 unlocked, mission 2 gets 3 open slots, mission 1 gets
		// all of them (local becomes 23) and mission 3 gets none.
		if(levels_unlocked/mission_sel_locking.levels_in_mission==mission_selected){
			local_unlocked=levels_unlocked%mission_sel_locking.levels_in_mission;		
		}
		else if(levels_unlocked/mission_sel_locking.levels_in_mission < mission_selected){
			local_unlocked=0;
		}
		else{
			local_unlocked=levels_unlocked;
		}

		// Slots count from 1, so both arrays need levels_in_mission+1 elements; for each slot
		// exactly one of the two objects is active.
		for(int i=1; i <=mission_sel_locking.levels_in_mission; i++){

			if( i <= local_unlocked ){
				unlocked_levels[i].SetActive(true);
			}else{
				unlocked_levels[i].SetActive(false);
			}

			if( i > local_unlocked ){
				locked_levels[i].SetActive(true);
			}else{
				locked_levels[i].SetActive(false);
			}
		}

		Camera.main.SendMessage("play_click_sound");
	}
}
