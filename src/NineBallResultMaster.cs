using UnityEngine;

/// <summary>
/// Result of a nine-ball or eight-ball match: shows the winner's sprite, and its button goes back
/// to the title.
/// </summary>
public class NineBallResultMaster : MonoBehaviour {
	public GameObject ResultWindow;
	public GameObject[] WinnerSprite = new GameObject[4];		//プレイヤー毎の勝利表示
	public int WinPlayer = -1;									//0から数える勝者

	public void SendRackGetPlayer (int player) {
		WinPlayer = player;
		Debug.Log("勝者: " + (player + 1) + "P");
		ResultWindow.SetActive(true);
		for (int i = 0; i < WinnerSprite.Length; i++) {
			WinnerSprite[i].SetActive(i == player);
		}
	}

	public void TitleButton () {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("title", 0.5f);
	}
}
