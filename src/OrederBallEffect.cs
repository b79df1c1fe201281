using UnityEngine;

/// <summary>
/// Markers over the next balls to pocket in the ordered rule: marker i follows its anchor ball.
/// </summary>
public class OrederBallEffect : MonoBehaviour {
	public GameObject[] Marker = new GameObject[2];
	public GameObject[] Anchor = new GameObject[2];

	void Update () {
		for (int i = 0; i < Marker.Length; i++) {
			if (Anchor[i] != null) {
				Marker[i].transform.position = Anchor[i].transform.position;
			}
		}
	}

	public void ActiveChenge (bool active) {
		gameObject.SetActive(active);
	}

	public void SetAnchor (int index, GameObject target) {
		Anchor[index] = target;
		Marker[index].SetActive(true);
	}

	public void CheckOut (int index) {
		Anchor[index] = null;
		Marker[index].SetActive(false);
	}
}
