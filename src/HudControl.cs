/*
 * Each frame, moves this object to Cube's screen position as seen by MainCamera, shifted by tes_x
 * and tes_y, with depth zero.
 */
using UnityEngine;

public class HudControl : MonoBehaviour {

	public Camera MainCamera;
	public Camera UICamera;
	public GameObject Cube;
	public GameObject DummyWhiteBall;
	public float tes_x;
	public float tes_y;

	void Awake()
	{
	}

	void Update(){
		Vector3 screenPos = MainCamera.WorldToScreenPoint(Cube.transform.position);
		gameObject.transform.position = new Vector3 (screenPos.x + tes_x, screenPos.y + tes_y, 0);

	}

	void UpdateUiLocalPosFromTargetPos ()
	{

	}
}
