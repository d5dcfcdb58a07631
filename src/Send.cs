/*
 * Clicking this object calls the method named MethodName on Target through SendMessage.
 */
using UnityEngine;

public class Send : MonoBehaviour {

	public GameObject Target;
	public string MethodName;
	
	public void OnMouseDown () {
		Target.SendMessage(MethodName);
	}
}
