using UnityEngine;

/// <summary>
/// Moves the area strip along x. A drag moves it and on release it glides to the nearest anchor;
/// ForcingMove glides even while dragging is disabled. action runs once, on the first frame.
/// </summary>
public class ScrollManager : MonoBehaviour {
	public System.Action action;
	public Vector3[] mAutoScrollAnchor;							//エリア毎の停止位置
	public float GlideRate = 0.2f;								//1フレームで縮める距離の割合
	private bool actionDone;
	private bool disableFlg;
	private bool gliding;
	private bool dragging;
	private Vector3 glideTarget;
	private float dragLogX;

	void Update () {
		if (!actionDone) {
			actionDone = true;
			if (action != null) {
				action();
			}
		}
		if (!disableFlg && !gliding) {
			Drag();
		}
		if (gliding) {
			transform.position = Vector3.Distance(transform.position, glideTarget) < 0.01f
				? glideTarget : transform.position + (glideTarget - transform.position) * GlideRate;
			gliding = transform.position != glideTarget;
		}
	}

	private void Drag () {
		float mouseX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
		if (Input.GetMouseButtonDown(0)) {
			dragging = true;
		} else if (dragging && Input.GetMouseButton(0)) {
			transform.position += new Vector3(mouseX - dragLogX, 0, 0);
		} else if (dragging) {
			dragging = false;
			ForcingMove(Nearest());
		}
		dragLogX = mouseX;
	}

	private Vector3 Nearest () {
		Vector3 nearest = mAutoScrollAnchor[0];
		foreach (Vector3 anchor in mAutoScrollAnchor) {
			if (Mathf.Abs(anchor.x - transform.position.x) < Mathf.Abs(nearest.x - transform.position.x)) {
				nearest = anchor;
			}
		}
		return nearest;
	}

	public void Move (Vector3 pos) {
		gliding = false;
		transform.position = pos;
	}

	public void ForcingMove (Vector3 pos) {
		dragging = false;
		glideTarget = pos;
		gliding = true;
	}

	public void SetDisableFlg (bool flg) {
		disableFlg = flg;
		dragging = false;
	}
}
