/*
 * Moves the player sideways from the Horizontal input axis and drains the HP slider on a fixed
 * 0.09 s timer, ending the game once the slider reaches zero. After isGameOver is set, Update
 * neither moves the player nor drains further, and nothing here resets it.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour {
    public UnityEngine.UI.Slider healthBarSlider; //플레이어 HP체력바
    public UnityEngine.UI.Text gameOverText;

    private bool isGameOver;
	
	private float nextTime = 0f;
	private float TimeLeft = 0.09f;

	void Update () {
        if (!isGameOver)
        {
            // At full axis input this moves 10 units per second.
            transform.Translate(Input.GetAxis("Horizontal") * Time.deltaTime * 10, 0, 0);

            if (Time.time >= nextTime)
            {
                nextTime = Time.time + TimeLeft;

                health();

            }
        }
       
    }

    //HP체력바 함수
    private void health()
    {
            if (healthBarSlider.value > 0)
            {
                Debug.Log("HP " + healthBarSlider.value);
                // Unity's Slider clamps its value to its minimum; with a 0 to 1 range starting at
                // 1, about ten ticks empty it, and the following tick shows the game-over text.
                healthBarSlider.value -= 0.1f;

            }
            else
            {
                Debug.Log("게임오버 ");
                isGameOver = true;
                gameOverText.gameObject.SetActive(true);
            }
    }    
}
