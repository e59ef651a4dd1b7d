using UnityEngine;

public class Press : MonoBehaviour
{
	public bool isPress;

	// NGUI sends OnPress to the pressed object.
	void OnPress(bool isPressed)
	{
		isPress = isPressed;
	}
}
