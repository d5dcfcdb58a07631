/*
 * Spawns level blocks from the spawner's own position on a timer, taking prefabs from six arrays
 * according to Global.u_stage_select and a running spawn counter. Each frame while
 * Global.ingame_damage is false, Update waits for nextTime, sets the spawn interval from
 * Global.game_speed, then follows a stage-specific schedule keyed on mapTotal. Stages 1 to 3 run a
 * fixed number of spawns and then fall into a repeating bonus loop, which any other stage value
 * enters at once, while stage 4 moves through tiers and has a bonus phase every twelve counts from
 * 16 up to 100. Some prefab indices are spawned only at scheduled counts or once per hpItem, and
 * are otherwise shifted to a neighbouring index. The bonus steps set Global.game_speed_plus, which
 * RoofScroll adds to its scroll speed.
 */
using UnityEngine;

/// <summary>
/// Each prefab array must be long enough for the fixed indices used below, such as EasyBlock[3],
/// NormalBlock[6], HardBlock[19] and HellBlock[20], or Instantiate's argument throws
/// IndexOutOfRangeException.
/// </summary>
public class ObjectManager1 : MonoBehaviour
{
	/// <summary>
	/// Spawn interval in seconds; it stays at 5, or at its last value, when Global.game_speed is
	/// none of 1, 1.5 or 2, because those are exact float comparisons.
	/// </summary>
	float TimeLeft = 5f;
    public GameObject[] EasyBlock;
    public GameObject[] NormalBlock;
    public GameObject[] HardBlock;
    public GameObject[] HellBlock;
    public GameObject[] BonusBlock;
    public GameObject[] LineBlock;
    /// <summary>
    /// Zero at start, so the first frame with ingame_damage false spawns immediately.
    /// </summary>
    private float nextTime = 0f;
	private bool firstLoading = true;
    /// <summary>
    /// Counts scheduled spawns and picks the schedule step; the stage 1 to 3 bonus loop never
    /// changes it, so that loop repeats for as long as the object exists.
    /// </summary>
    private int mapTotal = 0;
    /// <summary>
    /// Counts bonus-phase spawns: up to five BonusBlock entries, then the LineBlock step; stage 4's
    /// regular branches reset it to 0.
    /// </summary>
    private int bonusTotal = 0;
    /// <summary>
    /// Shared by all tiers of a stage and never reset, so in stage 2 an earlier EasyBlock[2] spawn
    /// also uses up the single unshifted slot of the normal tier.
    /// </summary>
    private int hpItem = 0; //잡몹에 hp가 안생기게하기위해 보너스 이후 처음에는 임시로 늘림 


