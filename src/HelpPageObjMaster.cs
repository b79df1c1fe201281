using UnityEngine;

/// <summary>
/// Shows the objects of the help page HelpWindowMaster is on and hides the other pages' objects.
/// </summary>
public class HelpPageObjMaster : MonoBehaviour {
	public HelpWindowMaster HelpWindowMaster;
	public GameObject[] PageObj;								//ページ毎の表示物

	void Start () {
		PageChange();
	}

	public void PageChange () {
		for (int i = 0; i < PageObj.Length; i++) {
			PageObj[i].SetActive(i == HelpWindowMaster.NowPageNumber);
		}
	}
}
