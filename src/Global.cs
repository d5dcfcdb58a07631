/// <summary>
/// Values shared between scenes. IntroManager loads the stored profile into the u_, myrecord_,
/// _T and IGA_ fields; IngameManager, the block spawners and RoofScroll pass the run's state to
/// each other through the rest.
/// </summary>
public static class Global {
	public static string u_id;
	public static string u_name;
	public static string u_score;
	public static string u_gold;
	public static string u_jewely;
	public static string u_char01_sel;
	public static string u_char02_sel;
	public static string u_char01_lock;
	public static string u_char02_lock;
	public static string u_char03_lock;
	public static string u_char04_lock;
	public static string u_char01_lv;
	public static string u_char02_lv;
	public static string u_char03_lv;
	public static string u_char04_lv;
	public static string u_char01_up;
	public static string u_char02_up;
	public static string u_char03_up;
	public static string u_char04_up;
	public static string u_life_level;
	public static string u_charge_level;
	public static string u_item01;
	public static string u_item02;
	public static string first_login;
	public static string TotalSoundMute;
	public static string u_stage_unlock;
	public static string u_stage_select;

	public static string myrecord_playtime;
	public static string myrecord_play;
	public static string myrecord_gold;
	public static string myrecord_score;

	public static int Gold_VAD_T;
	public static int Item_VAD_T;
	public static int Result_AD_T;
	public static int Resume_AD_T;
	public static int Quit_AD_T;

	public static int IGA_PlayGame1;
	public static int IGA_PlayGame2;
	public static int IGA_PlayGame3;
	public static int IGA_PlayGame4;
	public static int IGA_Gold_Tag;
	public static int IGA_Gold_X2;
	public static int IGA_AD_CHAR1;
	public static int IGA_AD_Life;
	public static int IGA_AD_Recovery;
	public static int IGA_AD_Tag;
	public static int IGA_AD_X2;
	public static int IGA_AD_Gold;
	public static int IGA_AD_Banner;
	public static int IGA_Share;

	public static int IGA_Char1_LV;
	public static int IGA_Char1_RE;
	public static int IGA_Char2_LV;
	public static int IGA_Char2_RE;
	public static int IGA_Char3_LV;
	public static int IGA_Char3_RE;
	public static int IGA_Char4_LV;
	public static int IGA_Char4_RE;

	// true once the intro logo has faded; the lobby opens only after that
	public static bool intro_finish;

	// 1, 1.5 or 2: the difficulty. Block gaps, score and scroll speed follow it.
	public static float game_speed = 1f;
	public static float game_speed_plus;	// 3 during a bonus run
	public static float ingame_bg_speed;
	public static bool ingame_damage;	// true during the stun after a hit
	// "N" at the start of a run, "Y" at the start line, "1" during the cut-in, "0" in the bonus
	// run, "N2" when a Hell run returns to its stage
	public static string bonus_stage;
}
