/*
 * Drives the title menu widgets. While TitleState is 0, Update pushes Switch to every MenuButton
 * each frame. SelectWindowMoveUpDown sends the select window and the back button to their shown or
 * hidden targets.
 */
using UnityEngine;

public class NewTitleMaster : MonoBehaviour {
	private int TitleState;											//タイトルに起きたいガイドを演出できるようにするステートたち
	public Splitemove SelectWindowMove;								//セレクトウィンドウの移動スクリプト.
	public GameObject TitleButtonStartPos;							//タイトルボタンが消される場所.
	public GameObject TitleButtonEndPos;							//タイトルボタンがしたから押し出される場所.
	public Splitemove BuckButtonMove;								//もどるボタンの移動スクリプト.
	public GameObject BuckButtonStartPos;							//もどるボタンが消される場所.
	public GameObject BuckButtonEndPos;								//もどるボタンが現れる場所.
	
	public bool Switch;
	
	public tk2dButton[] MenuButton = new tk2dButton[6];				//メニューのボタン
	
	void Start () {
		
		
	}
	
	void Update () {
		// State 1 does nothing, so the buttons keep whatever enabled state they were last given.
		switch (this.TitleState){
		case 0:
			MenuButtonSwitch(this.Switch);
			break;
		case 1:
			break;
		}
	}
	
	public void SelectWindowMoveUpDown(int WindowMoveControl){		//セレクトウィンドウが移動する振る舞い.
		// 0 shows, 1 hides, and any other value changes nothing. Only BuckButtonMove is enabled
		// here; SelectWindowMove's enabled state is left as it is.
		switch (WindowMoveControl){
		case 0:
			SelectWindowMove.target = TitleButtonEndPos;			//下に引っ込んでるターゲットを表示に.
			BuckButtonMove.target = BuckButtonEndPos;				//下に引っ込んでるターゲットを表示に.
			BuckButtonMove.enabled = true;							//もどるボタンをうごかす.
			break;
		case 1:
			SelectWindowMove.target = TitleButtonStartPos;			//表示してるターゲットを引っ込める
			BuckButtonMove.target = BuckButtonStartPos;				//表示してるターゲットを引っ込める
			BuckButtonMove.enabled = true;							//もどるボタンをうごかす.
			break;
		}
	}
	
	public void MenuButtonSwitch(bool Switch){						//メニューボタンの有効無効をまとめて切り替える.
		for (int CountCash = this.MenuButton.Length; CountCash > 0; --CountCash){
			this.MenuButton[CountCash - 1].enabled = Switch;
		}
	}
}
