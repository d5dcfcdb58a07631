/*
 * Drives the intro scene. Awake copies saved player progress, settings and counters from
 * PlayerPrefs into the static Global fields. Start seeds defaults on a first launch and sends a
 * LogIn message to the gpgs object. After a 2.5-second hold, Update fades a black overlay out in
 * 0.1 steps, hides the logo box, sets Global.intro_finish and then blinks the tap prompt every
 * half second. LobbyStart loads the lobby only once that flag is set, so the order is load, seed,
 * fade, finish, then tap.
 */
using UnityEngine;
using UnityEngine.UI;
using IgaworksUnityAOS;


public class IntroManager : MonoBehaviour {
	/// <summary>
	/// Seconds of Time.deltaTime gathered since the last fade step; it is reset to 0 after each
	/// step so the overlay changes at most once per 0.1 s of play time.
	/// </summary>
	private float times = 0;
	/// <summary>
	/// Absolute Time.time at which the fade may begin, set in Start as the start time plus
	/// TimeLeft.
	/// </summary>
	private float nextTime;
	public GameObject gpgs; 
	private string firstLogin;

	public GameObject BI_box;
	public GameObject TapBtn;
	/// <summary>
	/// Absolute time of the next prompt toggle; it starts at 0, so the first toggle happens on the
	/// first frame after the intro finishes.
	/// </summary>
	private float BnextTime;
	/// <summary>
	/// Mirrors whether TapBtn is currently active so each toggle flips it to the other state.
	/// </summary>
	private bool btnOn = true;
	public Image fade;
	/// <summary>
	/// Current alpha of the black overlay, from 1 (opaque) down to 0 or just below.
	/// </summary>
	private float fades = 1;
	/// <summary>
	/// Hold time before fading, e.g. a Start at Time.time 0.3 gives nextTime 2.8.
	/// </summary>
	private float TimeLeft = 2.5f;
	private float BTimeLeft = 2.5f;