    /// <summary>
    /// While Global.ingame_damage is true nothing spawns, but nextTime is kept, so a spawn that
    /// came due in that time fires on the first frame after it clears.
    /// </summary>
    void Update()
    {
        if (Global.ingame_damage == false)
        {
            if (Time.time >= nextTime)
            {
				// 1 gives 8.7 s, 1.5 gives 7.7 s and 2 gives 6.7 s between spawns; the bonus
				// branches later override nextTime with 4.5 s or 1 s instead.
				if(Global.game_speed == 1) //난이도 1
				{
					TimeLeft = 8.7f;
				}
				else if(Global.game_speed == 1.5f) //난이도 2(히든)
				{
					 TimeLeft = 7.7f;
				}
				else if(Global.game_speed == 2) //난이도 3
				{
					 TimeLeft = 6.7f;
				}

                // Every spawn except the LineBlock ones uses this height together with the
                // spawner's own x and z.
                float BlockPos = (gameObject.transform.position.y - 0.18f); //y : -0.18 위치값조정
                //1스테이지
                if (Global.u_stage_select == "1" && mapTotal <= 7)
                {
                    // Stage 1 covers counts 0 to 7, eight spawns, all from EasyBlock; after that
                    // the final else branch takes over.
                    nextTime = Time.time + TimeLeft; 

                    int MapRandom;

                    // Count 4 always gets index 2, whatever was drawn before.
                    if (mapTotal == 4)
                    {
						MapRandom = 2;
                    }
                    else
                    {
						
						// Integer Random.Range excludes its upper bound, so this gives 0 to
						// EasyBlock.Length - 1.
						MapRandom = Random.Range(0, EasyBlock.Length);
						
                    }

                    // Only the first index-2 pick is spawned as index 2, and later ones use index
                    // 1; for example, a draw of 2 at count 1 sets hpItem to 1, so the forced pick
                    // at count 4 spawns EasyBlock[1].
                    if (MapRandom == 2 && hpItem == 0) //잡몹에 hp가 안생기게하기위해 보너스 이후 처음에는 hp가 없는 블럭 임시로 만듬
                    {
                        Instantiate(EasyBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);                        
                        hpItem++;
                    }
                    else if (MapRandom == 2 && hpItem != 0)
                    {
                        Instantiate(EasyBlock[MapRandom - 1], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                    }
                    else
                    {
                        Instantiate(EasyBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);                        
                    }
                    // Raised once per spawn in stages 1 to 3, which is what ends each stage's
                    // schedule.
                    mapTotal++;

                }

				else if(Global.u_stage_select == "2" && mapTotal <= 18)
				{
					 // Stage 2 covers counts 0 to 18, nineteen spawns: EasyBlock up to count 6 and
					 // NormalBlock after it.
					 nextTime = Time.time + TimeLeft; 
			
					 int MapRandom;

                    if (mapTotal <= 6)
                    {
						MapRandom = Random.Range(0, EasyBlock.Length);
                        if (MapRandom == 2 && hpItem == 0) //잡몹에 hp가 안생기게하기위해 보너스 이후 처음에는 hp가 없는 블럭 임시로 만듬
                        {
                            Instantiate(EasyBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                            hpItem++;
                        }
                        else if (MapRandom == 2 && hpItem != 0)
                        {
                            Instantiate(EasyBlock[MapRandom - 1], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                        }
                        else
                        {
                            Instantiate(EasyBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                        }
                    }
                    else 
                    {
                        // Count 10 forces NormalBlock index 0 or 5 with equal odds.
                        if (mapTotal == 10)
                        {
                            MapRandom = Random.Range(0, 2);

                            if (MapRandom == 0)
                            {
                                MapRandom = 0;
                            }
                            else
                            {
                                MapRandom = 5;
                            }
                        }
                        else
                        {
                        MapRandom = Random.Range(0, NormalBlock.Length);
                        }

                        // Indices 0 and 5 spawn unshifted only while hpItem is 0, otherwise as 1
                        // or 6; since hpItem also counts the easy tier's index-2 spawn, a run that
                        // already produced EasyBlock[2] turns even the forced pick at count 10
                        // into index 1 or 6.
                        if ((MapRandom == 0 || MapRandom == 5) && hpItem == 0) //잡몹에 hp가 안생기게하기위해 보너스 이후 처음에는 hp가 없는 블럭 임시로 만듬
                        {
                            Instantiate(NormalBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                            hpItem++;
                        }
                        else if ((MapRandom == 0 || MapRandom == 5) && hpItem != 0)
                        {
                            Instantiate(NormalBlock[MapRandom + 1], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                        }
                        else
                        {
                            Instantiate(NormalBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                        }


                        
                    }
					mapTotal++;
				}

				else if(Global.u_stage_select == "3" && mapTotal <= 20)
				{
					// Stage 3 covers counts 0 to 20, twenty-one spawns: NormalBlock up to count 8
					// and HardBlock after it.
					nextTime = Time.time + TimeLeft; 
					int MapRandom;


                    if (mapTotal <= 8)
                    {
                        MapRandom = Random.Range(0, NormalBlock.Length);
                        // Count 5 spawns NormalBlock 0 or 5 unshifted, the only way those two
                        // indices appear in stage 3.
                        if (mapTotal == 5)
                        {
                            MapRandom = Random.Range(0, 2);

                            if (MapRandom == 0)
                            {
                                MapRandom = 0;
                            }
                            else
                            {
                                MapRandom = 5;
                            }
                            Instantiate(NormalBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                            hpItem++;
                        }                               
                        else
                        {
						    MapRandom = Random.Range(0, NormalBlock.Length);
                            // At every other count up to 8, indices 0 and 5 always move to 1 and
                            // 6, whatever hpItem holds.
                            if (MapRandom == 0 ||MapRandom == 5)
                            {
                                Instantiate(NormalBlock[MapRandom+1], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                            }
                            else
                            {
                                Instantiate(NormalBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                            }                            
                        }

                    }
                    else if (mapTotal == 11)
                    {              
                        // Count 11 spawns HardBlock 7 or 14 unshifted, and count 17 below spawns
                        // 14 or 18.
                        MapRandom = Random.Range(0, 2);
                        if (MapRandom == 0)
                        {
                            MapRandom = 7;
                        }
                        else
                        {
                            MapRandom = 14;
                        }
                        
                        Instantiate(HardBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity); 
                        hpItem++;                       
                    }
                    else if (mapTotal == 17)
                    {
                        MapRandom = Random.Range(0, 2);
                        if(MapRandom == 0)
                        {
                            MapRandom =14;
                        }
                        else
                        {
                            MapRandom =18;
                        }
                        Instantiate(HardBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                        hpItem++; 
                    }
                    else
                    {
                        // At the remaining hard counts, 7, 14 and 18 move up by one, so those
                        // indices appear only at counts 11 and 17.
                        MapRandom = Random.Range(0, HardBlock.Length);
                        if (MapRandom == 7 || MapRandom == 14 || MapRandom == 18)
                        {
                            Instantiate(HardBlock[MapRandom + 1], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                        }
                        else
                        {
                            Instantiate(HardBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                        }
                    }
					mapTotal++;
				}

                else if (Global.u_stage_select == "4")
                {
                    // Index 2 is moved to 3 here, so EasyBlock needs at least four entries
                    // whenever index 2 can be drawn.
                    if (mapTotal <= 2 ) //초반에는 난이도 쉽게 하기위해 3까지는 그동안 만들어진 easy만
                    {
						nextTime = Time.time + TimeLeft; 
						int MapRandom;

                        MapRandom = Random.Range(0, EasyBlock.Length);

                        if (MapRandom == 2)
                        {
                            MapRandom = 3;
                        }
                        Instantiate(EasyBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                        mapTotal++;

                    }
                    else if (mapTotal <= 5)
                    {
						nextTime = Time.time + TimeLeft; 
						int MapRandom;

                        // Counts 3 to 5 use NormalBlock, with 0 and 5 moved to 1 and 6.
                        MapRandom = Random.Range(0, NormalBlock.Length);

                        if (MapRandom == 0 || MapRandom == 5)
                        {
                            MapRandom = MapRandom+1;
                        }
                        Instantiate(NormalBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                        
                        mapTotal++;

                    }
                    else if (mapTotal <= 9)
                    {
						nextTime = Time.time + TimeLeft; 
						int MapRandom;

                        // Counts 6 to 9 use HardBlock, with 7, 14 and 18 moved up by one.
                        MapRandom = Random.Range(0, HardBlock.Length);

                        if (MapRandom == 7 || MapRandom == 14 || MapRandom ==18)
                        {
                            MapRandom = MapRandom+1;
                        }
                        Instantiate(HardBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                       
                        mapTotal++;

                    }
                    else if (mapTotal <= 15)
                    {
						nextTime = Time.time + TimeLeft; 
						int MapRandom;

                        // Counts 10 to 15 draw from all but the last four HellBlock entries; at
                        // count 15 the draw is replaced by an index from 17 to 20, which the shift
                        // check below leaves as it is.
                        MapRandom = Random.Range(0, HellBlock.Length-4);

                        if (mapTotal == 15 || mapTotal == 21 || mapTotal == 27 || mapTotal == 33 || mapTotal == 39 || mapTotal == 45 || mapTotal == 51 || mapTotal == 57 || mapTotal == 63)
                        {
                            MapRandom = Random.Range(0, 4);

                            MapRandom = MapRandom + 17;
                        }

                        // Hell indices 0, 3 and 6 are moved up by one here and in the last branch,
                        // so in stage 4 they appear only in the step that follows a bonus phase.
                        if (MapRandom == 0 || MapRandom == 3 || MapRandom == 6)
                        {
                            MapRandom = MapRandom+1;
                        }
                        Instantiate(HellBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                       
                        mapTotal++;

                    }
                    else if (mapTotal == 16 || mapTotal == 28 || mapTotal == 40 || mapTotal == 52 || mapTotal == 64 || mapTotal == 76 || mapTotal == 88 || mapTotal == 100)
                    {                        
                        Debug.Log("MAP " + Global.bonus_stage);

                        // Bonus phase at counts 16, 28, ..., 100: with bonus_stage "0", one random
                        // BonusBlock spawns every 4.5 s until five have appeared, and the next
                        // tick spawns LineBlock[1] and advances mapTotal; starting from bonusTotal
                        // 0, that LineBlock[1] spawn comes 22.5 s after the first bonus spawn.
                        if (Global.bonus_stage == "0")
                        {
                            nextTime = Time.time + 4.5f;
                            // RoofScroll adds game_speed_plus to its speed, so scrolling runs 3
                            // units per second faster until stage 4's next step sets it back to 0.
                            Global.game_speed_plus = 3;
                            if (bonusTotal <= 4)
                            {
                                // Any BonusBlock entry can be picked, repeats included.
                                int MapRandom = Random.Range(0, BonusBlock.Length);
                                Instantiate(BonusBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);  
                                
                                
                                bonusTotal++;
                                
                                
                                
                            }
                            else
                            {
                                // Both LineBlock spawns are offset by -502 in x and -365 in y from
                                // the spawner, unlike every other spawn.
                                Instantiate(LineBlock[1], (new Vector3(gameObject.transform.position.x- 502, BlockPos-365, gameObject.transform.position.z)), Quaternion.identity);                                
                                // This is the only exit from the bonus phase: while bonus_stage is
                                // not "0", mapTotal stays on the bonus count.
                                mapTotal++;   
                                                            
                            }
                        }
                        // Reached with bonusTotal 0 only when bonus_stage is not "0", because the
                        // branch above raises it from 0 to 1 first; it spawns LineBlock[0] once
                        // and sets a 1 s wait.
                        if(bonusTotal == 0)
                        {
                            Debug.Log("스타트 " + gameObject.transform.position.x.ToString() + " " + BlockPos.ToString());
                           
                                Instantiate(LineBlock[0], (new Vector3(gameObject.transform.position.x - 502, BlockPos-365, gameObject.transform.position.z)), Quaternion.identity);                                
                                bonusTotal++; 
                                nextTime = Time.time + 1f; //바닥,배경 정상

                        }
                        
                    }
                    else if (mapTotal == 17 || mapTotal == 29 || mapTotal == 41 || mapTotal == 53 || mapTotal == 65 || mapTotal == 77 || mapTotal == 89 || mapTotal == 101)
                    {
                        // The step after each bonus phase resets bonusTotal and game_speed_plus
                        // and spawns one of the indices the regular branches shift away: EasyBlock
                        // 2 at count 17, NormalBlock 0 or 5 at 29, HardBlock 7, 14 or 18 at 41,
                        // and HellBlock 0, 3 or 6 from 53 on.
                        if (mapTotal == 17)
                        {
							nextTime = Time.time + TimeLeft;
							bonusTotal = 0;
							Global.game_speed_plus = 0;

                            int MapRandom = 2;
                            Instantiate(EasyBlock[MapRandom], (new Vector3(gameObject.transform.position.x , BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                        }
                        else if (mapTotal == 29)
                        {
							nextTime = Time.time + TimeLeft; 
							int Rand;

                            Rand = Random.Range(0, 2);

                            if (Rand == 0)
                            {
                                Rand = 0;
                            }
                            else if (Rand == 1)
                            {
                                Rand = 5;
                            }
                            Instantiate(NormalBlock[Rand], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
							bonusTotal = 0;
							Global.game_speed_plus = 0;
                        }
                        else if (mapTotal == 41)
                        {
							nextTime = Time.time + TimeLeft; 
							int Rand;

                            // A three-way draw gives each of 7, 14 and 18 one chance in three.
                            Rand = Random.Range(0, 3);
                            if (Rand == 0)
                            {
                                Rand = 7;
                            }
                            else if (Rand == 1)
                            {
                                Rand = 14;
                            }
                            else
                            {
                                Rand = 18;
                            }
                            Instantiate(HardBlock[Rand], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
							bonusTotal = 0;
							Global.game_speed_plus = 0;
                        }
                        else
                        {
							nextTime = Time.time + TimeLeft;
                            int Rand = Random.Range(0, 3);
                            if (Rand == 0)
                            {
                                Rand = 0;
                            }
                            else if (Rand == 1)
                            {
                                Rand = 3;
                            }
                            else
                            {
                                Rand = 6;
                            }
                            Instantiate(HellBlock[Rand], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
							bonusTotal = 0;
							Global.game_speed_plus = 0;
                        }
                        // Moves past the special step, so the next tick takes a regular branch.
                        mapTotal++;

                    }
                    else
                    {
						// All other stage 4 counts, such as 18 to 27 and 30 to 39, and every count
						// above 101, pick NormalBlock, HardBlock or HellBlock with equal odds,
						// using the usual index shifts.
						nextTime = Time.time + TimeLeft; 
						bonusTotal = 0;
						Global.game_speed_plus = 0;
						int Rand = Random.Range(0, 3);

                        if (Rand == 0)
                        {
                            int MapRandom;

                            MapRandom = Random.Range(0, NormalBlock.Length);

                            if (MapRandom == 0 || MapRandom == 5)
                            {
                                MapRandom = MapRandom+1;
                            }
                            Instantiate(NormalBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                        }
                        else if (Rand == 1)
                        {
                            int MapRandom;

                            MapRandom = Random.Range(0, HardBlock.Length);

                            if (MapRandom == 7 || MapRandom == 14 || MapRandom == 18)
                            {
                                MapRandom = MapRandom + 1;
                            }
                            
                            Instantiate(HardBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                        }
                        else
                        {
                            int MapRandom;

                            // Unlike counts 10 to 15, this draw includes the last four HellBlock
                            // entries.
                            MapRandom = Random.Range(0, HellBlock.Length);

                            if (MapRandom == 0 || MapRandom == 3 || MapRandom == 6)
                            {
                                MapRandom= MapRandom + 1; 
                            }
                            Instantiate(HellBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);
                        }
                        
                        mapTotal++;


                    }
                }

				 else
				{
						// Reached by stages 1 to 3 after their last scheduled spawn and by any
						// other u_stage_select value; mapTotal never changes here, so with
						// bonus_stage "0" this gives five BonusBlock spawns 4.5 s apart, then
						// LineBlock[1] every 4.5 s, with game_speed_plus held at 3.
						if(Global.bonus_stage == "0")
						{
						nextTime = Time.time + 4.5f;
						Global.game_speed_plus = 3;
							if (bonusTotal <= 4)
							{
								int MapRandom = Random.Range(0, BonusBlock.Length);
								Instantiate(BonusBlock[MapRandom], (new Vector3(gameObject.transform.position.x, BlockPos, gameObject.transform.position.z)), Quaternion.identity);	
								bonusTotal++;
							}
							else
							{
								Instantiate(LineBlock[1], (new Vector3(gameObject.transform.position.x- 502, BlockPos-365, gameObject.transform.position.z)), Quaternion.identity);  
							}
						}

						// As in stage 4, this runs with bonusTotal 0 only when bonus_stage is not
						// "0"; after the single LineBlock[0] spawn this branch does nothing more
						// until bonus_stage becomes "0", and bonus spawns then resume from
						// bonusTotal 1.
						if(bonusTotal == 0)
						{
							Debug.Log("스타트 " + gameObject.transform.position.x.ToString() + " " + BlockPos.ToString());
							Instantiate(LineBlock[0], (new Vector3(gameObject.transform.position.x - 502, BlockPos-365, gameObject.transform.position.z)), Quaternion.identity);                                
							bonusTotal++; 
							nextTime = Time.time + 1f; //바닥,배경 정상
						}


				}

				

            }
			
				// Checked every frame while ingame_damage is false, not only on spawn ticks; the
				// spawner removes itself once its x passes -8.61, the same bound RoofScroll wraps
				// at.
				if (gameObject.transform.position.x < -8.61f){
					Destroy(gameObject);
				}
		  
		   
        }
        
		
       
		
		

    }
}
