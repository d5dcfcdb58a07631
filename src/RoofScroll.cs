/*
 * Scrolls this object left at a speed built from three Global values and moves it forward by 17.22
 * once it passes x = -8.61, so it loops endlessly.
 */
using UnityEngine;

public class RoofScroll : MonoBehaviour {

	public float Speed = 2f;
    private float MoveX_Amount = 17.22f;

    void Awake () {
        Application.targetFrameRate = 60;
		
		Speed = Global.game_speed + Global.ingame_bg_speed + Global.game_speed_plus + 0.2f;
	}
	
	void Update () {
		// Recomputed every frame, so changes such as the bonus phase's game_speed_plus apply at
		// once, and the value set in Awake is replaced before any movement.
		Speed = Global.game_speed + Global.ingame_bg_speed + Global.game_speed_plus;
        
        if (Global.ingame_damage == false)
        {
           transform.Translate(Vector3.left * Speed * Time.smoothDeltaTime);
        }
        else
        {
            transform.Translate(Vector3.left * Speed * Time.smoothDeltaTime);
        }
            

        if(transform.position.x < -8.61f) //-8.61 이하로 되면 원위치 (AngryBird)
        {
            // 17.22 is twice 8.61, so for example x = -8.62 becomes 8.60.
            transform.position = new Vector3(transform.position.x + MoveX_Amount, transform.position.y, transform.position.z);
        }
    }
}