	void Awake(){
		
		// Every missing string key falls back to "N/A", but first_login falls back to "Y", the
		// stage keys to "1" and the sound flag to "N". On a fresh install Start therefore sees "Y"
		// and seeds real values. Awake runs before Start, so these fields are filled before Start
		// tests first_login.
		Global.u_id = PlayerPrefs.GetString ("u_id", "N/A");
		Global.u_name = PlayerPrefs.GetString ("u_name", "N/A");
		Global.u_score = PlayerPrefs.GetString ("u_score", "N/A");
		Global.u_gold = PlayerPrefs.GetString ("u_gold", "N/A");
		Global.u_jewely = PlayerPrefs.GetString ("u_jewely", "N/A");
		Global.u_char01_sel = PlayerPrefs.GetString ("u_char01_sel", "N/A");
		Global.u_char02_sel = PlayerPrefs.GetString ("u_char02_sel", "N/A");
		Global.u_char01_lock = PlayerPrefs.GetString ("u_char01_lock", "N/A");
		Global.u_char02_lock = PlayerPrefs.GetString ("u_char02_lock", "N/A");
		Global.u_char03_lock = PlayerPrefs.GetString ("u_char03_lock", "N/A");
		Global.u_char04_lock = PlayerPrefs.GetString ("u_char04_lock", "N/A");
		Global.u_char01_lv = PlayerPrefs.GetString ("u_char01_lv", "N/A");
		Global.u_char02_lv = PlayerPrefs.GetString ("u_char02_lv", "N/A");
		Global.u_char03_lv = PlayerPrefs.GetString ("u_char03_lv", "N/A");
		Global.u_char04_lv = PlayerPrefs.GetString ("u_char04_lv", "N/A");
		Global.u_char01_up = PlayerPrefs.GetString ("u_char01_up", "N/A");
		Global.u_char02_up = PlayerPrefs.GetString ("u_char02_up", "N/A");
		Global.u_char03_up = PlayerPrefs.GetString ("u_char03_up", "N/A");
		Global.u_char04_up = PlayerPrefs.GetString ("u_char04_up", "N/A");
		Global.u_life_level = PlayerPrefs.GetString ("u_life_lv", "N/A");
		Global.u_charge_level = PlayerPrefs.GetString ("u_charge_lv", "N/A");
		Global.u_item01 = PlayerPrefs.GetString ("u_item01", "N/A");
		Global.u_item02 = PlayerPrefs.GetString ("u_item02", "N/A");
		Global.first_login = PlayerPrefs.GetString ("first_login", "Y");
		Global.TotalSoundMute = PlayerPrefs.GetString ("TotalSoundMute", "N");
		Global.u_stage_unlock = PlayerPrefs.GetString ("u_stage_unlock", "1");
		Global.u_stage_select = PlayerPrefs.GetString ("u_stage_select", "1");


		Global.myrecord_playtime = PlayerPrefs.GetString ("myrecord_playtime", "0");
		Global.myrecord_play = PlayerPrefs.GetString ("myrecord_play", "0");
		Global.myrecord_gold = PlayerPrefs.GetString ("myrecord_gold", "0");
		Global.myrecord_score = PlayerPrefs.GetString ("myrecord_score", "0");

		// Integer counters default to 0 when the key is absent.
		Global.Gold_VAD_T = PlayerPrefs.GetInt ("Gold_VAD_T", 0);
		Global.Item_VAD_T = PlayerPrefs.GetInt ("Item_VAD_T", 0);
		Global.Result_AD_T = PlayerPrefs.GetInt ("Result_AD_T", 0);
		Global.Resume_AD_T = PlayerPrefs.GetInt ("Resume_AD_T", 0);
		Global.Quit_AD_T = PlayerPrefs.GetInt ("Quit_AD_T", 0);


		Global.IGA_PlayGame1 = PlayerPrefs.GetInt ("IGA_PlayGame1", 0);
		Global.IGA_PlayGame2 = PlayerPrefs.GetInt ("IGA_PlayGame2", 0);
		Global.IGA_PlayGame3 = PlayerPrefs.GetInt ("IGA_PlayGame3", 0);
		Global.IGA_PlayGame4 = PlayerPrefs.GetInt ("IGA_PlayGame4", 0);
		Global.IGA_Gold_Tag = PlayerPrefs.GetInt ("IGA_Gold_Tag", 0);
		Global.IGA_Gold_X2 = PlayerPrefs.GetInt ("IGA_Gold_X2", 0);
		Global.IGA_AD_CHAR1 = PlayerPrefs.GetInt ("IGA_AD_CHAR1", 0);
		Global.IGA_AD_Life = PlayerPrefs.GetInt ("IGA_AD_Life", 0);
		Global.IGA_AD_Recovery = PlayerPrefs.GetInt ("IGA_AD_Recovery", 0);
		Global.IGA_AD_Tag = PlayerPrefs.GetInt ("IGA_AD_Tag", 0);
		Global.IGA_AD_X2 = PlayerPrefs.GetInt ("IGA_AD_X2", 0);
		Global.IGA_AD_Gold = PlayerPrefs.GetInt ("IGA_AD_Gold", 0);
		Global.IGA_AD_Banner = PlayerPrefs.GetInt ("IGA_AD_Banner", 0);
		Global.IGA_Share = PlayerPrefs.GetInt ("IGA_Share", 0);


		Global.IGA_Char1_LV = PlayerPrefs.GetInt ("IGA_Char1_LV", 0);
		Global.IGA_Char1_RE = PlayerPrefs.GetInt ("IGA_Char1_RE", 0);
		Global.IGA_Char2_LV = PlayerPrefs.GetInt ("IGA_Char2_LV", 0);
		Global.IGA_Char2_RE = PlayerPrefs.GetInt ("IGA_Char2_RE", 0);
		Global.IGA_Char3_LV = PlayerPrefs.GetInt ("IGA_Char3_LV", 0);
		Global.IGA_Char3_RE = PlayerPrefs.GetInt ("IGA_Char3_RE", 0);
		Global.IGA_Char4_LV = PlayerPrefs.GetInt ("IGA_Char4_LV", 0);
		Global.IGA_Char4_RE = PlayerPrefs.GetInt ("IGA_Char4_RE", 0);



	}

