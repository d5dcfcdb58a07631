using UnityEngine;

/// <summary>
/// An on-screen button that the player holds. Its pointer down and up events call the press and
/// release methods, so a flag is true exactly while the button is held: isClick_Jump on the jump
/// button, isClick_Gas on the attack button.
/// </summary>
public class GameButton : MonoBehaviour {
	public bool isClick_Jump;
	public bool isClick_Gas;

	public void JumpDown(){
		isClick_Jump = true;
	}

	public void JumpUp(){
		isClick_Jump = false;
	}

	public void GasDown(){
		isClick_Gas = true;
	}

	public void GasUp(){
		isClick_Gas = false;
	}
}
