/*
 * Widens WindowObj along x by ResizePoint each frame, keeping y and z at 1. When x reaches 1 it
 * snaps to 1, sets AnimEnd and moves to state 1, which has no case. From x 0 with the default 0.1,
 * this takes about ten frames.
 */
using UnityEngine;

public class WindowRoteReSize : MonoBehaviour 
{
	public int AnimState = 0;
	public GameObject WindowObj;										// 窓オブジェクト
	public float ResizePoint = 0.1f;									// 1段階目のサイズ
	public bool AnimEnd = false;

	void Start () 
	{
	}

	void Update () 
	{
		switch ( AnimState ) 
		{
			case 0:
				float SterMaxSize = WindowObj.transform.localScale.x + ResizePoint;
				WindowObj.transform.localScale =  new Vector3(SterMaxSize, 1, 1);
				if (WindowObj.transform.localScale.x >= 1) {
					WindowObj.transform.localScale = new Vector3(1, 1, 1);
					AnimEnd = true;
					AnimState = 1;
				}
			break;
		}
	}
}