	/// <summary>
	/// Writes the starting profile: 2000 gold, first character selected and unlocked, the other
	/// three locked, every level at 1, all records and counters at 0. It then re-reads every key
	/// into Global exactly as Awake does, so Global matches what was just stored without reloading
	/// the scene.
	/// </summary>
	void SaveData () {
		PlayerPrefs.SetString("u_id", "admin");
		PlayerPrefs.SetString("u_name", "관리자");
		PlayerPrefs.SetString("u_score", "0");
		PlayerPrefs.SetString("u_gold", "2000");
		PlayerPrefs.SetString("u_jewely", "0");
		PlayerPrefs.SetString("u_char01_sel", "1");
		PlayerPrefs.SetString("u_char02_sel", "0");
		PlayerPrefs.SetString("u_char01_lock", "N");
		PlayerPrefs.SetString("u_char02_lock", "Y");
		PlayerPrefs.SetString("u_char03_lock", "Y");
		PlayerPrefs.SetString("u_char04_lock", "Y");
		PlayerPrefs.SetString("u_char01_lv", "1");
		PlayerPrefs.SetString("u_char02_lv", "1");
		PlayerPrefs.SetString("u_char03_lv", "1");
		PlayerPrefs.SetString("u_char04_lv", "1");
		PlayerPrefs.SetString("u_char01_up", "1");
		PlayerPrefs.SetString("u_char02_up", "1");
		PlayerPrefs.SetString("u_char03_up", "1");
		PlayerPrefs.SetString("u_char04_up", "1");
		PlayerPrefs.SetString("u_life_lv", "1");
		PlayerPrefs.SetString("u_charge_lv", "1");
		PlayerPrefs.SetString("u_item01", "0");
		PlayerPrefs.SetString("u_item02", "0");
		// Stored as "N" so that the next launch reads "N" in Awake and skips this seeding.
		PlayerPrefs.SetString("first_login", "N");
		PlayerPrefs.SetString("TotalSoundMute", "N");
		PlayerPrefs.SetString("u_stage_unlock", "1");
		PlayerPrefs.SetString("u_stage_select", "1");


		PlayerPrefs.SetString("myrecord_playtime", "0");
		PlayerPrefs.SetString("myrecord_play", "0");
		PlayerPrefs.SetString("myrecord_gold", "0");
		PlayerPrefs.SetString("myrecord_score", "0");

		PlayerPrefs.SetInt ("Gold_VAD_T", 0);
		PlayerPrefs.SetInt ("Item_VAD_T", 0);
		PlayerPrefs.SetInt ("Result_AD_T", 0);
		PlayerPrefs.SetInt ("Resume_AD_T", 0);
		PlayerPrefs.SetInt ("Quit_AD_T", 0);

		PlayerPrefs.SetInt ("IGA_PlayGame1", 0);
		PlayerPrefs.SetInt ("IGA_PlayGame2", 0);
		PlayerPrefs.SetInt ("IGA_PlayGame3", 0);
		PlayerPrefs.SetInt ("IGA_PlayGame4", 0);
		PlayerPrefs.SetInt ("IGA_Gold_Tag", 0);
		PlayerPrefs.SetInt ("IGA_Gold_X2", 0);
		PlayerPrefs.SetInt ("IGA_AD_CHAR1", 0);
		PlayerPrefs.SetInt ("IGA_AD_Life", 0);
		PlayerPrefs.SetInt ("IGA_AD_Recovery", 0);
		PlayerPrefs.SetInt ("IGA_AD_Tag", 0);
		PlayerPrefs.SetInt ("IGA_AD_X2", 0);
		PlayerPrefs.SetInt ("IGA_AD_Gold", 0);
		PlayerPrefs.SetInt ("IGA_AD_Banner", 0);
		PlayerPrefs.SetInt ("IGA_Share", 0);


		PlayerPrefs.SetInt ("IGA_Char1_LV", 0);
		PlayerPrefs.SetInt ("IGA_Char1_RE", 0);
		PlayerPrefs.SetInt ("IGA_Char2_LV", 0);
		PlayerPrefs.SetInt ("IGA_Char2_RE", 0);
		PlayerPrefs.SetInt ("IGA_Char3_LV", 0);
		PlayerPrefs.SetInt ("IGA_Char3_RE", 0);
		PlayerPrefs.SetInt ("IGA_Char4_LV", 0);
		PlayerPrefs.SetInt ("IGA_Char4_RE", 0);

		// Reload after writing: Awake already ran with the fallback values, and without this
		// Global would keep "N/A" entries for the rest of the session.
		Global.u_id = PlayerPrefs.GetString ("u_id", "N/A");
		Global.u_name = PlayerPrefs.GetString ("u_name", "N/A");
		Global.u_score = PlayerPrefs.GetString ("u_score", "N/A");
		Global.u_gold = PlayerPrefs.GetString ("u_gold", "N/A");
		Global.u_jewely = PlayerPrefs.GetString ("u_jewely", "N/A");
		Global.u_char01_sel = PlayerPrefs.GetString ("u_char01_sel", "N/A");
		Global.u_char02_sel = PlayerPrefs.GetString ("u_char02_sel", "N/A");
		Global.u_char01_lock = PlayerPrefs.GetString ("u_char01_lock", "N/A");
		Global.u_char02_lock = PlayerPrefs.GetString ("u_char02_lock", "N/A");
		Global.u_char03_lock = PlayerPrefs.GetString ("u_char03_lock", "N/A");
		Global.u_char04_lock = PlayerPrefs.GetString ("u_char04_lock", "N/A");
		Global.u_char01_lv = PlayerPrefs.GetString ("u_char01_lv", "N/A");
		Global.u_char02_lv = PlayerPrefs.GetString ("u_char02_lv", "N/A");
		Global.u_char03_lv = PlayerPrefs.GetString ("u_char03_lv", "N/A");
		Global.u_char04_lv = PlayerPrefs.GetString ("u_char04_lv", "N/A");
		Global.u_char01_up = PlayerPrefs.GetString ("u_char01_up", "N/A");
		Global.u_char02_up = PlayerPrefs.GetString ("u_char02_up", "N/A");
		Global.u_char03_up = PlayerPrefs.GetString ("u_char03_up", "N/A");
		Global.u_char04_up = PlayerPrefs.GetString ("u_char04_up", "N/A");
		Global.u_life_level = PlayerPrefs.GetString ("u_life_lv", "N/A");
		Global.u_charge_level = PlayerPrefs.GetString ("u_charge_lv", "N/A");
		Global.u_item01 = PlayerPrefs.GetString ("u_item01", "N/A");
		Global.u_item02 = PlayerPrefs.GetString ("u_item02", "N/A");
		Global.first_login = PlayerPrefs.GetString ("first_login", "Y");
		Global.TotalSoundMute = PlayerPrefs.GetString ("TotalSoundMute", "N");
		Global.u_stage_unlock = PlayerPrefs.GetString ("u_stage_unlock", "1");
		Global.u_stage_select = PlayerPrefs.GetString ("u_stage_select", "1");
	
		Global.myrecord_playtime = PlayerPrefs.GetString ("myrecord_playtime", "0");
		Global.myrecord_play = PlayerPrefs.GetString ("myrecord_play", "0");
		Global.myrecord_gold = PlayerPrefs.GetString ("myrecord_gold", "0");
		Global.myrecord_score = PlayerPrefs.GetString ("myrecord_score", "0");

		Global.Gold_VAD_T = PlayerPrefs.GetInt ("Gold_VAD_T", 0);
		Global.Item_VAD_T = PlayerPrefs.GetInt ("Item_VAD_T", 0);
		Global.Result_AD_T = PlayerPrefs.GetInt ("Result_AD_T", 0);
		Global.Resume_AD_T = PlayerPrefs.GetInt ("Resume_AD_T", 0);
		Global.Quit_AD_T = PlayerPrefs.GetInt ("Quit_AD_T", 0);

		Global.IGA_PlayGame1 = PlayerPrefs.GetInt ("IGA_PlayGame1", 0);
		Global.IGA_PlayGame2 = PlayerPrefs.GetInt ("IGA_PlayGame2", 0);
		Global.IGA_PlayGame3 = PlayerPrefs.GetInt ("IGA_PlayGame3", 0);
		Global.IGA_PlayGame4 = PlayerPrefs.GetInt ("IGA_PlayGame4", 0);
		Global.IGA_Gold_Tag = PlayerPrefs.GetInt ("IGA_Gold_Tag", 0);
		Global.IGA_Gold_X2 = PlayerPrefs.GetInt ("IGA_Gold_X2", 0);
		Global.IGA_AD_CHAR1 = PlayerPrefs.GetInt ("IGA_AD_CHAR1", 0);
		Global.IGA_AD_Life = PlayerPrefs.GetInt ("IGA_AD_Life", 0);
		Global.IGA_AD_Recovery = PlayerPrefs.GetInt ("IGA_AD_Recovery", 0);
		Global.IGA_AD_Tag = PlayerPrefs.GetInt ("IGA_AD_Tag", 0);
		Global.IGA_AD_X2 = PlayerPrefs.GetInt ("IGA_AD_X2", 0);
		Global.IGA_AD_Gold = PlayerPrefs.GetInt ("IGA_AD_Gold", 0);
		Global.IGA_AD_Banner = PlayerPrefs.GetInt ("IGA_AD_Banner", 0);
		Global.IGA_Share = PlayerPrefs.GetInt ("IGA_Share", 0);

		Global.IGA_Char1_LV = PlayerPrefs.GetInt ("IGA_Char1_LV", 0);
		Global.IGA_Char1_RE = PlayerPrefs.GetInt ("IGA_Char1_RE", 0);
		Global.IGA_Char2_LV = PlayerPrefs.GetInt ("IGA_Char2_LV", 0);
		Global.IGA_Char2_RE = PlayerPrefs.GetInt ("IGA_Char2_RE", 0);
		Global.IGA_Char3_LV = PlayerPrefs.GetInt ("IGA_Char3_LV", 0);
		Global.IGA_Char3_RE = PlayerPrefs.GetInt ("IGA_Char3_RE", 0);
		Global.IGA_Char4_LV = PlayerPrefs.GetInt ("IGA_Char4_LV", 0);
		Global.IGA_Char4_RE = PlayerPrefs.GetInt ("IGA_Char4_RE", 0);
	}

