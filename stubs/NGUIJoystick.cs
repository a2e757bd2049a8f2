// Stand-in for an on-screen NGUI joystick: the stick's position, which the host sets.
using UnityEngine;

public class NGUIJoystick : MonoBehaviour
{
	public Vector2 position;
}
