/*
 * Runs a paged help carousel. Each arrow press shows only the current page and its neighbour,
 * snaps the neighbour to a side slot, retargets both Splitemove movers, steps NowPageNumber and
 * notifies HelpPageObjMaster. Update re-checks every frame which arrows may be pressed, and those
 * disabled arrows keep the page index in range. Reset, run on Start, shows page 0 alone.
 */
using UnityEngine;

public class HelpWindowMaster : MonoBehaviour {
	/// <summary>
	/// Middle, Left and Right index TargetPos; BackPage and NextPage index the two arrow arrays.
	/// </summary>
	private const int	Middle = 0;														//設置する座標の配列番号.
	private const int	Left = 1;
	private const int	Right = 2;
	private const int	BackPage = 0;													//どっち方向に進む時なのか.
	private const int	NextPage = 1; 
	
	public int NowPageNumber;															//現在のページ番号.
	public HelpPageObjMaster HelpPageObjMaster;											//ページ情報の参照.
	/// <summary>
	/// One Splitemove per page, indexed by page number; its length sets the page count.
	/// </summary>
	public Splitemove[] PageSpriteMove = new Splitemove[1]; 							//スプライト移動スクリプト.
	public GameObject[] TargetPos = new GameObject[3];									//移動ポジションまま.
	public tk2dButton[] ArrowButton_Button = new tk2dButton[2];							//矢印ボタン.
	public tk2dSprite[] ArrowButton_Sprite = new tk2dSprite[2];						//矢印スプライト.

	void Start () {
		Reset();
	}

	void Update () {
		ArrowButtonActive();
	}
	
	public void NextPageArrow(){													//右矢印ボタンを押した時に実行する.
		AudioManager.Instance.PlaySE("se_ok");										//ボタンならした音.
		// Example with three pages on page 0: pages 0 and 1 are activated and page 2 is
		// deactivated, so only the two moving pages render.
		for (int CountCash = this.PageSpriteMove.Length; CountCash > 0; --CountCash){				//バグらないようにループで.
			if (this.NowPageNumber == ((CountCash-1)) || (this.NowPageNumber+1) == ((CountCash-1))){//このスクリプトがついたスプライトだけ書く.
				this.PageSpriteMove[CountCash-1].gameObject.SetActive(true);						//移動スプライトに入っているページを有効化.
			}else{
				this.PageSpriteMove[CountCash-1].gameObject.SetActive(false);						//移動スプライトに入っているページを無効化.
			}
		}
		
		// Requires NowPageNumber+1 to be a valid page; ArrowButtonActive disables this arrow on
		// the last page to keep it so.
		this.PageSpriteMove[(NowPageNumber+1)].gameObject.transform.position = this.TargetPos[Right].transform.position;//次のページを右に飛ばしておく.
		this.PageSpriteMove[(NowPageNumber)].target = this.TargetPos[Left];												//移動先を左にセットする.
		this.PageSpriteMove[(NowPageNumber+1)].target = this.TargetPos[Middle];											//次のページのターゲットを真ん中に.
		// Disabling and then re-enabling each mover, with ArrivalFlg cleared in between, puts it
		// through a disable/enable cycle so it begins a fresh move toward its new target.
		this.PageSpriteMove[(NowPageNumber)].enabled = false;														//現在のページのスクリプトをあらかじめ再起動しておく.
		this.PageSpriteMove[(NowPageNumber+1)].enabled = false;														//次のページのスクリプトを再起動させておく.
		this.PageSpriteMove[(NowPageNumber)].ArrivalFlg = false;													//現在の婆の到達フラグをオフ.
		this.PageSpriteMove[(NowPageNumber+1)].ArrivalFlg = false;													//次の婆の到達フラグをオフ.
		this.PageSpriteMove[(NowPageNumber)].enabled = true;														//現在のページのスクリプトを再起動.
		this.PageSpriteMove[(NowPageNumber+1)].enabled = true;														//次のページのスクリプトを再起動.
		NowPageNumber += 1;																				//現在のページ番号更新.
		// Called after the index is updated, so HelpPageObjMaster sees the new page.
		this.HelpPageObjMaster.PageChange();																		//移動処理がおわったら、ページ情報をマスターに送っておく.
	}
	