	// Use this for initialization
	void Start () 
	{		
		// The fade in Update is gated on this time, so the logo stays fully covered for TimeLeft
		// seconds.
		nextTime = Time.time + TimeLeft;


		// Only a first launch overwrites stored progress; any other value leaves the saved data as
		// loaded in Awake.
		if (Global.first_login == "Y") {
			SaveData ();
		}
		// SendMessage calls the LogIn method synchronously on components of the gpgs object after
		// any seeding, so the receiver sees a fully populated Global.
		gpgs.SendMessage("LogIn");
	}
	

	// Update is called once per frame
	void Update () {
		// On Android, holding the Escape key, which is the back button there, quits from any phase
		// of the intro.
		if(Application.platform == RuntimePlatform.Android) 
		{ 
			if (Input.GetKey(KeyCode.Escape)) { 
				Application.Quit(); 
			} 
		}
		// Nothing below runs until the hold time has passed.
		if (Time.time >= nextTime) {
			times += Time.deltaTime;
			// One fade step per 0.1 s gathered, so about ten steps take the overlay from alpha 1
			// to 0. Repeated float subtraction can leave a tiny positive value and cost one more
			// step.
			if (fades > 0 && times >= 0.1f) {
				fades = fades - 0.1f;
				// The overlay stays black, and only its alpha changes.
				fade.color = new Color (0f, 0f, 0f, fades);
				times = 0;
			} else if (fades <= 0 && !Global.intro_finish) {
				BI_box.SetActive (false);

				times = 0;
				Global.intro_finish = true;

				// Both plugin calls receive the same "BI" tag, once, at the moment the intro
				// completes.
				IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("BI");
				IgaworksUnityPluginAOS.Adbrix.retention("BI");

			} else if (Global.intro_finish && Time.time >= BnextTime) {
				// Scheduling from the current time means a long frame delays the next toggle
				// rather than causing a burst of catch-up toggles.
				BnextTime = Time.time + 0.5f;
				if (btnOn == true) {
					TapBtn.SetActive (false);
					btnOn = false;
				} else {
					TapBtn.SetActive (true);
					btnOn = true;
				}
			}
			

		}
	}
	/// <summary>
	/// Any call made before Global.intro_finish is true is ignored, so a tap during the hold or the
	/// fade does nothing. After that, every call loads LobbyScene.
	/// </summary>
	public void LobbyStart(){
		if (Global.intro_finish) {
			Application.LoadLevel ("LobbyScene");

		}
	}
}
