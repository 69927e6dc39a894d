/*
 * Steps Camera_move.setSpeed down (num 0) or up (num 2) within 0 to 2; other values of num change
 * nothing.
 */
using UnityEngine;

public class SetSpeed : MonoBehaviour {
public void ChangeSpeed(int num)
{
		if (num == 0) //left
		{
			if (Camera_move.setSpeed == 2)
			{
			Camera_move.setSpeed = 1;
			}else if (Camera_move.setSpeed == 1)
			{
			Camera_move.setSpeed = 0;
			}
		}
	if (num == 2)
	{
		if (Camera_move.setSpeed == 0)
		{
			Camera_move.setSpeed = 1;
		}else if (Camera_move.setSpeed == 1)
		{
			Camera_move.setSpeed = 2;
		}
	}
	}
}
