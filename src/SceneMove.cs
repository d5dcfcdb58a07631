using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneMove : MonoBehaviour {

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
        // With Unity's default touch-to-mouse simulation, a screen tap also counts as button 0.
        if (Input.GetMouseButtonDown(0))
        {
            Complete();
        }        
    }

    void Complete()
    {
        Application.LoadLevel("LobbyScene");
    }
}