	/// <summary>
	/// Mirror of NextPageArrow: the previous page enters from the Left slot and the current one
	/// leaves to the Right. It requires NowPageNumber ≥ 1, which the disabled back arrow on page 0
	/// ensures.
	/// </summary>
	public void BackPageArrow(){												//左矢印ボタンを押した時に実行する.
		AudioManager.Instance.PlaySE("se_ok");
		for (int i = this.PageSpriteMove.Length; i > 0; --i){
			if (NowPageNumber == ((i-1)) || (NowPageNumber-1) == ((i-1))){
				this.PageSpriteMove[(i-1)].gameObject.SetActive(true);
			}else{
				this.PageSpriteMove[(i-1)].gameObject.SetActive(false);
			}
		}
		
		this.PageSpriteMove[(NowPageNumber-1)].gameObject.transform.position = this.TargetPos[Left].transform.position;//前のページを左に飛ばしておく.
		this.PageSpriteMove[(NowPageNumber)].target = this.TargetPos[Right];												//移動先を右にセットする.
		this.PageSpriteMove[(NowPageNumber-1)].target = this.TargetPos[Middle];												//前のページのターゲットを真ん中に.
		this.PageSpriteMove[(NowPageNumber)].enabled = false;														//現在のページのスクリプトをあらかじめ再起動しておく.
		this.PageSpriteMove[(NowPageNumber-1)].enabled = false;														//前のページのスクリプトを再起動させておく.
		this.PageSpriteMove[(NowPageNumber)].ArrivalFlg = false;													//現在の婆の到達フラグをオフ.
		this.PageSpriteMove[(NowPageNumber-1)].ArrivalFlg = false;													//前の婆の到達フラグをオフ.
		this.PageSpriteMove[(NowPageNumber)].enabled = true;														//現在のページのスクリプトを再起動.
		this.PageSpriteMove[(NowPageNumber-1)].enabled = true;														//前のページのスクリプトを再起動.
		NowPageNumber -=1;																					//現在のページ番号更新.
		this.HelpPageObjMaster.PageChange();																			//移動処理がおわったら、ページ情報をマスターに送っておく.
	}
	
	public void ArrowButtonActive(){												//使用できるページもしくは、範囲外のページの場合ボタンを無効化する.
		// On page 0 the back arrow is disabled and drawn at half alpha; on any other page it is
		// fully enabled.
		if (NowPageNumber == 0){
			this.ArrowButton_Button[BackPage].enabled = false;																//矢印ボタン   左		
			this.ArrowButton_Sprite[BackPage].color = new Color(255f,255f,255f,0.50f);										//ボタンの濃さを半透明に.
		}else{
			this.ArrowButton_Button[BackPage].enabled = true;																//矢印ボタン   左		
			this.ArrowButton_Sprite[BackPage].color = new Color(255f,255f,255f,1f);										//ボタンの濃さを完全表示する.
		}
		
		// On the last page (index Length-1) the next arrow is disabled and drawn at half alpha.
		if (NowPageNumber == (this.PageSpriteMove.Length - 1)){
			this.ArrowButton_Button[NextPage].enabled = false;																//矢印ボタン   右.
			this.ArrowButton_Sprite[NextPage].color = new Color(255f,255f,255f,0.50f);										//ボタンの濃さを半透明に.
		}else{
			this.ArrowButton_Button[NextPage].enabled = true;																//矢印ボタン   右.
			this.ArrowButton_Sprite[NextPage].color = new Color(255f,255f,255f,1f);										//ボタンの濃さを完全表示する.
		}
	}
	
	/// <summary>
	/// Returns to page 0 and activates only that page; sprite positions and targets are left as
	/// they are.
	/// </summary>
	public void Reset(){
		NowPageNumber = 0;
		for (int CountCash = this.PageSpriteMove.Length; CountCash > 0; --CountCash){				//バグらないようにループで.
			if (this.NowPageNumber == ((CountCash-1))){												//このスクリプトがついたスプライトだけ書く.
				this.PageSpriteMove[CountCash-1].gameObject.SetActive(true);						//移動スプライトに入っているページを有効化.
			}else{
				this.PageSpriteMove[CountCash-1].gameObject.SetActive(false);						//移動スプライトに入っているページを無効化.
			}
		}
	}
}
