/*
 * Runs a single play session: Awake reads the chosen stage, two characters, their levels and item
 * counts from the shared Global strings, sets up music, stage scenery and two health bars, and
 * starts loading an interstitial ad. Update then drives the run each frame: a 0.09 s health tick,
 * a 0.2 s score tick, the fever cut-in keyed on Global.bonus_stage, jump and attack input from two
 * GameButton components, and the return from a hit. Collision and trigger callbacks add gold and
 * score, heal the active character, or start a hit that DamageHealth takes from that character's
 * slider. When the active slider empties, health() hands control to the partner through CharChange
 * or ends the run in GameOver. GameOver records bests and play counters in Global and PlayerPrefs,
 * freezes time, and about 150 frames later shows the ad or the final panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class IngameManager : MonoBehaviour {
    private Animator anim;
    public GameObject Shuriken;
    public GameObject CoinPref; //코인 프리팹 등록할 변수

    /// <summary>
    /// These panels are searched by child name with transform.Find in Awake, Update and GameOver,
    /// so renaming a child such as "Canvas", "stageBg", "stageTxt", "grade" or "newrecord" in the
    /// scene breaks those lookups.
    /// </summary>
    public GameObject Pause_GUI;
    public GameObject Sub_GUI;
    public GameObject StageBG;
    public GameObject StageObj;
    public GameObject FeverGUI;
    public GameObject FinishGUI;
    /// <summary>
    /// Fetched from this same GameObject in Awake; GameOver sends it the "SendBoardScore" message
    /// when a run beats the stored best score.
    /// </summary>
    GPGS GPGS;
    public ParticleSystem Boost;
    public Transform MissilePoint;
    public Light LeftLight;
    public Light RightLight;
    public bool isMoving;
    public Text Text_Gold;
    public float Speed;         //게임 속도
    /// <summary>
    /// Distance shown as "&lt;n&gt;M". Update adds Time.deltaTime × Speed each frame, so it stops
    /// growing while Time.timeScale is 0 (pause or game over).
    /// </summary>
    public float Meter;         
    public int Gold;           //골드
    public float PlayTime;		//플레이타임

    /// <summary>
    /// Update polls GB.isClick_Jump and GB2.isClick_Gas every frame. TagBtn is the swap button that
    /// CharChange disables for 3 seconds after a paid swap.
    /// </summary>
    public GameButton GB;
    public GameButton GB2;
    public GameObject TagBtn;

    /// <summary>
    /// Time.time at which health() runs next; Update pushes it TimeLeft (0.09 s) ahead on each run.
    /// </summary>
    float nextTime;
    /// <summary>
    /// Slider 1 holds character 1's health and slider 2 character 2's. Awake sets both the max and
    /// the current value from HpValue. The run ends when both are at or below 0, so with no partner
    /// slider 2 is forced to 0 and slider 1 decides alone.
    /// </summary>
    public Slider healthBarSlider1;
    public Slider healthBarSlider2;
    /// <summary>
    /// Set by GameOver. Once true, Update stops the health, score and tag-cooldown timers and
    /// ignores the back key.
    /// </summary>
    private bool isGameOver = false;
    public GameObject Final_GUI;
    /// <summary>
    /// Marker images for the two characters, blinked by the 0.2 s score tick so that only the
    /// active character's marker flashes.
    /// </summary>
    public GameObject Handle1;
    public GameObject Handle2;
    private bool isHandle;

    private float nextTime2; //점수용
    private float nextTime4; //점수용
    
    /// <summary>
    /// Hold timer for the fever cut-in: kept one second ahead while the "Fever" image still moves,
    /// so the one-second pause starts when that image stops.
    /// </summary>
    private float nextTime3;

    public Animator Player;     // 인게임 기본 캐릭터
    /// <summary>
    /// The Animator on Player; CharChange swaps its controller on every character switch.
    /// </summary>
    private Animator animator;
    private int CharChoice1 = 1; //1플레이어 기본 선택최변수
    private int CharChoice2 = 9; //2플레이어 기본 선택최변수
    /// <summary>
    /// 1 or 2: which character and slider is active. DamageHealth, the healing pickups, health()
    /// and the fever cut-in picture all follow it.
    /// </summary>
    private int PlayerChoice = 1; //기본 선택변수
    /// <summary>
    /// The blink runs this between about 0.4 and 0.9 in steps of 0.1 and resets it to 0.7 when the
    /// blink ends or after a hit.
    /// </summary>
    private float fades = 0.7f; //캐릭터 교체시 알파값

    /// <summary>
    /// CharChange swaps their sortingOrder between -1 and -2 so the active character's bar is drawn
    /// on top.
    /// </summary>
    public Canvas Hp1;
    public Canvas Hp2;

    //처음에는 캐릭터를 교체 하기전 캐릭터 1번으로 시작하고
    //health 1번 캐릭터가 0이되면 캐릭터 2번으로 교체 되도록 한다
    //2번 캐릭터가 0이되거나 교체할 캐릭터가 없으면 게임오버 된다(.Replay)


    private float TimeLeft = 0.09f;
    /// <summary>
    /// TimeLeft2 is the 0.2 s score-tick interval, which also paces the handle blink and the fade
    /// blink; TimeLeft above is the 0.09 s health interval.
    /// </summary>
    private float TimeLeft2 = 0.2f;
    private float TimeLeft4 = 0.2f;
    /// <summary>
    /// Copied from Global.game_speed in Awake and then used as the score multiplier ScorePlus.
    /// </summary>
    private float game_speed = 1f;
    /// <summary>
    /// Collects deltaTime between fade steps and is reset to 0 after each step.
    /// </summary>
    private float time;
    /// <summary>
    /// Gold taken in this run. SaveData(1) adds it to Global.u_gold once, guarded by coin_count.
    /// </summary>
    private int golds; //골드
    /// <summary>
    /// items3 is the count of paid swaps, read from u_item01 and lowered by one for each paid
    /// CharChange. items4 is the coin-doubler count, read from u_item02 and lowered by one in Awake
    /// when one is used.
    /// </summary>
    private int items1;
    private int items2;
    private int items3;
    private int items4;
    /// <summary>
    /// Gold multiplier for the run: 2 when a doubler was used in Awake, otherwise 1.
    /// </summary>
    private int coinPlus;

    /// <summary>
    /// Max health by level, indexed by level - 1: level 1 gives 70 and level 10 gives 270. A level
    /// outside 1..10 would throw IndexOutOfRangeException in Awake.
    /// </summary>
    private int[] HpValue = new int[10];
    /// <summary>
    /// Health the benched character regains every 10 seconds, indexed by upgrade - 1; for example
    /// upgrade 3 gives 6 points.
    /// </summary>
    private int[] UpValue = new int[10];
    /// <summary>
    /// Kept as a float because ScorePlus can be fractional. It is shown rounded with thousands
    /// separators.
    /// </summary>
    private float Score;
    private float ScorePlus;
    public Text item3_count;
    public Text Text_score;
    public Text Text_Meter;

    /// <summary>
    /// Direction of the blink: 0 while fading down, 1 while fading back up.
    /// </summary>
    private int playerFade;
    /// <summary>
    /// These default to 1 so the HpValue and UpValue lookups stay in range when CurrentChar finds
    /// no match for the selection.
    /// </summary>
    private int char01_lv = 1;
    private int char01_up = 1;
    private int char02_lv = 1;
    private int char02_up = 1;
    private int CurrentChoice = 1;

    /// <summary>
    /// Set by health() when a character's slider reaches 0 while it is active. CharChange will not
    /// switch to a dead character, and nothing in this class clears these flags; a reload through
    /// Replay starts fresh.
    /// </summary>
    private bool player1Dead;
    private bool player2Dead;

    /// <summary>
    /// HUD groups for the two characters. CharChange moves them ±(24, 17) in opposite directions so
    /// the active one comes to the front.
    /// </summary>
    public RectTransform rect1;
    public RectTransform rect2;
    public GameObject BackBG1;
    public GameObject BackBG2;
    /// <summary>
    /// Shown when a coin doubler is active for this run.
    /// </summary>
    public GameObject Item_Coin;
    /// <summary>
    /// True while the swap blink runs. Hits are ignored while it is true. Awake sets it, so each
    /// run opens with a blink and a short grace period.
    /// </summary>
    private bool playerChange;
    /// <summary>
    /// True from a hit until the blink that follows it ends; it blocks further hits and is mirrored
    /// to Global.ingame_damage.
    /// </summary>
    public bool PlayerDamage;
    /// <summary>
    /// Parsed in Awake from Global.u_stage_select (1 to 4). StageClear uses it for unlocks and
    /// GameOver uses it to pick the analytics counter.
    /// </summary>
    private int stage_select = 1;
    /// <summary>
    /// Time.time at which the swap button becomes clickable again.
    /// </summary>
    private float nextTimeTag;

    //효과음 배열
    //0 : 은동전
    //1 : 부딪음
    //2 : 골드 동전
    //3 : 다이아
    //4 : 보석
    //5 : 아이템 획득
    //6 : 신기록 달성
    //7 : 체력 본드럽게
    //8 : 제트
    //9 : 박치기
    public AudioClip[] Sound;
    public AudioSource audio;   //효과음
    /// <summary>
    /// Copied from Global.TotalSoundMute in Awake; SoundPlay checks it because one-shot clips do
    /// not go through the muted Bgm source.
    /// </summary>
    bool SoundMuteB;
    public AudioSource Bgm;     //배경음악
    /// <summary>
    /// Time.time + 0.4 at a hit; Update ends the hurt pose once this time is reached.
    /// </summary>
    private float DamageTime;
    /// <summary>
    /// True during the bonus section. It disables collision damage and the health() drain.
    /// </summary>
    private bool bonusMode;
    /// <summary>
    /// Latch so the jet sound plays once per press instead of once per frame.
    /// </summary>
    private bool SoundOn;
    /// <summary>
    /// Phase of the fever cut-in: false while sliding in and holding, true while sliding out.
    /// </summary>
    private bool FeverImg;
    /// <summary>
    /// Tracks whether the Android back key last paused (true) or resumed (false) the game.
    /// </summary>
    private bool SystemOpens;
    /// <summary>
    /// Frames counted after GameOver. Time.timeScale is 0 then, so a frame count is used rather
    /// than Time.time.
    /// </summary>
    private int secTime;
    private bool gameover_start;

    /// <summary>
    /// True from a hit until DamageTime. It blocks the jump impulse and lets Update restore
    /// gravity, animator and colour at the end.
    /// </summary>
    private bool DamageExit;
    /// <summary>
    /// True while the swap button is on cooldown.
    /// </summary>
    private bool tagDelay;
    /// <summary>
    /// Both branches of health() share this: the time of the next heal for the benched character.
    /// It starts at 0, so the first health tick heals at once.
    /// </summary>
    private float RecoveryTime;
    /// <summary>
    /// Makes SaveData add this run's gold to the total only once, even if SaveData(1) runs more
    /// than once.
    /// </summary>
    private bool coin_count;
    /// <summary>
    /// Set by StageClear so GameOver shows the "clear" banner instead of "gameover".
    /// </summary>
    private bool stageClear;
    /// <summary>
    /// Plays a clip from Sound by the index in the table above, as a one-shot at the world origin
    /// at full volume. An index outside the array throws.
    /// </summary>
    void SoundPlay(int Num)
    {
        if (!SoundMuteB)
        {
            AudioSource.PlayClipAtPoint(Sound[Num], Vector3.zero, 1f);
        }
    }
    /// <summary>
    /// Set by GameOver; it starts Update's 150-frame countdown to the ad or final panel.
    /// </summary>
    private bool game_finish;
    /// <summary>
    /// Makes GameOver bump the play count and best gold only once per run.
    /// </summary>
    private bool count_first;
    private string adUnitIdInterst;
    /// <summary>
    /// Built by RequestInterstitial. Update shows it after the countdown and GameOver rebuilds it
    /// if it is not loaded.
    /// </summary>
    private GoogleMobileAds.Api.InterstitialAd interstitial;

    
    /// <summary>
    /// Reads the saved strings in Global with int.Parse, so a non-numeric value throws here and the
    /// scene will not set up. Stage setup comes first, then the HP tables, which must be filled
    /// before the health bars read them.
    /// </summary>
    void Awake()
    {
        Application.targetFrameRate = 60; //프레임 1초당 60 고정

        // A TotalSoundMute of "Y" mutes both the music source and the one-shot effects; any other
        // value turns both on.
        if (Global.TotalSoundMute == "Y")
        {
            Bgm.mute = true; //배경음악 음소거 
            SoundMuteB = true; //초기화
        }
        else
        {
            Bgm.mute = false; //배경음악 음소거 해제 
            SoundMuteB = false; //초기화
        }

        // The branches compare the string, not stage_select, so a value other than "1" to "4"
        // leaves music and scenery unset. Stage 4 reuses the STAGE 3 music with the hell scenery.
        stage_select = int.Parse(Global.u_stage_select);
        if (Global.u_stage_select == "1")
        {
            Bgm.clip = Resources.Load("Sounds/Stage/STAGE 1") as AudioClip;
            Bgm.Play();
            Sub_GUI.transform.Find("StageBg").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/stage_easy");
            Sub_GUI.transform.Find("StageTxt").GetComponent<Text>().text = "Easy";
            // HellTxt is hidden for stages 1 to 3 and shown only in the stage 4 branch.
            Sub_GUI.transform.Find("HellTxt").gameObject.SetActive(false);
            Final_GUI.transform.Find("Canvas").transform.Find("stageBg").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/stage_easy");
            Final_GUI.transform.Find("Canvas").transform.Find("stageTxt").GetComponent<Text>().text = "Easy";
            Pause_GUI.transform.Find("Canvas").transform.Find("stageBg").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/stage_easy");
            Pause_GUI.transform.Find("Canvas").transform.Find("stageTxt").GetComponent<Text>().text = "Easy";
            StageBG.transform.Find("BackGround1").gameObject.SetActive(true);
            StageObj.transform.Find("EasyStage").gameObject.SetActive(true);
        }
        else if (Global.u_stage_select == "2")
        {
            Bgm.clip = Resources.Load("Sounds/Stage/STAGE 2") as AudioClip;
            Bgm.Play();
            Sub_GUI.transform.Find("StageBg").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/stage_Nomal");
            Sub_GUI.transform.Find("StageTxt").GetComponent<Text>().text = "Normal";
            Final_GUI.transform.Find("Canvas").transform.Find("stageBg").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/stage_Nomal");
            Final_GUI.transform.Find("Canvas").transform.Find("stageTxt").GetComponent<Text>().text = "Normal";
            Pause_GUI.transform.Find("Canvas").transform.Find("stageBg").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/stage_Nomal");
            Pause_GUI.transform.Find("Canvas").transform.Find("stageTxt").GetComponent<Text>().text = "Normal";
            Sub_GUI.transform.Find("HellTxt").gameObject.SetActive(false);
            StageBG.transform.Find("BackGround2").gameObject.SetActive(true);
            StageObj.transform.Find("NormalStage").gameObject.SetActive(true);
        }
        else if (Global.u_stage_select == "3")
        {
            Bgm.clip = Resources.Load("Sounds/Stage/STAGE 3") as AudioClip;
            Bgm.Play();
            Sub_GUI.transform.Find("StageBg").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/stage_hard");
            Sub_GUI.transform.Find("StageTxt").GetComponent<Text>().text = "Hard";
            Final_GUI.transform.Find("Canvas").transform.Find("stageBg").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/stage_hard");
            Final_GUI.transform.Find("Canvas").transform.Find("stageTxt").GetComponent<Text>().text = "Hard";
            Pause_GUI.transform.Find("Canvas").transform.Find("stageBg").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/stage_hard");
            Pause_GUI.transform.Find("Canvas").transform.Find("stageTxt").GetComponent<Text>().text = "Hard";
            Sub_GUI.transform.Find("HellTxt").gameObject.SetActive(false);
            StageBG.transform.Find("BackGround3").gameObject.SetActive(true);
            StageObj.transform.Find("HardStage").gameObject.SetActive(true);
        }
        else if (Global.u_stage_select == "4")
        {
            Bgm.clip = Resources.Load("Sounds/Stage/STAGE 3") as AudioClip;
            Bgm.Play();
            Sub_GUI.transform.Find("StageBg").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/stage_hell");
            Sub_GUI.transform.Find("StageTxt").GetComponent<Text>().text = "Hell";
            Final_GUI.transform.Find("Canvas").transform.Find("stageBg").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/stage_hell");
            Final_GUI.transform.Find("Canvas").transform.Find("stageTxt").GetComponent<Text>().text = "Hell";
            Pause_GUI.transform.Find("Canvas").transform.Find("stageBg").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/stage_hell");
            Pause_GUI.transform.Find("Canvas").transform.Find("stageTxt").GetComponent<Text>().text = "Hell";
            Sub_GUI.transform.Find("HellTxt").gameObject.SetActive(true);
            StageBG.transform.Find("BackGround4").gameObject.SetActive(true);
            StageObj.transform.Find("HellStage").gameObject.SetActive(true);
        }

        HpValue[0] = 70;
        HpValue[1] = 80;
        HpValue[2] = 90;
        HpValue[3] = 100;
        HpValue[4] = 110;
        HpValue[5] = 130;
        HpValue[6] = 150;
        HpValue[7] = 180;
        HpValue[8] = 220;
        HpValue[9] = 270;

        UpValue[0] = 2;
        UpValue[1] = 4;
        UpValue[2] = 6;
        UpValue[3] = 8;
        UpValue[4] = 10;
        UpValue[5] = 15;
        UpValue[6] = 20;
        UpValue[7] = 25;
        UpValue[8] = 30;
        UpValue[9] = 40;

        // Requested here so the ad has the whole run to load; Update and GameOver test IsLoaded
        // before using it.
        RequestInterstitial();

        // Selection ids build resource paths: id 2 loads controller "Char02_Ingame" and HUD sprite
        // "GUIImage/HpChar02". A CharChoice2 of 0 means no partner.
        CharChoice1 = int.Parse(Global.u_char01_sel);
        CharChoice2 = int.Parse(Global.u_char02_sel);

        // Must run before the health setup below, which reads char01_lv; without it the level
        // stays at its default of 1.
        CurrentChar(1);
        animator = Player.gameObject.GetComponent<Animator>();
        animator.runtimeAnimatorController = Resources.Load("Char0" + CharChoice1 + "_Ingame") as RuntimeAnimatorController;
        rect1.transform.Find("Char01").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/HpChar0" + CharChoice1);
        // barScale1 is the bar width scale: at level 5 it is 1 + 0.07 × 4 = 1.28. The background is
        // drawn 0.06 shorter.
        float barScale1 = 1f + 0.07f * (char01_lv - 1);
        // Max and current health are set equal so the run starts full; for example level 4 gives
        // 100 of 100.
        healthBarSlider1.maxValue = HpValue[char01_lv - 1];
        healthBarSlider1.value = HpValue[char01_lv - 1];
        healthBarSlider1.transform.Find("Background").GetComponent<RectTransform>().localScale = new Vector3(barScale1 - 0.06f, 1f, 1f);
        healthBarSlider1.transform.Find("Fill Area").GetComponent<RectTransform>().localScale = new Vector3(barScale1, 1f, 1f);
        healthBarSlider1.transform.Find("Handle Slide Area").GetComponent<RectTransform>().localScale = new Vector3(barScale1, 1f, 1f);
        healthBarSlider1.transform.Find("BackBg1").transform.Find("Panel2").GetComponent<RectTransform>().localScale = new Vector3(barScale1, 1f, 1f);
        


        // With no partner (0), the second HUD canvas is hidden and slider 2 is zeroed, so the
        // both-empty game-over check depends on slider 1 alone. health() also skips the forced
        // swap when CharChoice2 is 0.
        if (CharChoice2 != 0)
        {
            rect2.transform.Find("Char02").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/HpChar0" + CharChoice2);
            // Loads char02_lv and char02_up before the second bar is sized from them.
            CurrentChar(2);
            float barScale2 = 1f + 0.07f * (char02_lv - 1);
            healthBarSlider2.maxValue = HpValue[char02_lv - 1];
            healthBarSlider2.value = HpValue[char02_lv - 1];
            healthBarSlider2.transform.Find("Background").GetComponent<RectTransform>().localScale = new Vector3(barScale2 - 0.06f, 1f, 1f);
            healthBarSlider2.transform.Find("Fill Area").GetComponent<RectTransform>().localScale = new Vector3(barScale2, 1f, 1f);
            healthBarSlider2.transform.Find("Handle Slide Area").GetComponent<RectTransform>().localScale = new Vector3(barScale2, 1f, 1f);
            healthBarSlider2.transform.Find("BackBg2").transform.Find("Panel").GetComponent<RectTransform>().localScale = new Vector3(barScale2, 1f, 1f);
        }
        else
        {
            Hp2.GetComponent<Canvas>().enabled = false;
            healthBarSlider2.value = 0f;
        }

        items3 = int.Parse(Global.u_item01);
        items4 = int.Parse(Global.u_item02);
        // The speed is also the score multiplier: a speed of 1.5 makes each 0.2 s score tick worth
        // 15 points and a gold coin worth 300.
        game_speed = Global.game_speed;
        ScorePlus = game_speed;
        // Clears shared Global state from any earlier run so the fever state, speed bonus and
        // damage flag start fresh.
        Global.game_speed_plus = 0f;
        Global.bonus_stage = "N";
        Global.ingame_damage = false;

        // One doubler is used per run. The lowered count only persists when SaveData writes items4
        // back, which Replay, MainGo and GameOver all do.
        if (items4 > 0)
        {
            Item_Coin.SetActive(true);
            Final_GUI.transform.Find("Canvas").transform.Find("Coinx2").gameObject.SetActive(true);
            items4 = items4 - 1;
            coinPlus = 2;
        }
        else
        {
            Item_Coin.SetActive(false);
            Final_GUI.transform.Find("Canvas").transform.Find("Coinx2").gameObject.SetActive(false);
            coinPlus = 1;
        }

        // Assigned late in Awake; it is only needed by GameOver.
        GPGS = GetComponent<GPGS>();
        playerChange = true;
    }

    //캐릭터 정보블러오기
    public void CurrentChar(int type)
    {
        // type picks the slot (1 or 2). The selection 1 to 4 picks which saved character's level
        // and upgrade strings to parse. Any other selection leaves the slot's earlier values,
        // which start at 1.
        if (type == 1)
        {
            if (CharChoice1 == 1)
            {
                char01_lv = int.Parse(Global.u_char01_lv);
                char01_up = int.Parse(Global.u_char01_up);
            }
            else if (CharChoice1 == 2)
            {
                char01_lv = int.Parse(Global.u_char02_lv);
                char01_up = int.Parse(Global.u_char02_up);
            }
            else if (CharChoice1 == 3)
            {
                char01_lv = int.Parse(Global.u_char03_lv);
                char01_up = int.Parse(Global.u_char03_up);
            }
            else if (CharChoice1 == 4)
            {
                char01_lv = int.Parse(Global.u_char04_lv);
                char01_up = int.Parse(Global.u_char04_up);
            }
        }
        else if (type == 2)
        {
            if (CharChoice2 == 1)
            {
                char02_lv = int.Parse(Global.u_char01_lv);
                char02_up = int.Parse(Global.u_char01_up);
            }
            else if (CharChoice2 == 2)
            {
                char02_lv = int.Parse(Global.u_char02_lv);
                char02_up = int.Parse(Global.u_char02_up);
            }
            else if (CharChoice2 == 3)
            {
                char02_lv = int.Parse(Global.u_char03_lv);
                char02_up = int.Parse(Global.u_char03_up);
            }
            else if (CharChoice2 == 4)
            {
                char02_lv = int.Parse(Global.u_char04_lv);
                char02_up = int.Parse(Global.u_char04_up);
            }
        }
    }

    /// <summary>
    /// Runs every frame, even while Time.timeScale is 0. Time.time and deltaTime stop then, so the
    /// timed parts wait while the frame-counted finish countdown and input polling still run.
    /// </summary>
    void Update()
    {
        PlayTime += Time.deltaTime;

        // Game over fires once, when both sliders reach 0; gameover_start keeps it from firing
        // again each frame. health() and StageClear call GameOver too, and GameOver sets
        // gameover_start and isGameOver, so neither this path nor health() runs it again.
        if (healthBarSlider1.value <= 0 && healthBarSlider2.value <= 0 && gameover_start == false)
        {
            // Sets the guard before GameOver runs, so a second frame with both sliders empty
            // cannot enter again.
            gameover_start = true;
            GameOver();
        }

        // On Android the back key toggles pause through SystemOpens. It is ignored after game over
        // so the end panels stay up.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape) && !isGameOver)
            {
                if (SystemOpens == false)
                {
                    SystemOpens = true;
                    Pause();
                }
                else if (SystemOpens == true)
                {
                    SystemOpens = false;
                    UnPause();
                }
            }
        }
        // Counts frames after GameOver: 150 frames is about 2.5 s at the 60 fps target. If the ad
        // is ready it is shown and the final panel waits for HandleInterstitialClosed; otherwise
        // the final panel opens now.
        if (game_finish)
        {
            secTime = secTime + 1;
            if (secTime >= 150)
            {
                FinishGUI.SetActive(false);
                if (interstitial.IsLoaded())
                {
                    interstitial.Show();
                    // A persisted count of ads shown picks the analytics label: counts 1 to 9 each
                    // get their own label, 10 and above share one, and the first showing also
                    // sends a first-time event.
                    Global.IGA_AD_Banner++;
                    PlayerPrefs.SetInt("IGA_AD_Banner", Global.IGA_AD_Banner);
                    if (Global.IGA_AD_Banner == 1)
                    {
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("AD_banner_full1");
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("AD_banner_full1");
                    }
                    else if (Global.IGA_AD_Banner == 2)
                    {
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("AD_banner_full2");
                    }
                    else if (Global.IGA_AD_Banner == 3)
                    {
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("AD_banner_full3");
                    }
                    else if (Global.IGA_AD_Banner == 4)
                    {
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("AD_banner_full4");
                    }
                    else if (Global.IGA_AD_Banner == 5)
                    {
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("AD_banner_full5");
                    }
                    else if (Global.IGA_AD_Banner == 6)
                    {
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("AD_banner_full6");
                    }
                    else if (Global.IGA_AD_Banner == 7)
                    {
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("AD_banner_full7");
                    }
                    else if (Global.IGA_AD_Banner == 8)
                    {
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("AD_banner_full8");
                    }
                    else if (Global.IGA_AD_Banner == 9)
                    {
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("AD_banner_full9");
                    }
                    else
                    {
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("AD_banner_full10over");
                    }
                }
                else
                {
                    Final_GUI.SetActive(true);
                }
                game_finish = false;
            }
        }

        // Fever state machine on Global.bonus_stage: "N" from Awake, "Y" set by FeverStart, "1"
        // while the cut-in plays, "0" after it, and "N2" after a stage 4 finish line. The "Y"
        // branch runs on one frame only, because it moves the state to "1" straight away.
        if (Global.bonus_stage == "Y")
        {
            Bgm.clip = Resources.Load("Sounds/Stage/BONUS_STAGE") as AudioClip;
            Bgm.Play();
            StageBG.transform.Find("BackGround1").gameObject.SetActive(false);
            StageObj.transform.Find("EasyStage").gameObject.SetActive(false);
            StageBG.transform.Find("BackGround2").gameObject.SetActive(false);
            StageObj.transform.Find("NormalStage").gameObject.SetActive(false);
            StageBG.transform.Find("BackGround3").gameObject.SetActive(false);
            StageObj.transform.Find("HardStage").gameObject.SetActive(false);
            StageBG.transform.Find("BackGround4").gameObject.SetActive(false);
            StageObj.transform.Find("HellStage").gameObject.SetActive(false);
            StageBG.transform.Find("BackGroundB").gameObject.SetActive(true);
            StageObj.transform.Find("BonusStage").gameObject.SetActive(true);
            Player.transform.Find("FeverEffect").gameObject.SetActive(true);
            Global.bonus_stage = "1";
            bonusMode = true;
        }
        else if (Global.bonus_stage == "1")
        {
            // The cut-in picture follows the active character, so a swap during the cut-in changes
            // it.
            FeverGUI.SetActive(true);
            if (PlayerChoice == 1)
            {
                FeverGUI.transform.Find("Char").GetComponent<Image>().sprite = Resources.Load<Sprite>("CharGUI/cut-in_0" + CharChoice1);
            }
            else
            {
                FeverGUI.transform.Find("Char").GetComponent<Image>().sprite = Resources.Load<Sprite>("CharGUI/cut-in_0" + CharChoice2);
            }

            // Slide-in moves a fixed distance per frame: "Cut" 20 left until x ≤ 280, "Char" 15
            // left until x ≤ 315, "Fever" 15 down until y ≤ 130. The duration therefore depends on
            // frame rate. After "Fever" stops there is a one-second hold before the slide-out.
            if (FeverImg == false)
            {
                if (FeverGUI.transform.Find("Cut").localPosition.x > 280)
                {
                    RectTransform rect = FeverGUI.transform.Find("Cut").GetComponent<RectTransform>();
                    rect.localPosition -= new Vector3(20, 0);
                }
                if (FeverGUI.transform.Find("Char").localPosition.x > 315)
                {
                    RectTransform rect = FeverGUI.transform.Find("Char").GetComponent<RectTransform>();
                    rect.localPosition -= new Vector3(15, 0);
                }
                if (FeverGUI.transform.Find("Fever").localPosition.y > 130)
                {
                    RectTransform rect = FeverGUI.transform.Find("Fever").GetComponent<RectTransform>();
                    rect.localPosition -= new Vector3(0, 15);
                    nextTime3 = Time.time + 1;
                }
                else
                {
                    if (Time.time >= nextTime3)
                    {
                        FeverImg = true;
                    }
                }
            }
            else
            {
                // Slide-out: "Cut" +30 and "Char" +20 to the right until x 1000, "Fever" +150 up.
                // The state ends when "Fever" reaches y 600, whatever the other two images have
                // reached.
                if (FeverGUI.transform.Find("Cut").localPosition.x < 1000)
                {
                    RectTransform rect = FeverGUI.transform.Find("Cut").GetComponent<RectTransform>();
                    rect.localPosition += new Vector3(30, 0);
                }
                if (FeverGUI.transform.Find("Char").localPosition.x < 1000)
                {
                    RectTransform rect = FeverGUI.transform.Find("Char").GetComponent<RectTransform>();
                    rect.localPosition += new Vector3(20, 0);
                }
                if (FeverGUI.transform.Find("Fever").localPosition.y < 600)
                {
                    RectTransform rect = FeverGUI.transform.Find("Fever").GetComponent<RectTransform>();
                    rect.localPosition += new Vector3(0, 150);
                }
                else
                {
                    Global.bonus_stage = "0";
                    FeverGUI.SetActive(false);
                }
            }
        }
        else if (Global.bonus_stage == "N2")
        {
            // This branch runs on every frame while the state stays "N2", but only for stage 4.
            // The music restarts only when the hell stage is inactive, which is the first frame
            // after the bonus; that keeps the track from restarting every frame.
            if (Global.u_stage_select == "4")
            {
                if (StageObj.transform.Find("HellStage").gameObject.active == false)
                {
                    Bgm.clip = Resources.Load("Sounds/Stage/STAGE 3") as AudioClip;
                    Bgm.Play();
                }
                StageBG.transform.Find("BackGround1").gameObject.SetActive(false);
                StageObj.transform.Find("EasyStage").gameObject.SetActive(false);
                StageBG.transform.Find("BackGround2").gameObject.SetActive(false);
                StageObj.transform.Find("NormalStage").gameObject.SetActive(false);
                StageBG.transform.Find("BackGround3").gameObject.SetActive(false);
                StageObj.transform.Find("HardStage").gameObject.SetActive(false);
                StageBG.transform.Find("BackGround4").gameObject.SetActive(true);
                StageObj.transform.Find("HellStage").gameObject.SetActive(true);
                StageBG.transform.Find("BackGroundB").gameObject.SetActive(false);
                StageObj.transform.Find("BonusStage").gameObject.SetActive(false);
                Player.transform.Find("FeverEffect").gameObject.SetActive(false);
                bonusMode = false;
                FeverImg = false;
            }
        }

        // The custom format "#,###" renders 0 as an empty string, so zero is written out; for
        // example 12345.6 shows as "12,346".
        if (Score == 0)
        {
            Text_score.text = "0";
        }
        else
        {
            Text_score.text = string.Format("{0:#,###}", Score);
        }

		if (golds == 0) {
			Text_Gold.text = "0";
		}
		else{
			Text_Gold.text = string.Format ("{0:#,###}", golds);
		}
        // Meter uses the same format without the zero guard.
        Meter += Time.deltaTime * Speed;
        Text_Meter.text = string.Format("{0:#,###}M", Meter);

        // Stops the timed gameplay after game over; the input and damage-restore code further down
        // still runs.
        if (!isGameOver)           
        {
            // Each tick drains 0.1 from the active slider, about 1.1 per second, so a level-1
            // character (70) lasts about 63 s without pickups or hits.
            if (Time.time >= nextTime)
            {
                nextTime = Time.time + TimeLeft;
                health();
            }
            if (Time.time >= nextTime2)
            {
                // Adds 10 × ScorePlus every 0.2 s; at speed 1 that is 50 points per second.
                Score = Score + 10 * ScorePlus;
                nextTime2 = Time.time + TimeLeft2;
                // Alternates between showing the active character's marker and hiding both, one
                // state per score tick.
                if (isHandle)
                {
                    if (PlayerChoice == 1)
                    {
                        Handle1.SetActive(false);
                        Handle2.SetActive(false);
                    }
                    else
                    {
                        Handle2.SetActive(false);
                        Handle1.SetActive(false);
                    }
                    isHandle = false;
                }
                else
                {
                    if (PlayerChoice == 1)
                    {
                        Handle1.SetActive(true);
                        Handle2.SetActive(false);
                    }
                    else
                    {
                        Handle2.SetActive(true);
                        Handle1.SetActive(false);
                    }
                    isHandle = true;
                }
    
                // The blink steps only on score ticks, and each tick adds one frame's deltaTime
                // (about 0.017 s at 60 fps), so each tick passes the 0.01 test and takes one 0.1
                // step. Alpha goes from 0.7 down to about 0.4, then back up to about 0.9, which
                // takes roughly eight or nine ticks (1.6 to 1.8 s). Ending it clears playerChange
                // and PlayerDamage, which ends the grace period.
                if (playerChange || PlayerDamage)
                {
                    time += Time.deltaTime;
                    if (playerFade == 1 && time >= 0.01)
                    {
                        fades = fades + 0.1f;
                        Player.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, fades);
                        time = 0f;
                        if (fades >= 0.9f)
                        {
                            Player.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
                            playerChange = false;
                            PlayerDamage = false;
                            fades = 0.7f;
                            playerFade = 0;
                        }
                    }
                    else if (time >= 0.01 && playerFade == 0)
                    {
                        fades = fades - 0.1f;
                        Player.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, fades);
                        time = 0f;
                        if (fades <= 0.4f)
                        {
                            playerFade = 1;
                        }
                    }
                }
            }

            // Re-enables the swap button once the 3-second cooldown from CharChange has passed.
            if (tagDelay)
            {
                if (Time.time >= nextTimeTag)
                {
                    TagBtn.GetComponent<Button>().interactable = true;
                    tagDelay = false;
                }
            }

            // Refreshes the swap-count text while the run is live.
            item3_count.text = string.Format("{0}", items3);
        }

        // Each frame the gas flag is set schedules another Attack 0.1 s later and fires the
        // "attack" trigger, so holding the button spawns a shuriken per frame.
        if (GB2.isClick_Gas)
        {
            Invoke("Attack", 0.1f);
            animator.SetTrigger("attack");
        }    

        // The jet sound is latched to once per press. The upward velocity of 1.5 is reapplied each
        // frame while held, but only when this object's own Rigidbody2D is slower than 4 and the
        // player is not in a hit.
        if (GB.isClick_Jump)
        {
            if(SoundOn == false){ 
            SoundPlay(8);
            SoundOn = true;
            }
            Player.transform.Find("GasEffect").gameObject.SetActive(true);
            if (GetComponent<Rigidbody2D>().velocity.magnitude < 4 && DamageExit == false){
                Player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 1.5f); 
            }
        }
        else
        {
            SoundOn = false;
            Player.transform.Find("GasEffect").gameObject.SetActive(false);
        }

        // 0.4 s after a hit this restores the animator (DamageHealth disabled it to hold the hurt
        // sprite), gravity and full opacity. It resets the fade to 0.7, which restarts the blink.
        // PlayerDamage stays set, so hits are still ignored until that blink clears it.
        if (DamageExit && Time.time >= DamageTime)
        {
            if (Time.time >= DamageTime - 0.3f)
            {
                Player.gameObject.GetComponent<Animator>().enabled = true;
            }
            DamageExit = false;
            Global.ingame_damage = false;
            Player.GetComponent<Rigidbody2D>().gravityScale = 1;
            Player.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 1);
            playerChange = false;
            fades = 0.7f;
            playerFade = 0;
        }
    }
    /// <summary>
    /// Spawns the Shuriken prefab 0.2 units above this object, unrotated; scheduled by Update
    /// through Invoke.
    /// </summary>
    void Attack()  //슈리겐 공격
    {
        Instantiate(Shuriken, transform.position + Vector3.up * 0.2f, Quaternion.identity);
    }
    
    /// <summary>
    /// Spawns the coin prefab at the fixed world point (15, 1, 0).
    /// </summary>
    void CoinCreate(){ //코인생성
        Instantiate(CoinPref, new Vector3(15, 1, 0), Quaternion.identity);
    }

    /// <summary>
    /// Solid hits do nothing during the bonus, or while a hit or swap blink is running. Obstacles
    /// are deactivated so they cannot hit twice. The two roof bounds snap the player back to (-2,
    /// 1.7) or (-2, 1) and stay active. All three pass type 0, which costs 20 health.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collidingObject)//2D충돌감지 
    {
        GetComponent<Rigidbody2D>().WakeUp();
        if (bonusMode == false)
        {
            if (collidingObject.gameObject.tag == "Obstacle" && PlayerDamage == false && playerChange == false)
            {
                SoundPlay(1);
                SoundPlay(9);
                Player.GetComponent<Rigidbody2D>().gravityScale = 0;
                PlayerDamage = true;
                DamageExit = true;
                Global.ingame_damage = PlayerDamage;
                DamageTime = Time.time + 0.4f;
                collidingObject.gameObject.SetActive(false);
                DamageHealth(0);
            }
            else if (collidingObject.gameObject.tag == "Roof_Top" && PlayerDamage == false && playerChange == false)
            {
                SoundPlay(1);
                SoundPlay(9);
                Player.transform.position = new Vector3(-2, 1.7f, 0);
                Player.GetComponent<Rigidbody2D>().gravityScale = 0;
                PlayerDamage = true;
                DamageExit = true;
                Global.ingame_damage = PlayerDamage;
                DamageTime = Time.time + 0.4f;
                DamageHealth(0);
            }
            else if (collidingObject.gameObject.tag == "Roof_Bottom" && PlayerDamage == false && playerChange == false)
            {
                SoundPlay(1);
                SoundPlay(9);
                Player.transform.position = new Vector3(-2, 1f, 0);
                Player.GetComponent<Rigidbody2D>().gravityScale = 0;
                PlayerDamage = true;
                DamageExit = true;
                Global.ingame_damage = PlayerDamage;
                DamageTime = Time.time + 0.4f;
                DamageHealth(0);
            }
        }
    }

	/// <summary>
	/// Pickups add golds × coinPlus and points × ScorePlus: with a doubler at speed 1.5, a gold
	/// coin gives 40 gold and 300 points. The pickup is not deactivated; its sprite becomes an
	/// effect and it moves 0.3 to the left.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collidingObject){

        if (collidingObject.gameObject.tag == "SilverCoin")
        {
            golds += 10 * coinPlus;
            Score = Score + 100 * ScorePlus;
            collidingObject.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Effect/A_SilverCoinEffect");
            collidingObject.gameObject.GetComponent<Transform>().position = new Vector3(collidingObject.transform.position.x - 0.3f, collidingObject.transform.position.y, collidingObject.transform.position.z);
            collidingObject.gameObject.GetComponent<Animator>().enabled = false;
            SoundPlay(0);
        }
        else if (collidingObject.gameObject.tag == "GoldCoin")
        {
            golds = golds + 20 * coinPlus; //동전 1개획득시 동전 20당 올라감
            Score = Score + 200 * ScorePlus;
            collidingObject.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Effect/A_GoldCoinEffect");
            collidingObject.gameObject.GetComponent<Transform>().position = new Vector3(collidingObject.transform.position.x - 0.3f, collidingObject.transform.position.y, collidingObject.transform.position.z);
            collidingObject.gameObject.GetComponent<Animator>().enabled = false;
            SoundPlay(0);
        }
        else if (collidingObject.gameObject.tag == "BigCoin")
        {
            golds = golds + 30 * coinPlus;
            Score = Score + 300 * ScorePlus;
            collidingObject.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Effect/A_GoldCoinEffect");
            collidingObject.gameObject.GetComponent<Transform>().position = new Vector3(collidingObject.transform.position.x - 0.3f, collidingObject.transform.position.y, collidingObject.transform.position.z);
            collidingObject.gameObject.GetComponent<Animator>().enabled = false;
            SoundPlay(2);
        }
        
        else if (collidingObject.gameObject.tag == "Eat01")
        {
            Score = Score + 100 * ScorePlus;
            collidingObject.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Effect/A_DiaEffect");
            collidingObject.gameObject.GetComponent<Transform>().position = new Vector3(collidingObject.transform.position.x - 0.3f, collidingObject.transform.position.y, collidingObject.transform.position.z);
            SoundPlay(3);
        }
        else if (collidingObject.gameObject.tag == "Eat02") {
            Score = Score + 100 * ScorePlus;
            collidingObject.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Effect/A_DiaEffect");
            collidingObject.gameObject.GetComponent<Transform>().position = new Vector3(collidingObject.transform.position.x - 0.3f, collidingObject.transform.position.y, collidingObject.transform.position.z);
            SoundPlay(3);
        }
        else if (collidingObject.gameObject.tag == "Eat03") {
            Score = Score + 200 * ScorePlus;
            collidingObject.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Effect/A_DiaEffect");
            collidingObject.gameObject.GetComponent<Transform>().position = new Vector3(collidingObject.transform.position.x - 0.3f, collidingObject.transform.position.y, collidingObject.transform.position.z);
            SoundPlay(3);
        }

        else if (collidingObject.gameObject.tag == "GemBlueS")
        {
            Score = Score + 300 * ScorePlus;
            collidingObject.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Effect/D_BlueJemEffect");
            collidingObject.gameObject.GetComponent<Transform>().position = new Vector3(collidingObject.transform.position.x - 0.3f, collidingObject.transform.position.y, collidingObject.transform.position.z);
            SoundPlay(4);
        }
        else if (collidingObject.gameObject.tag == "GemBlueR")
        {
            Score = Score + 500 * ScorePlus;
            collidingObject.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Effect/D_BlueJemEffect");
            collidingObject.gameObject.GetComponent<Transform>().position = new Vector3(collidingObject.transform.position.x - 0.3f, collidingObject.transform.position.y, collidingObject.transform.position.z);
            SoundPlay(4);
        }

        else if (collidingObject.gameObject.tag == "GemGreenS")
        {
            Score = Score + 300 * ScorePlus;
            collidingObject.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Effect/D_GreenJemEffect");
            collidingObject.gameObject.GetComponent<Transform>().position = new Vector3(collidingObject.transform.position.x - 0.3f, collidingObject.transform.position.y, collidingObject.transform.position.z);
            SoundPlay(4);
        }
        else if (collidingObject.gameObject.tag == "GemGreenR")
        {
            Score = Score + 500 * ScorePlus;
            collidingObject.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Effect/D_GreenJemEffect");
            collidingObject.gameObject.GetComponent<Transform>().position = new Vector3(collidingObject.transform.position.x - 0.3f, collidingObject.transform.position.y, collidingObject.transform.position.z);
            SoundPlay(4);
        }

        else if (collidingObject.gameObject.tag == "GemRedS")
        {
            Score = Score + 300 * ScorePlus;
            collidingObject.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Effect/D_RedJemEffect");
            collidingObject.gameObject.GetComponent<Transform>().position = new Vector3(collidingObject.transform.position.x - 0.3f, collidingObject.transform.position.y, collidingObject.transform.position.z);
            SoundPlay(4);
        }
        else if (collidingObject.gameObject.tag == "GemRedR")
        {
            Score = Score + 500 * ScorePlus;
            collidingObject.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Effect/D_RedJemEffect");
            collidingObject.gameObject.GetComponent<Transform>().position = new Vector3(collidingObject.transform.position.x - 0.3f, collidingObject.transform.position.y, collidingObject.transform.position.z);
            SoundPlay(4);
        }
        else if (collidingObject.gameObject.tag == "Item01")
        {
            collidingObject.gameObject.SetActive(false);
            SoundPlay(5);
            if (PlayerChoice == 1)
            {
                healthBarSlider1.value += 40;
            }
            else
            {
                healthBarSlider2.value += 40;
            }
        }

        else if (collidingObject.gameObject.tag == "Obstacle2" && PlayerDamage == false && playerChange == false)
        {
            SoundPlay(1);
            SoundPlay(9);
            Player.GetComponent<Rigidbody2D>().gravityScale = 0;
            PlayerDamage = true;
            DamageExit = true;
            Global.ingame_damage = PlayerDamage;
            DamageTime = Time.time + 0.4f;
            collidingObject.gameObject.SetActive(false);
            DamageHealth(1);
        }
        else if (collidingObject.gameObject.tag == "Obstacle3" && PlayerDamage == false && playerChange == false)
        {
            SoundPlay(1);
            SoundPlay(9);
            Player.GetComponent<Rigidbody2D>().gravityScale = 0;
            PlayerDamage = true;
            DamageExit = true;
            Global.ingame_damage = PlayerDamage;
            DamageTime = Time.time + 0.4f;
            collidingObject.gameObject.SetActive(false);
            DamageHealth(1);
        }
        else if (collidingObject.gameObject.tag == "hurdle01" && PlayerDamage == false && playerChange == false)
        {
            SoundPlay(1);
            SoundPlay(9);
            Player.GetComponent<Rigidbody2D>().gravityScale = 0;
            PlayerDamage = true;
            DamageExit = true;
            Global.ingame_damage = PlayerDamage;
            DamageTime = Time.time + 0.4f;
            collidingObject.gameObject.SetActive(false);
            DamageHealth(3);
        }

        else if (collidingObject.gameObject.tag == "StartLine")
        {
            // Starts the fever through Global.bonus_stage. The line is deactivated so it fires
            // once.
            FeverStart();
            collidingObject.gameObject.SetActive(false);
        }
        else if (collidingObject.gameObject.tag == "FinishLine")
        {
            // On stages 1 to 3 the finish line ends the run as a clear. On stage 4 it switches
            // back to the hell scenery through "N2" and the run continues.
            if (Global.u_stage_select != "4")
            {
                StageClear();
            }
            else
            {
                Global.bonus_stage = "N2";
                bonusMode = false;
            }
            collidingObject.gameObject.SetActive(false);
        }
        
        else if (collidingObject.gameObject.tag == "Eat_100")
        {
            Score = Score + 100 * ScorePlus;
            collidingObject.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Effect/A_DiaEffect");
            collidingObject.gameObject.GetComponent<Transform>().position = new Vector3(collidingObject.transform.position.x - 0.3f, collidingObject.transform.position.y, collidingObject.transform.position.z);
            SoundPlay(3);
        }
        else if (collidingObject.gameObject.tag == "Eat_200") {
            Score = Score + 200 * ScorePlus;
            collidingObject.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Effect/A_DiaEffect");
            collidingObject.gameObject.GetComponent<Transform>().position = new Vector3(collidingObject.transform.position.x - 0.3f, collidingObject.transform.position.y, collidingObject.transform.position.z);
            SoundPlay(3);
        }
        else if (collidingObject.gameObject.tag == "Eat_300") {
            Score = Score + 300 * ScorePlus;
            collidingObject.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Effect/A_DiaEffect");
            collidingObject.gameObject.GetComponent<Transform>().position = new Vector3(collidingObject.transform.position.x - 0.3f, collidingObject.transform.position.y, collidingObject.transform.position.z);
            SoundPlay(3);
        }
        else if (collidingObject.gameObject.tag == "Eat_500") {
            Score = Score + 500 * ScorePlus;
            collidingObject.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Effect/A_DiaEffect");
            collidingObject.gameObject.GetComponent<Transform>().position = new Vector3(collidingObject.transform.position.x - 0.3f, collidingObject.transform.position.y, collidingObject.transform.position.z);
            SoundPlay(3);
        }   
        else if (collidingObject.gameObject.tag == "Item_30")
        {
            collidingObject.gameObject.SetActive(false);
            SoundPlay(5);
            if (PlayerChoice == 1)
            {
                healthBarSlider1.value += 30;
            }
            else
            {
                healthBarSlider2.value += 30;
            }
        }  
        else if (collidingObject.gameObject.tag == "Item_40")
        {
            collidingObject.gameObject.SetActive(false);
            SoundPlay(5);
            if (PlayerChoice == 1)
            {
                healthBarSlider1.value += 40;
            }
            else
            {
                healthBarSlider2.value += 40;
            }
        }  
        else if (collidingObject.gameObject.tag == "Item_60")
        {
            collidingObject.gameObject.SetActive(false);
            SoundPlay(5);
            if (PlayerChoice == 1)
            {
                healthBarSlider1.value += 60;
            }
            else
            {
                healthBarSlider2.value += 60;
            }
        }       
         
    }
    /// <summary>
    /// Hits the active character. The animator is disabled so the chosen hurt sprite stays shown
    /// until Update restores it. The sprite set is picked by re-parsing the saved selection: type 1
    /// shows the skull sprite and other types the damage sprite. Damage is 50 for type 3, 30 for
    /// type 2 and 20 otherwise; the Slider keeps the value from going below its minimum.
    /// </summary>
    void DamageHealth(int type)
    {
	    if (PlayerChoice == 1) { //캐릭터 1 데미지
            Player.gameObject.GetComponent<Animator>().enabled = false; 
			if(int.Parse(Global.u_char01_sel) == 1){
				if (type == 1) {
					Player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Character/01_Hero/H_FireSkull");
				} else { 
					Player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Character/01_Hero/D_FireDemage");
				}
			}
			else if(int.Parse(Global.u_char01_sel) == 2){
				if (type == 1) {
					Player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Character/02_Heroine/H_BikiSkull");
				} else { 
					Player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Character/02_Heroine/D_BikiDamage");
				}
			}
			else if(int.Parse(Global.u_char01_sel) == 3){
				if (type == 1) {
					Player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Character/03_Prisoner/H_PrisonerSkull");
				} else { 
					Player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Character/03_Prisoner/D_PrisonerDamage");
				}
			}
			else if(int.Parse(Global.u_char01_sel) == 4){
				if (type == 1) {
					Player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Character/04_baby/H_BabySkull");
				} else { 
					Player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Character/04_baby/D_BabyDamage");
				}
			}
			// Health loss is applied even when the selection is outside 1 to 4 and no sprite was
			// changed.
			if (type == 3) {
				healthBarSlider1.value -= 50;
			} else {
				if (type == 2) {
					healthBarSlider1.value -= 30;
				} else {
				healthBarSlider1.value -= 20 ;
				}
			}
        }
        else if (PlayerChoice == 2) { //캐릭터 2 데미지
            Player.gameObject.GetComponent<Animator>().enabled = false;
			if(int.Parse(Global.u_char02_sel) == 1){
				if (type == 1) {
					Player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Character/01_Hero/H_FireSkull");
				} else { 
					Player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Character/01_Hero/D_FireDemage");
				}
			}
			else if(int.Parse(Global.u_char02_sel) == 2){
				if (type == 1) {
					Player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Character/02_Heroine/H_BikiSkull");
				} else { 
					Player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Character/02_Heroine/D_BikiDamage");
				}
			}
			else if(int.Parse(Global.u_char02_sel) == 3){
				if (type == 1) {
					Player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Character/03_Prisoner/H_PrisonerSkull");
				} else { 
					Player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Character/03_Prisoner/D_PrisonerDamage");
				}
			}
			else if(int.Parse(Global.u_char02_sel) == 4){
				if (type == 1) {
					Player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Character/04_baby/H_BabySkull");
				} else { 
					Player.GetComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Character/04_baby/D_BabyDamage");
				}
			}
			if (type == 3) {
				healthBarSlider2.value -= 50;
			} else {
				if (type == 2) {
					healthBarSlider2.value -= 30;
				} else {
				healthBarSlider2.value -= 20 ;
				}
			}
          
        }
    }

    /// <summary>
    /// type 1 is the forced swap when character 1 dies (1 to 2 only). type 2 is the paid swap from
    /// the button. Any other type, such as the 0 passed by health() when character 2 dies, swaps
    /// either way at no cost. Every swap starts the blink, which also gives a grace period against
    /// hits.
    /// </summary>
    public void CharChange(int type)
    {
        if (type == 1) //강제 교체 (캐릭터1 사망시)
        {
            if (PlayerChoice == 1 && player2Dead == false)
            {
                animator = Player.gameObject.GetComponent<Animator>();
                animator.runtimeAnimatorController = Resources.Load("Char0" + CharChoice2 + "_Ingame") as RuntimeAnimatorController;
                PlayerChoice = 2;
                Hp1.sortingOrder = -2;
                Hp2.sortingOrder = -1;
                // The HUD offsets are applied in opposite pairs, so swapping back returns both
                // groups to their start; changing one side alone would drift the layout on every
                // swap.
                rect1.localPosition = new Vector3(rect1.localPosition.x + 24, rect1.localPosition.y - 17, 0f);
                rect2.localPosition = new Vector3(rect2.localPosition.x - 24, rect2.localPosition.y + 17, 0f);
                BackBG1.SetActive(true);
                BackBG2.SetActive(false);
                playerChange = true;
            }
        }
        else if (type == 2)
        {
            // Needs a swap left and a partner. The cooldown and disabled button start before the
            // check that the other character is alive, so a refused swap still locks the button
            // for 3 s but keeps the swap.
            if (items3 > 0 && CharChoice2 != 0)
                { //아이템 갯수
                    nextTimeTag = Time.time + 3;
                    TagBtn.GetComponent<Button>().interactable = false;
                    tagDelay = true;
                    if (PlayerChoice == 1 && player2Dead == false)
                    {
                        animator = Player.gameObject.GetComponent<Animator>();
                        animator.runtimeAnimatorController = Resources.Load("Char0" + CharChoice2 + "_Ingame") as RuntimeAnimatorController;
                        PlayerChoice = 2;
                        Hp1.sortingOrder = -2;
                        Hp2.sortingOrder = -1;
                        rect1.localPosition = new Vector3(rect1.localPosition.x + 24, rect1.localPosition.y - 17, 0f);
                        rect2.localPosition = new Vector3(rect2.localPosition.x - 24, rect2.localPosition.y + 17, 0f);
                        BackBG1.SetActive(true);
                        BackBG2.SetActive(false);
                        items3--;
                        playerChange = true;
                    }
                    else if (PlayerChoice == 2 && player1Dead == false)
                    {
                        animator = Player.gameObject.GetComponent<Animator>();
                        animator.runtimeAnimatorController = Resources.Load("Char0" + CharChoice1 + "_Ingame") as RuntimeAnimatorController;
                        PlayerChoice = 1;
                        Hp1.sortingOrder = -1;
                        Hp2.sortingOrder = -2;
                        rect1.localPosition = new Vector3(rect1.localPosition.x - 24, rect1.localPosition.y + 17, 0f);
                        rect2.localPosition = new Vector3(rect2.localPosition.x + 24, rect2.localPosition.y - 17, 0f);
                        BackBG1.SetActive(false);
                        BackBG2.SetActive(true);
                        items3--;
                        playerChange = true;
                    }
                }
           
        }
        else
        {
            // Reached from health() with type 0 when character 2 dies, which switches back to
            // character 1 if it is alive.
            if (PlayerChoice == 1 && player2Dead == false)
            {
                animator = Player.gameObject.GetComponent<Animator>();
                animator.runtimeAnimatorController = Resources.Load("Char0" + CharChoice2 + "_Ingame") as RuntimeAnimatorController;
                PlayerChoice = 2;
                Hp1.sortingOrder = -2;
                Hp2.sortingOrder = -1;
                rect1.localPosition = new Vector3(rect1.localPosition.x + 24, rect1.localPosition.y - 17, 0f);
                rect2.localPosition = new Vector3(rect2.localPosition.x - 24, rect2.localPosition.y + 17, 0f);
                BackBG1.SetActive(true);
                BackBG2.SetActive(false);
                playerChange = true;
            }
            else if (PlayerChoice == 2 && player1Dead == false)
            {
                animator = Player.gameObject.GetComponent<Animator>();
                animator.runtimeAnimatorController = Resources.Load("Char0" + CharChoice1 + "_Ingame") as RuntimeAnimatorController;
                PlayerChoice = 1;
                Hp1.sortingOrder = -1;
                Hp2.sortingOrder = -2;
                rect1.localPosition = new Vector3(rect1.localPosition.x - 24, rect1.localPosition.y + 17, 0f);
                rect2.localPosition = new Vector3(rect2.localPosition.x + 24, rect2.localPosition.y - 17, 0f);
                BackBG1.SetActive(false);
                BackBG2.SetActive(true);
                playerChange = true;
            }           
        }
    }

    /// <summary>
    /// Does nothing during the bonus. Otherwise it drains the active slider 0.1 per call and, every
    /// 10 s, heals the benched character by its UpValue if it is alive: with char02_up 5, slider 2
    /// gains 10 while character 1 plays.
    /// </summary>
    void health()
    {
        if (bonusMode == false)
        {

            // Both empty ends the run at once, whichever character is active.
            if (healthBarSlider1.value <= 0 && healthBarSlider2.value <= 0)
            {
                GameOver();
            }
            else if (PlayerChoice == 1)
            {
                if (healthBarSlider1.value > 0)
                {
                    healthBarSlider1.value -= 0.1f;
                    if (player2Dead == false)
                    {
                        if (Time.time >= RecoveryTime)
                        {
                            RecoveryTime = Time.time + 10;
                            healthBarSlider2.value += UpValue[char02_up - 1];
                        }
                    }
                }
                else
                {
                    // The active character hit 0: it is marked dead, and control passes to the
                    // partner if one exists and is alive; otherwise the run ends.
                    player1Dead = true;
                    if (player2Dead == false && CharChoice2 != 0)
                    {
                        CharChange(1);
                    }
                    else
                    {
                        GameOver();
                    }
                }
            }
            else if (PlayerChoice == 2)
            {
                if (healthBarSlider2.value > 0)
                {
                    healthBarSlider2.value -= 0.1f;
                    if (player1Dead == false)
                    {
                        if (Time.time >= RecoveryTime)
                        {
                            RecoveryTime = Time.time + 10;
                            healthBarSlider1.value += UpValue[char01_up - 1];
                        }
                    }
                }
                else
                {
                    player2Dead = true;
                    if (player1Dead == false)
                    {
                        CharChange(0);
                    }
                    else
                    {
                        GameOver();
                    }
                }
            }
            else
            {
                // Any PlayerChoice other than 1 or 2 ends the run.
                GameOver();
            }
        }
    }

    /// <summary>
    /// Writes the item counts every time. When type &gt; 0 (from GameOver) it also stores this
    /// run's score as u_score and adds the run's gold to u_gold, with coin_count keeping the gold
    /// from being added twice.
    /// </summary>
    private void SaveData(int type)
    {
        Global.u_item01 = items3.ToString();
        Global.u_item02 = items4.ToString();
        PlayerPrefs.SetString("u_item01", Global.u_item01);
        PlayerPrefs.SetString("u_item02", Global.u_item02);
        if (type > 0)
        {
            if (!coin_count)
            {
                Global.u_score = Score.ToString();
                int totalGold = int.Parse(Global.u_gold);
                totalGold += golds;
                Global.u_gold = totalGold.ToString();
                coin_count = true;
            }
            PlayerPrefs.SetString("u_score", Global.u_score);
            PlayerPrefs.SetString("u_gold", Global.u_gold);
        }
    }
	//일시정지 됐을 때
    public void Replay() // 다시하기
    {
        // Saves only the item counts, then restores timeScale, which stays at 0 after Pause or
        // GameOver, before reloading the scene so the new run starts with Awake.
        SaveData(0);
        Time.timeScale = 1f;
        Application.LoadLevel("InGameScene");
    }

    public void MainGo()
    {
        // Same save and timeScale reset as Replay, but loads the lobby scene.
        SaveData(0);
        Time.timeScale = 1f;
        Application.LoadLevel("LobbyScene");
    }

	//인 게임에서 스크린 좌측의 버튼을 눌렀을 때
    public void Pause() // 정지
    {
        // Time.timeScale 0 stops Time.time and deltaTime, so every timer, the Meter and physics
        // freeze while Update keeps polling.
        Time.timeScale = 0f;
        Pause_GUI.SetActive(true);
    }

    public void UnPause() //클릭 X 해세
    {
        // Resumes at normal speed; the Escape toggle also calls this.
        Time.timeScale = 1f;
        Pause_GUI.SetActive(false);
    }

    public void FeverStart()
    {
        // Only sets the state; Update's "Y" branch does the scenery and music switch on the next
        // frame.
        Global.bonus_stage = "Y";
    }

    public void StageClear()
    {
        // The unlock only advances when the cleared stage is the highest unlocked one: with unlock
        // "3", clearing stage 1 changes nothing. Stage 4 never comes here, because its finish line
        // goes to "N2" instead.
        if (stage_select == 1)
        {
            if (Global.u_stage_unlock == "1")
            {
                Global.u_stage_unlock = "2";
                PlayerPrefs.SetString("u_stage_unlock", "2");
            }
        }
        else if (stage_select == 2)
        {
            if (Global.u_stage_unlock == "2")
            {
                Global.u_stage_unlock = "3";
                PlayerPrefs.SetString("u_stage_unlock", "3");
            }
        }
        else if (stage_select == 3)
        {
            if (Global.u_stage_unlock == "3")
            {
                Global.u_stage_unlock = "4";
                PlayerPrefs.SetString("u_stage_unlock", "4");
            }
        }
        // Must be set before GameOver so it shows the "clear" banner.
        stageClear = true;
        GameOver();
    }

    /// <summary>
    /// Called from Update, health() or StageClear. It sets gameover_start and isGameOver, so Update
    /// and health() do not call it again, and the back key no longer pauses or resumes the run.
    /// Play count and best gold are also guarded by count_first.
    /// </summary>
    public void GameOver()
    {
        gameover_start = true;
        isGameOver = true;
        // "#,##0" shows a zero score or gold as "0", unlike the "#,###" format used in Update.
        Final_GUI.transform.Find("Canvas").transform.Find("score").GetComponent<Text>().text = string.Format("{0:#,##0}", Score);
        Final_GUI.transform.Find("Canvas").transform.Find("CoinTxt").GetComponent<Text>().text = string.Format("{0:#,##0}", golds);
        if (stageClear)
        {
            FinishGUI.transform.Find("gameover").gameObject.SetActive(false);
            FinishGUI.transform.Find("clear").gameObject.SetActive(true);
        }
        else
        {
            FinishGUI.transform.Find("gameover").gameObject.SetActive(true);
            FinishGUI.transform.Find("clear").gameObject.SetActive(false);
        }

        // Playtime is rounded to whole seconds before comparing with the saved best; 63.6 s counts
        // as 64.
        if (System.Math.Round(PlayTime) > int.Parse(Global.myrecord_playtime))
        {
            Global.myrecord_playtime = System.Math.Round(PlayTime).ToString();
        }
        if (!count_first)
        {
            Global.myrecord_play = (int.Parse(Global.myrecord_play) + 1).ToString();

            if (golds > int.Parse(Global.myrecord_gold))
            {
                Global.myrecord_gold = golds.ToString();
            }
            count_first = true;
        }

        // Score is a float, so the stored best may have a decimal part and is read as a float.
        if (Score > float.Parse(Global.myrecord_score))
        {
            // The new best is saved to PlayerPrefs at once and sent to the GPGS component by
            // message name.
            Global.myrecord_score = Score.ToString();
            PlayerPrefs.SetString("myrecord_score", Global.myrecord_score);

            //excution SendBoardScore
            GPGS.SendMessage("SendBoardScore");
            Final_GUI.transform.Find("Canvas").transform.Find("newrecord").gameObject.SetActive(true);
            SoundPlay(6);
        }

        // Each stage has its own persisted play counter. The early plays send first-time and
        // retention events with their count in the label, counts of 10 and above share one
        // "10over" label, and the first play also reports a stage-play event.
        if (stage_select == 1)
        {
            Global.IGA_PlayGame1++;
            PlayerPrefs.SetInt("IGA_PlayGame1", Global.IGA_PlayGame1);
            if (Global.IGA_PlayGame1 == 1)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Play_easy1");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_easy1");

                //granmonster 이벤트관련 추가
                granmonster.EventManager.EventComplete("YOUR_EVENT_PUBLIC_KEY", "easy_play");
            }
            else if (Global.IGA_PlayGame1 == 2)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Play_easy2");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_easy2");
            }
            else if (Global.IGA_PlayGame1 == 3)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Play_easy3");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_easy3");
            }
            else if (Global.IGA_PlayGame1 == 4)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Play_easy4");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_easy4");
            }
            else if (Global.IGA_PlayGame1 == 5)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Play_easy5over");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_easy5");
            }
            else if (Global.IGA_PlayGame1 == 6)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_easy6");
            }
            else if (Global.IGA_PlayGame1 == 7)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_easy7");
            }
            else if (Global.IGA_PlayGame1 == 8)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_easy8");
            }
            else if (Global.IGA_PlayGame1 == 9)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_easy9");
            }
            else
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_easy10over");
            }
        }
        else if (stage_select == 2)
        {
            Global.IGA_PlayGame2++;
            PlayerPrefs.SetInt("IGA_PlayGame2", Global.IGA_PlayGame2);
            if (Global.IGA_PlayGame2 == 1)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Play_normal1");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_normal1");

                //granmonster 이벤트관련 추가
                granmonster.EventManager.EventComplete("YOUR_EVENT_PUBLIC_KEY", "normal_play");
            }
            else if (Global.IGA_PlayGame2 == 2)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Play_normal2");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_normal2");
            }
            else if (Global.IGA_PlayGame2 == 3)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Play_normal3");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_normal3");
            }
            else if (Global.IGA_PlayGame2 == 4)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Play_normal4");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_normal4");
            }
            else if (Global.IGA_PlayGame2 == 5)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Play_normal5over");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_normal5");
            }
            else if (Global.IGA_PlayGame2 == 6)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_normal6");
            }
            else if (Global.IGA_PlayGame2 == 7)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_normal7");
            }
            else if (Global.IGA_PlayGame2 == 8)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_normal8");
            }
            else if (Global.IGA_PlayGame2 == 9)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_normal9");
            }
            else
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_normal10over");
            }
        }
        else if (stage_select == 3)
        {
            Global.IGA_PlayGame3++;
            PlayerPrefs.SetInt("IGA_PlayGame3", Global.IGA_PlayGame3);
            if (Global.IGA_PlayGame3 == 1)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Play_hard1");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hard1");

                //granmonster 이벤트관련 추가
                granmonster.EventManager.EventComplete("YOUR_EVENT_PUBLIC_KEY", "hard_play");
            }
            else if (Global.IGA_PlayGame3 == 2)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Play_hard2");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hard2");
            }
            else if (Global.IGA_PlayGame3 == 3)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Play_hard3over");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hard3");
            }
            else if (Global.IGA_PlayGame3 == 4)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hard4");
            }
            else if (Global.IGA_PlayGame3 == 5)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hard5");
            }
            else if (Global.IGA_PlayGame3 == 6)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hard6");
            }
            else if (Global.IGA_PlayGame3 == 7)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hard7");
            }
            else if (Global.IGA_PlayGame3 == 8)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hard8");
            }
            else if (Global.IGA_PlayGame3 == 9)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hard9");
            }
            else
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hard10over");
            }
        }
        else if (stage_select == 4)
        {
            Global.IGA_PlayGame4++;
            PlayerPrefs.SetInt("IGA_PlayGame4", Global.IGA_PlayGame4);
            if (Global.IGA_PlayGame4 == 1)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Play_hell1");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hell1");

                //granmonster 이벤트관련 추가
                granmonster.EventManager.EventComplete("YOUR_EVENT_PUBLIC_KEY", "hell_play");
            }
            else if (Global.IGA_PlayGame4 == 2)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Play_hell2");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hell2");
            }
            else if (Global.IGA_PlayGame4 == 3)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Play_hell3over");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hell3");
            }
            else if (Global.IGA_PlayGame4 == 4)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hell4");
            }
            else if (Global.IGA_PlayGame4 == 5)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hell5");
            }
            else if (Global.IGA_PlayGame4 == 6)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hell6");
            }
            else if (Global.IGA_PlayGame4 == 7)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hell7");
            }
            else if (Global.IGA_PlayGame4 == 8)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hell8");
            }
            else if (Global.IGA_PlayGame4 == 9)
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hell9");
            }
            else
            {
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Play_hell10over");
            }
        }

        // Grade bands in steps of 40,000: below 40,000 is d, then c, b, a, and 160,000 or more is
        // s; for example 95,000 gives b.
        if (Score < 40000)
        {
            Final_GUI.transform.Find("Canvas").transform.Find("grade").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/UI_grade_d");
        }
        else if(Score < 80000)
        {
            Final_GUI.transform.Find("Canvas").transform.Find("grade").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/UI_grade_c");
        }
        else if (Score < 120000)
        {
            Final_GUI.transform.Find("Canvas").transform.Find("grade").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/UI_grade_b");
        }
        else if (Score < 160000)
        {
            Final_GUI.transform.Find("Canvas").transform.Find("grade").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/UI_grade_a");
        }
        else
        {
            Final_GUI.transform.Find("Canvas").transform.Find("grade").GetComponent<Image>().sprite = Resources.Load<Sprite>("GUIImage/UI_grade_s");
        }

        if (coinPlus == 2)
        {
            Final_GUI.transform.Find("Canvas").transform.Find("Coinx2").gameObject.SetActive(true);
        }
        // Best playtime, best gold and play count are written together after the comparisons above
        // have updated Global.
        PlayerPrefs.SetString("myrecord_playtime", Global.myrecord_playtime);
        PlayerPrefs.SetString("myrecord_gold", Global.myrecord_gold);
        PlayerPrefs.SetString("myrecord_play", Global.myrecord_play);
        SaveData(1);

        // Freezes gameplay and shows the finish banner; game_finish starts the frame countdown in
        // Update that leads to the ad or the final panel.
        Time.timeScale = 0f;
        FinishGUI.SetActive(true);
        game_finish = true;
        // A new interstitial is requested only if the one made in Awake is not ready. Each request
        // builds a new ad object, so the old one is destroyed first.
        if (!interstitial.IsLoaded())
        {
            interstitial.Destroy();
            RequestInterstitial();
        }
    }

    /// <summary>
    /// Each call builds a new ad object. The close handler is attached before loading so a shown ad
    /// always leads back to the final panel.
    /// </summary>
    private void RequestInterstitial()
    {
        adUnitIdInterst = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
        interstitial = new GoogleMobileAds.Api.InterstitialAd(adUnitIdInterst);
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.LoadAd(createAdRequest());

    } 
    private GoogleMobileAds.Api.AdRequest createAdRequest()
    {
        // A default request with no extra targeting.
        return new GoogleMobileAds.Api.AdRequest.Builder().Build();
    }
    
    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        // Releases the shown ad, then opens the final panel that Update held back while the ad was
        // showing.
        interstitial.Destroy();
        Final_GUI.SetActive(true);
    }

}
