using UnityEngine;

/// <summary>
/// Rule window: ResizeState 1 grows WindowObj to full size, 2 shrinks and hides it. AminEnd turns
/// true once when each finishes; setting the same state again does not restart it.
/// </summary>
public class ResizeAnimation : MonoBehaviour {
	public int ResizeState;
	public bool AminEnd;
	public GameObject WindowObj;
	public float ResizePoint = 0.1f;							//1フレームのサイズ変化
	private int FinishedState;

	void Update () {
		if (ResizeState == FinishedState || (ResizeState != 1 && ResizeState != 2)) {
			return;
		}
		WindowObj.SetActive(true);
		float size = WindowObj.transform.localScale.x + (ResizeState == 1 ? ResizePoint : -ResizePoint);
		size = Mathf.Clamp01(size);
		WindowObj.transform.localScale = new Vector3(size, size, 1);
		if ((ResizeState == 1 && size >= 1) || (ResizeState == 2 && size <= 0)) {
			if (ResizeState == 2) {
				WindowObj.SetActive(false);
			}
			FinishedState = ResizeState;
			AminEnd = true;
		}
	}
}
