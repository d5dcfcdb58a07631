/*
 * Builds, at start, an ordered list of inactive block copies whose makeup depends on the selected
 * stage, then on a timer switches them on one at a time in list order, pausing while the game
 * reports damage. Awake fixes the list length per stage, Start fills it, and Update walks it
 * through objIdx, with GetPooledObj doing the activation. Within each block array certain indices
 * are kept out of random draws and placed only at fixed list positions. After a stage's list is
 * spent, and at fixed counts in stage 4, Update spawns bonus and line blocks instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectManager : MonoBehaviour {

    public GameObject[] EasyBlock;
    public GameObject[] NormalBlock;
    public GameObject[] HardBlock;
    public GameObject[] HellBlock;
    public GameObject[] BonusBlock;
    public GameObject[] LineBlock;

    /// <summary>
    /// Time.time at or after which Update takes its next spawn step; starting at 0 makes the first
    /// unpaused frame spawn at once.
    /// </summary>
    private float nextTime;
    /// <summary>
    /// Seconds between regular spawns, 5 until Update first sets it from the game speed.
    /// </summary>
    private float TimeLeft = 5.0f;
    /// <summary>
    /// Count of spawn steps taken; it caps stages 1 to 3 and, in stage 4, selects the bonus points.
    /// Unlike objIdx it also advances when a stage 4 bonus ends.
    /// </summary>
    private int mapTotal;
    /// <summary>
    /// Bonus items spawned in the current bonus run; 0 means the run has not started, and in stage
    /// 4 a regular spawn resets it.
    /// </summary>
    private int bonusTotal;
    private bool firstLoading = true;
    /// <summary>
    /// Read only while Start builds stage 2: it lets the first draw of EasyBlock index 2 through
    /// and turns later ones into index 1.
    /// </summary>
    private int hpItem;

    /// <summary>
    /// Set to the most recent instance in Awake, so the last one awakened wins.
    /// </summary>
    public static ObjectManager current = null;
    /// <summary>
    /// List length for the chosen stage; stays 0 for any stage other than 1 to 4, which leaves the
    /// list empty.
    /// </summary>
    private int PoolAmount_A;
    /// <summary>
    /// Next list position to activate; GetPooledObj reads it and Update advances it.
    /// </summary>
    private int objIdx = 0;

    List<GameObject> PoolObjs_A;

    void Awake()
    {
        current = this;
        // Lengths match the Update caps: stage 1 spawns while mapTotal is at most 7, so 8 times;
        // stage 2 19 times; stage 3 21 times; stage 4 while objIdx is below 101.
        if (Global.u_stage_select == "1")
        {
            PoolAmount_A = 8;
        }
        else if (Global.u_stage_select == "2")
        {
            PoolAmount_A = 19;
        }
        else if (Global.u_stage_select == "3")
        {
            PoolAmount_A = 21;
        }
        else if (Global.u_stage_select == "4")
        {
            PoolAmount_A = 101;
        }
    }

    void Start()
    {

        PoolObjs_A = new List<GameObject>();
        // Every block is made at this object's x and z, 0.18 below its y, and left inactive until
        // Update turns it on.
        float Yvalue = transform.position.y - 0.18f;

        // Each pass makes one block for position i; every branch of stages 1 to 4 assigns block,
        // and for other stages the loop does not run, so block is set by the time SetActive is
        // called. Integer Random.Range excludes its upper bound throughout.
        for (int i = 0; i < PoolAmount_A ; ++i)
        {
            GameObject block = null;

            if (Global.u_stage_select == "1")
            {

                int randomMap = Random.Range(0, EasyBlock.Length);
                // Position 4 always gets EasyBlock index 2; elsewhere a draw of 2 becomes 1, so
                // index 2 appears exactly once in stage 1.
                if (i == 4)
                {
                    randomMap = 2;
                    block = (GameObject)Instantiate(EasyBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                }
                else
                {
                    randomMap = Random.Range(0, EasyBlock.Length);

                    if (randomMap == 2)
                    {
                        block = (GameObject)Instantiate(EasyBlock[randomMap - 1], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                    }
                    else
                    {
                        block = (GameObject)Instantiate(EasyBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                    }
                }
            }
            else if (Global.u_stage_select == "2")
            {

                int randomMap;
                // Positions 0 to 6 draw from EasyBlock, keeping only the first draw of index 2;
                // positions 7 to 18 use NormalBlock.
                if (i <= 6)
                {
                    randomMap = Random.Range(0, EasyBlock.Length);
                    if (randomMap == 2 && hpItem == 0)
                    {
                        block = (GameObject)Instantiate(EasyBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                        hpItem++;
                    }
                    else if (randomMap == 2 && hpItem != 0)
                    {
                        block = (GameObject)Instantiate(EasyBlock[randomMap - 1], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                    }
                    else
                    {
                        block = (GameObject)Instantiate(EasyBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                    }
                }
                else
                {
                    randomMap = Random.Range(0, NormalBlock.Length);

                    // Position 10 takes NormalBlock index 0 or 5 with even odds; other positions
                    // shift a draw of 0 or 5 up by one, so those two indices occur only here, and
                    // NormalBlock needs an entry at 6 whenever 5 can be drawn.
                    if (i == 10)
                    {
                        randomMap = Random.Range(0, 2);
                        if (randomMap == 0)
                        {
                            randomMap = 0;
                        }
                        else
                        {
                            randomMap = 5;
                        }
                        block = (GameObject)Instantiate(NormalBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                        hpItem++;
                    }
                    else
                    {
                        randomMap = Random.Range(0, NormalBlock.Length);
                        if (randomMap == 0 || randomMap == 5)
                        {
                            block = (GameObject)Instantiate(NormalBlock[randomMap + 1], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                        }
                        else
                        {
                            block = (GameObject)Instantiate(NormalBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                        }
                    }
                }
            }
            else if (Global.u_stage_select == "3")
            {
                int randomMap;
                // Positions 0 to 8 follow the same NormalBlock rule with the fixed slot at 5;
                // positions 9 to 20 use HardBlock.
                if (i <= 8)
                {   
                    randomMap = Random.Range(0, NormalBlock.Length);
                    if (i == 5)
                    {
                        randomMap = Random.Range(0, 2);
                        if (randomMap == 0)
                        {
                            randomMap = 0;
                        }
                        else
                        {
                            randomMap = 5;
                        }
                        block = (GameObject)Instantiate(NormalBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                        hpItem++;
                    }
                    else
                    {
                        randomMap = Random.Range(0, NormalBlock.Length);
                        if (randomMap == 0 || randomMap == 5)
                        {
                            block = (GameObject)Instantiate(NormalBlock[randomMap + 1], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                        }
                        else
                        {
                            block = (GameObject)Instantiate(NormalBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                        }
                    }
                }
                else
                {
                    // Position 11 takes HardBlock index 7 or 14 and position 17 takes 14 or 18;
                    // elsewhere 7, 14 and 18 are shifted up by one, so these indices come only
                    // from the two fixed slots.
                    if (i == 11)
                    {
                        randomMap = Random.Range(0, 2);
                        if (randomMap == 0)
                        {
                            randomMap = 7;
                        }
                        else
                        {
                            randomMap = 14;
                        }
                        block = (GameObject)Instantiate(HardBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                        hpItem++;
                    }
                    else if(i == 17)
                    {
                        randomMap = Random.Range(0, 2);
                        if (randomMap == 0)
                        {
                            randomMap = 14;
                        }
                        else
                        {
                            randomMap = 18;
                        }
                        block = (GameObject)Instantiate(HardBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                        hpItem++;
                    }
                    else
                    {
                        randomMap = Random.Range(0, HardBlock.Length);
                        if (randomMap == 7 || randomMap == 14 || randomMap == 18)
                        {
                            block = (GameObject)Instantiate(HardBlock[randomMap + 1], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                        }
                        else
                        {
                            block = (GameObject)Instantiate(HardBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                        }
                    }
                }

            }else if (Global.u_stage_select == "4")
            {
                // Stage 4 rises in tiers: positions 0 to 2 Easy, 3 to 5 Normal, 6 to 9 Hard, 10 to
                // 15 Hell, each with that array's special indices shifted out; 16 and every 12th
                // position after it up to 100 hold a special block, and the rest mix Normal, Hard
                // and Hell.
                if (i <= 2)
                {
                    int randomMap = Random.Range(0, EasyBlock.Length);
                    if (randomMap == 2)
                    {
                        randomMap = 3;
                    }
                    block = (GameObject)Instantiate(EasyBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                }
                else if (i <= 5)
                {
                    int randomMap = Random.Range(0, NormalBlock.Length);

                    if (randomMap == 0 || randomMap == 5)
                    {
                        randomMap++;
                    }
                    block = (GameObject)Instantiate(NormalBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks

                }
                else if (i <= 9)
                {
                    int randomMap = Random.Range(0, HardBlock.Length);
                    if (randomMap == 7 || randomMap == 14 || randomMap == 18)
                    {
                        randomMap = randomMap + 1;
                    }
                    block = (GameObject)Instantiate(HardBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                }
                else if (i <= 15)
                {
                    // The draw leaves out the last four HellBlock entries; at position 15 the
                    // index is instead 16 plus 0 to 3, e.g. a roll of 2 gives 18, which the 0/3/6
                    // shift then leaves alone.
                    int randomMap = Random.Range(0, HellBlock.Length - 4);
                    if (i == 15 || i == 21 || i == 27 || i == 33 || i == 39 || i == 45 || i == 51 || i == 57 || i == 63)
                    {
                        randomMap = Random.Range(0, 4);
                        randomMap += 16;
                    }
                    if (randomMap == 0 || randomMap == 3 || randomMap == 6)
                    {
                        randomMap++;
                    }
                    block = (GameObject)Instantiate(HellBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                }
                else if (i == 16 || i == 28 || i == 40 || i == 52 || i == 64 || i == 76 || i == 88 || i == 100)
                {
                    // Special slots cycle by tier: 16 gets EasyBlock 2, 28 NormalBlock 0 or 5, 40
                    // HardBlock 7, 14 or 18, and 52 through 100 HellBlock 0, 3 or 6, each choice
                    // equally likely.
                    if (i == 16)
                    {
                        int randomMap = 2;
                        block = (GameObject)Instantiate(EasyBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                    }
                    else if (i == 28)
                    {
                        int randomMap = Random.Range(0, 2);
                        if (randomMap == 0)
                        {
                            randomMap = 0;
                        }
                        else if (randomMap == 1)
                        {
                            randomMap = 5;
                        }
                        block = (GameObject)Instantiate(NormalBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                    }
                    else if (i == 40)
                    {
                        int randomMap = Random.Range(0, 3);
                        if (randomMap == 0)
                        {
                            randomMap = 7;
                        }
                        else if (randomMap == 1)
                        {
                            randomMap = 14;
                        }
                        else
                        {
                            randomMap = 18;
                        }
                        block = (GameObject)Instantiate(HardBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                    }
                    else
                    {
                        int randomMap = Random.Range(0, 3);
                        if (randomMap == 0)
                        {
                            randomMap = 0;
                        }
                        else if (randomMap == 1)
                        {
                            randomMap = 3;
                        }
                        else
                        {
                            randomMap = 6;
                        }
                        block = (GameObject)Instantiate(HellBlock[randomMap], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                    }
                }
                else
                {
                    // Picks the tier with equal odds (0 Normal, 1 Hard, 2 Hell), then draws within
                    // it, shifting special indices up by one; this Hell draw spans the whole
                    // array, unlike positions 10 to 15.
                    int randomMap = Random.Range(0, 3);

                    if (randomMap == 0)
                    {
                        int randomMap_normal = Random.Range(0, NormalBlock.Length);
                        if (randomMap_normal == 0 || randomMap_normal == 5)
                        {
                            randomMap_normal++;
                        }
                        block = (GameObject)Instantiate(NormalBlock[randomMap_normal], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                    }
                    else if (randomMap == 1)
                    {
                        int randomMap_hard = Random.Range(0, HardBlock.Length);

                        if (randomMap_hard == 7 || randomMap_hard == 14 || randomMap_hard == 18)
                        {
                            randomMap_hard++;
                        }
                        block = (GameObject)Instantiate(HardBlock[randomMap_hard], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                    }
                    else
                    {
                        int randomMap_hell = Random.Range(0, HellBlock.Length);
                        if (randomMap_hell == 0 || randomMap_hell == 3 || randomMap_hell == 6)
                        {
                            randomMap_hell++;
                        }
                        block = (GameObject)Instantiate(HellBlock[randomMap_hell], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                    }

                }
            }
            // Kept inactive so GetPooledObj can tell unreleased blocks by activeInHierarchy.
            block.SetActive(false);
            PoolObjs_A.Add(block);
        }
    }

    /// <summary>
    /// Activates and returns the block at objIdx if it is not already active in the hierarchy,
    /// otherwise returns null; it never advances objIdx, so callers must, and objIdx must be below
    /// the list length or the indexer throws.
    /// </summary>
    public GameObject GetPooledObj()
    {
        if (!PoolObjs_A[objIdx].activeInHierarchy)
        {
            PoolObjs_A[objIdx].SetActive(true);
            return PoolObjs_A[objIdx];
        }
        return null;

    }

    void Update()
    {
        // While Global.ingame_damage is true no spawn happens and nextTime stays put, so a step
        // that came due fires on the first frame after damage ends.
        if (Global.ingame_damage == false)
        {
            if (Time.time >= nextTime)
            {

                // Exact float matches only: speeds 1, 1.5 and 2 give 8.6, 7.6 and 6.6 seconds, and
                // any other speed keeps the previous TimeLeft.
                if (Global.game_speed == 1.0f)
                {
                    TimeLeft = 8.6f;
                }
                else if (Global.game_speed == 1.5f)
                {
                    TimeLeft = 7.6f;
                }
                else if (Global.game_speed == 2.0f)
                {
                    TimeLeft = 6.6f;
                }

                float Yvalue = transform.position.y - 0.18f;

                // Stages 1 to 3 release one block per step until mapTotal passes the cap, e.g.
                // stage 1 releases positions 0 to 7 at mapTotal 0 to 7 and then falls through to
                // the bonus branch below.
                if (Global.u_stage_select == "1" && mapTotal <= 7)
                {
                    nextTime = Time.time + TimeLeft;
                    GetPooledObj();
                    objIdx++;
                    mapTotal++;
                }
                else if (Global.u_stage_select == "2" && mapTotal <= 18)
                {
                    nextTime = Time.time + TimeLeft;
                    GetPooledObj();
                    mapTotal++;
                    objIdx++;
                }
                else if (Global.u_stage_select == "3" && mapTotal <= 20)
                {
                    nextTime = Time.time + TimeLeft;
                    GetPooledObj();
                    mapTotal++;
                    objIdx++;
                }
                else if (Global.u_stage_select == "4" && objIdx < PoolAmount_A)
                {
                    // At these counts no pooled block is released and objIdx stays the same until
                    // the bonus ends.
                    if (mapTotal == 16 || mapTotal == 28 || mapTotal == 40 || mapTotal == 52 || mapTotal == 64 || mapTotal == 76
                            || mapTotal == 88 || mapTotal == 100)
                    {
                        // With bonus_stage "0", each 4.5 s step adds a random BonusBlock while
                        // bonusTotal is 4 or less; past that it places LineBlock[1] and moves
                        // mapTotal off the bonus count, so the next step is regular.
                        if (Global.bonus_stage == "0")
                        {
                            nextTime = Time.time + 4.5f; //보너스 스테이지
                            Global.game_speed_plus = 3f;
                            if (bonusTotal <= 4)
                            {
                                int randomItem = Random.Range(0, BonusBlock.Length);
                                Instantiate(BonusBlock[randomItem], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                                bonusTotal++;
                            }
                            else
                            {
                                Instantiate(LineBlock[1], new Vector3(transform.position.x - 502.0f, Yvalue - 365.0f, transform.position.z), Quaternion.identity);
                                mapTotal++;
                            }
                        }
                        // Reached with bonusTotal still 0 only when bonus_stage is not "0", since
                        // the branch above raises it; then LineBlock[0] is placed once and the
                        // next check comes 1 s later. If bonus_stage is not "0" and bonusTotal is
                        // nonzero, nothing is placed and nextTime is not moved, so the check
                        // repeats every frame.
                        if (bonusTotal == 0)
                        {
                            Debug.Log("스타트 " + transform.position.x + " " + Yvalue);
                            Instantiate(LineBlock[0], new Vector3(transform.position.x - 502.0f, Yvalue - 365.0f, transform.position.z), Quaternion.identity);
                            bonusTotal++;
                            nextTime = Time.time + 1f;
                        }
                       
                    }
                    else
                    {
                        // A regular step ends any bonus run: the counter and the speed bonus are
                        // cleared before the next block is released.
                        bonusTotal = 0;
                        Global.game_speed_plus = 0f;
                        GetPooledObj();
                        objIdx++;
                        mapTotal++;
                        nextTime = Time.time + TimeLeft;
                    }
                }
                else
                {
                    // Also reached for unknown stage values. The same bonus sequence runs here,
                    // but nothing advances mapTotal or resets bonusTotal, so once past 4 it places
                    // LineBlock[1] every 4.5 s for as long as bonus_stage is "0".
                    if (Global.bonus_stage == "0")
                    {
                        nextTime = Time.time + 4.5f; //보너스 스테이지
                        Global.game_speed_plus = 3f;
                        if (bonusTotal <= 4)
                        {
                            int randomItem = Random.Range(0, BonusBlock.Length);
                            Instantiate(BonusBlock[randomItem], new Vector3(transform.position.x, Yvalue, transform.position.z), Quaternion.identity); //Blocks
                            bonusTotal++;
                        }
                        else
                        {
                            Instantiate(LineBlock[1], new Vector3(transform.position.x - 502.0f, Yvalue - 365.0f, transform.position.z), Quaternion.identity);
                        }
                    }

                    if(bonusTotal == 0)
                        {
                            Debug.Log("스타트 " + transform.position.x + " " + Yvalue);
                            Instantiate(LineBlock[0], new Vector3(transform.position.x - 502.0f, Yvalue - 365.0f, transform.position.z), Quaternion.identity);
                            bonusTotal++;
                            nextTime = Time.time + 1f;
                        }
                    
                }
            }

            // Checked every unpaused frame, apart from the timer: once this object's x is below
            // -8.61 it deactivates its own GameObject, which stops further Update calls.
            if (transform.position.x < -8.61f)
            {
                gameObject.SetActive(false);
            }
        }
    }

}
