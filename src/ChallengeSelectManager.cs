/*
 * Runs the area and stage select screen: a sideways-scrolling row of areas, arrow buttons, an area
 * number display and three overlays (stage popup, help, dialog). windowState lets only one overlay
 * open at a time, and scrolling is disabled while one is open. Init runs from scrollObj's action
 * callback: it restores the saved area, plays unlock sequences for flagged areas and opens help on
 * first run. Update recomputes the current area from the scroll position every frame. A stage tap
 * records the choice in SaveLoad and grows the popup out of the button; Yes loads the challenge
 * scene, and No shrinks the popup back before TweenEnd resets the state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChallengeSelectManager : MonoBehaviour {

	/// <summary>
	/// PlayerPrefs keys for the last viewed area, the chosen stage index and the first-run flag
	/// that shows help once.
	/// </summary>
	private const string SAVE_LEVEL_NO = "NowLevelNumber";
	private const string SAVE_STAGE_NO = "StageNo";
	private const string SAVE_ISFISST = "IsFirst";
	/// <summary>
	/// Digit sprites are named with this prefix plus one digit; for example, "level_no_0" + "3"
	/// gives "level_no_03".
	/// </summary>
	private const string NUM_SPRITE_STR = "level_no_0";
	
	private const int BACK_BUTTON_NO     = 0;
	private const int NEXT_BUTTON_NO     = 1;
	private const int DIGIT_01           = 0;
	private const int DIGIT_10           = 1;
	private const float POPUP_TIME       = 0.5f;
	private const float POPCLOSE_TIME    = 0.5f;
	/// <summary>
	/// Top alpha of the black back sprite during overlays; AreaUnlockStaging also reuses it as a
	/// 0.7 s wait.
	/// </summary>
	private const float FADE_ALPHA       = 0.7f;
	// 最大スクロール値
	private const float SCROLL_LENGH_MAX = 1.5f;
	
	/// <summary>
	/// Maps a position to a stage number, with positions grouped nine per area, so position 20
	/// belongs to area 20 / 9 = 2.
	/// </summary>
	public int[] stageNoList = new int[99];

	/// <summary>
	/// World x spacing between area anchors, used to turn the scroll position into an area index.
	/// </summary>
	public float areaDistance;
	
	public tk2dButton[] ArrowButton_Button = new tk2dButton[2];
	public tk2dSprite[] ArrowButton_Sprite = new tk2dSprite[2];
	
	public tk2dButton[] ArrowButton_ButtonSkip = new tk2dButton[2];
	public tk2dSprite[] ArrowButton_SpriteSkip = new tk2dSprite[2];
	
	public tk2dSprite[] NumSpriteDouble = new tk2dSprite[2];
	public tk2dSprite NumSpriteSingle;
	
	public GameObject debugObj;
	public GameObject helpObj;
	
	public tk2dSprite selectFadeBackSprite;
	//Challenge Select popup window
	private Vector3 POPUP_POS   = Vector3.zero;
	/// <summary>
	/// Target scale of the open popup; POPUP_POS is taken from the popup's placed position in Init.
	/// </summary>
	private Vector3 POPUP_SCALE = Vector3.one;
	public GameObject popupObj;
	public tk2dSprite stageSprite;
	
	//dialog
	public GameObject dialogObj;

	/// <summary>
	/// True from the moment the popup opens until TweenEnd, and blocks the arrow buttons meanwhile.
	/// </summary>
	private bool isScaleTween;
	
	/// <summary>
	/// True while an unlock sequence runs; it blocks the arrows and the locked-area button.
	/// </summary>
	private bool isUnlockStaging;
	
	private int selectStageNo;
	
	//select challenge
	public ChallengeLevel[] challengeList      = new ChallengeLevel[9];
	/// <summary>
	/// World position of the tapped stage button, so NoButtonDown can shrink the popup back into
	/// it.
	/// </summary>
	private Vector3 tweenPos                  = Vector3.zero;
// Scroll buttons colors
	private Color buttonEnabledColor          = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	private Color buttonDisEnabledColor       = new Color(1.0f, 1.0f, 1.0f, 0.5f);
	/// <summary>
	/// Zero-based index of the area the scroller is nearest to, recomputed each frame by
	/// CheckLevelNo.
	/// </summary>
	private int nowLevelNo;
	private int maxLevelNo;
	public ScrollManager scrollObj;
	public TextLocalize TextLocalize;
	
	/// <summary>
	/// コンテンツの状態
	/// ここで表示物の制限を行う、ダイアログを出してる間にPOPUPを出さない、とかもココ
	/// </summary>
	private WindowState windowState;
	public enum WindowState{
		None,
		PopupWindow,
		HelpWindow,
		DialogWindow,
	}
	
	void Start () {
		// BGM が既に選択ステージBGMの場合は再生し直さない。
		string bgm = SingletonMonoBehaviour<AudioManager>.Instance.bgmClipName;
		if( bgm != "Billiards9_BGM_Menu_0" ) {
			SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM( "Billiards9_BGM_Menu_0", true );
		}

		//選択時にはショットタイプ選択リセット
		SaveLoad.data.tempData.shotType = 0;
		//コンテンツの開始状態はNone
		windowState = WindowState.None;

		scrollObj.action += Init;
		AdManager.Instance.ShowInterstitial(0);
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);		
	}
	private void Init(){
		// Area 0 is marked released and saved on every visit.
		SaveLoad.data.stageData.areaReleaseFlag[0] = true;
		SaveLoad.Save();
		POPUP_POS = popupObj.transform.position;
		maxLevelNo = scrollObj.mAutoScrollAnchor.Length - 1;
		// The saved area must be a valid anchor index, because it indexes mAutoScrollAnchor
		// directly.
		nowLevelNo = PlayerPrefs.GetInt(SAVE_LEVEL_NO, 0);
		scrollObj.Move(scrollObj.mAutoScrollAnchor[nowLevelNo]);
		LevelNumberCheck();
		// CheckLevelNo then recomputes nowLevelNo from the real scroll position and sets the arrow
		// states.
		CheckLevelNo();
		
		// A flagged entry i starts the unlock sequence for the next area, i + 1; for example,
		// challengeList[2].isUnlock scrolls to and unlocks area index 3.
		for(int i = 0; i < challengeList.Length;i++){
			if(challengeList[i].isUnlock){
				StartCoroutine("AreaUnlockStaging", i + 1);
			}
		}
		
		// 初回起動のみヘルプ出す
		if(PlayerPrefs.GetInt(SAVE_ISFISST, 0) == 0){
			HelpOpen();
			PlayerPrefs.SetInt(SAVE_ISFISST, 1);
			Debug.Log ("初回起動");
		}
	}
	// Update is called once per frame
	void Update () {
		CheckLevelNo();
	}
	
	private void CheckLevelNo() {
		// Rounds the scroller's distance from x = 0 to the nearest anchor: with areaDistance 10, x
		// = -23 gives 2 and x = -26 gives 3.
		nowLevelNo = Mathf.RoundToInt(Mathf.Abs(scrollObj.transform.position.x) / areaDistance);	
		LevelNumberCheck();
		// Back is disabled at the first area and Next at the last, and disabled arrows are drawn
		// at half alpha; the skip arrows follow the same rule.
		ArrowButton_Button[BACK_BUTTON_NO].enabled          = (nowLevelNo != 0) ? true : false;
		ArrowButton_Button[NEXT_BUTTON_NO].enabled          = (nowLevelNo != maxLevelNo) ? true : false;
		ArrowButton_Sprite[BACK_BUTTON_NO].color            = (nowLevelNo != 0) ? buttonEnabledColor : buttonDisEnabledColor;
		ArrowButton_Sprite[NEXT_BUTTON_NO].color            = (nowLevelNo != maxLevelNo) ? buttonEnabledColor : buttonDisEnabledColor;
		
		ArrowButton_ButtonSkip[BACK_BUTTON_NO].enabled      = (nowLevelNo != 0) ? true : false;
		ArrowButton_ButtonSkip[NEXT_BUTTON_NO].enabled      = (nowLevelNo != maxLevelNo) ? true : false;
		ArrowButton_SpriteSkip[BACK_BUTTON_NO].color        = (nowLevelNo != 0) ? buttonEnabledColor : buttonDisEnabledColor;
		ArrowButton_SpriteSkip[NEXT_BUTTON_NO].color        = (nowLevelNo != maxLevelNo) ? buttonEnabledColor : buttonDisEnabledColor;
	}
	
	public void NextStageArrow() {
		// Ignored while the popup is tweening, any window is open or an unlock is playing.
		// CheckLevelNo disables this button at maxLevelNo, the case where nowLevelNo + 1 would
		// pass the last anchor.
		if(isScaleTween || windowState != WindowState.None || isUnlockStaging) { return; }
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( "se_ok" );
		scrollObj.ForcingMove(scrollObj.mAutoScrollAnchor[nowLevelNo + 1]);
		// nowLevelNo is not changed here, so this redraws the current number; Update's
		// CheckLevelNo catches up as the scroller moves.
		LevelNumberCheck();
		// Stores the target area so the screen reopens there.
		PlayerPrefs.SetInt(SAVE_LEVEL_NO, nowLevelNo + 1);
	}
	
	public void BackStageArrow() {
		if(isScaleTween || windowState != WindowState.None || isUnlockStaging) { return; }
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( "se_ok" );
		scrollObj.ForcingMove(scrollObj.mAutoScrollAnchor[nowLevelNo - 1]);
		LevelNumberCheck();		
		PlayerPrefs.SetInt(SAVE_LEVEL_NO, nowLevelNo - 1);
	}
	
	public void NextStageArrowSkip() {
		if(isScaleTween || windowState != WindowState.None || isUnlockStaging) { return; }
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( "se_ok" );
		// Clamps to the last anchor: from 7 with last index 9, the jump to 12 becomes 9; from 2 it
		// goes to 7.
		int nextLevel = nowLevelNo + 5 >= scrollObj.mAutoScrollAnchor.Length - 1 ? scrollObj.mAutoScrollAnchor.Length - 1 : nowLevelNo + 5;
		scrollObj.ForcingMove(scrollObj.mAutoScrollAnchor[nextLevel]);
		LevelNumberCheck();
		PlayerPrefs.SetInt(SAVE_LEVEL_NO, nextLevel);
	}
	
	public void BackStageArrowSkip() {
		if(isScaleTween || windowState != WindowState.None || isUnlockStaging) { return; }
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( "se_ok" );
		// From 3 the jump stops at 0; from 8 it goes to 3.
		int nextLevel = nowLevelNo - 5 < 0 ? 0 : nowLevelNo - 5;
		scrollObj.ForcingMove(scrollObj.mAutoScrollAnchor[nextLevel]);
		LevelNumberCheck();
		PlayerPrefs.SetInt(SAVE_LEVEL_NO, nextLevel);
	}
	
	public void StageButtonDown(int _stageNo, GameObject buttonObj, tk2dSprite _sprite, int Area_No = 0) {

		// The area comes from the stage's position in stageNoList, nine per area. An unlisted
		// stage gives IndexOf -1, and -1 / 9 truncates to area 0.
		int _AreaNo = System.Array.IndexOf(stageNoList,_stageNo) / 9;
		// Taps are ignored while the scroller is more than 1.5 units from that area's anchor, that
		// is, mid-scroll or showing another area.
		if(Mathf.Abs(scrollObj.mAutoScrollAnchor[_AreaNo].x - scrollObj.transform.position.x) > SCROLL_LENGH_MAX){
			return;
		}
		
		if(windowState != WindowState.None){ return; }
		
		// Saves the current area so the select screen reopens here.
		PlayerPrefs.SetInt(SAVE_LEVEL_NO, nowLevelNo);
		
		scrollObj.SetDisableFlg(true);
		windowState    = WindowState.PopupWindow;
		selectStageNo  = System.Array.IndexOf(stageNoList, _stageNo);
		SaveLoad.data.tempData.selectedArrayNum = selectStageNo;//ステージナンバー渡す
		SaveLoad.data.tempData.selectedStage = _stageNo + 1;//ChallengeRulesが読む1から数えるステージ番号
		Debug.Log ("選んだステージ: "+selectStageNo);

		
		// The popup shows the same sprite as the tapped button, looked up in that button's
		// collection.
		string spriteStr			   = _sprite.GetTextureName();
		int spriteId   				   = _sprite.GetSpriteIdByName(spriteStr);
		tk2dSpriteCollectionData col   = _sprite.Collection;
		selectFadeBackSprite.gameObject.SetActive(true);
		popupObj.SetActive(true);
		stageSprite.SetSprite(col, spriteId);
		// Three tweens run together: scale up to POPUP_SCALE, move from the button to POPUP_POS,
		// and fade the back in over half that time.
		isScaleTween          = true;
		Hashtable tween       = new Hashtable();
		tween.Add("scale", POPUP_SCALE);
		tween.Add("time", POPUP_TIME);
		tween.Add("easeType", iTween.EaseType.easeOutQuad);
		iTween.ScaleTo(popupObj, tween);
		tween.Clear();
		tween.Add("position", POPUP_POS);
		tween.Add("time", POPUP_TIME);
		tween.Add("easeType", iTween.EaseType.easeOutQuad);
		// The popup is placed at the button with its own z kept, and that point is stored for the
		// closing tween.
		Vector3 wPos				= buttonObj.transform.position;
		wPos.z                      = POPUP_POS.z;
		popupObj.transform.position = wPos;
		tweenPos                    = wPos;
		iTween.MoveTo(popupObj, tween);
		tween.Clear();
		tween.Add("from", 0.0f);
		tween.Add("to", 1.0f);
		tween.Add("time", POPUP_TIME * 0.5f);
		tween.Add("onupdate", "StageSelectFade");
		tween.Add("easeType", iTween.EaseType.easeOutQuad);
		iTween.ValueTo(gameObject, tween);
	}

	//----------------------------------------------------------------------------
	//
	// ロックされたエリアのボタン
	//
	//----------------------------------------------------------------------------
	
	private void RockButtonDown(){
		
		// 台を動かしてる途中や、ダイアログ出してる時に押さない
		if(Mathf.Abs(scrollObj.mAutoScrollAnchor[nowLevelNo].x - scrollObj.transform.position.x) > SCROLL_LENGH_MAX){
			return;
		}
		
		if(windowState != WindowState.None){ return; }
		
		if(isUnlockStaging){ return; }
		
		//鍵画像を鍵が下にあるので上に押し上げる
		challengeList[nowLevelNo].LockImageMove();
		
		//多言語
		//Language
		bool EnglishLocalize = (PlayerPrefs.GetInt( "Language", 0 ) == 0)?false:true;
		
		// The remaining count is 6 minus the clears in the previous area, which is also the area
		// named: locked area index 3 reads index 2, shown as "Area 3", and with clearCnt 4 it asks
		// for 2 more stages.
		if(!EnglishLocalize)
		{
			DialogOpen(	"エリア" + nowLevelNo.ToString() + "のステージを、\n"+
				"残り" + (6 - challengeList[nowLevelNo - 1].clearCnt).ToString() + "ステージクリアすると\n"+
				"このエリアが解放されます", 1);
		}
		else
		{
			// English uses the singular only when exactly one stage remains.
			if((6 - challengeList[nowLevelNo - 1].clearCnt) == 1)
			{
				DialogOpen(	"Clear " + (6 - challengeList[nowLevelNo - 1].clearCnt).ToString() + " more stage in\n"+
					"Area " + nowLevelNo.ToString() + " to unlock this area.", 1);
			}
			else
			{
				DialogOpen(	"Clear " + (6 - challengeList[nowLevelNo - 1].clearCnt).ToString() + " more stages in\n"+
					"Area " + nowLevelNo.ToString() + " to unlock this area.", 1);
			}
		}
	}
	
	private void StageSelectFade(float value) {
		// Maps a tween value of 0 to 1 onto alpha 0 to 0.7; for example, 0.5 gives 0.35.
		selectFadeBackSprite.color = new Color(0.0f, 0.0f, 0.0f, value * FADE_ALPHA);
	}
	
	/// <summary>
	/// Runs as the oncomplete of the closing scale tween and undoes what StageButtonDown set: it
	/// hides the back and the popup, clears isScaleTween, re-enables scrolling and frees
	/// windowState.
	/// </summary>
	public void TweenEnd() {
		
		selectFadeBackSprite.gameObject.SetActive(false);
		popupObj.SetActive(false);
		isScaleTween = false;
		scrollObj.SetDisableFlg(false);
		// windowState の制限を解除
		windowState = WindowState.None;
	}
	
	public void YesButtonDown() {
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( "se_ok" );
		// Stores the stageNoList index, not the stage number; StageButtonDown already put the
		// one-based number in SaveLoad.
		PlayerPrefs.SetInt(SAVE_STAGE_NO, selectStageNo);
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("challenge", 0.5f);
	}
	
	public void NoButtonDown() {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( "BackButton_2" );
		Hashtable tween = new Hashtable();
		tween.Add("scale", Vector3.zero);
		tween.Add("time", POPCLOSE_TIME);
		// Only this scale tween calls back TweenEnd, so the state is reset after the popup has
		// shrunk back to the button over 0.5 s.
		tween.Add("oncomplete", "TweenEnd");
		tween.Add("oncompletetarget", gameObject);
		tween.Add("easeType", iTween.EaseType.easeInQuad);
		iTween.ScaleTo(popupObj, tween);
		tween.Clear();
		tween.Add("position", tweenPos);
		tween.Add("time", POPCLOSE_TIME);
		tween.Add("easeType", iTween.EaseType.easeInQuad);
		iTween.MoveTo(popupObj, tween);
		tween.Clear();
		tween.Add("from", 1.0f);
		tween.Add("to", 0.0f);
		tween.Add("time", POPCLOSE_TIME);
		tween.Add("onupdate", "StageSelectFade");
		tween.Add("easeType", iTween.EaseType.easeInQuad);
		iTween.ValueTo(gameObject, tween);
	}
	
	//エリア解放の演出
	//1、台が自動で移動する
	//2、新しくステージがアンロックされた画像が出る
	//3、ダイアログ表示
	//4、ダイアログ消す
	
	public IEnumerator AreaUnlockStaging(int areaNo)
	{
		// 多言語
		bool EnglishLocalize = (PlayerPrefs.GetInt( "Language", 0 ) == 0)?false:true;
		
		//スクロール禁止
		isUnlockStaging = true;
		scrollObj.SetDisableFlg(true);
		// Waits 0.7 s, reusing FADE_ALPHA as seconds, then scrolls to the area, waits 0.5 s, shows
		// its unlock sprite and waits 0.8 s more.
		yield return new WaitForSeconds(FADE_ALPHA);
		scrollObj.ForcingMove(scrollObj.mAutoScrollAnchor[areaNo]);
		yield return new WaitForSeconds(0.5f);
		
		//解放スプライトを活性化
		challengeList[areaNo].UnlockArea();
		yield return new WaitForSeconds(0.8f);
		
		if(!EnglishLocalize)
		{
			// areaNo is zero-based, so index 3 is announced as area 4.
			DialogOpen("エリア" + (areaNo + 1).ToString() + "が解放されました！", 1);
		}
		else
		{
			DialogOpen("Area " + (areaNo + 1).ToString() + " is now unlocked.", 1);
		}
		
		// Scrolling is re-enabled by DialogClose, not here; if a window is already open,
		// DialogOpen returns without showing the message.
		isUnlockStaging = false;
	}

	
	public void LevelNumberCheck() {

		//0、１０どちらか見て0が１０の時は1以下を消す
		string levelStr = (nowLevelNo + 1).ToString("00");
		string Sprite01 = NUM_SPRITE_STR + levelStr.Substring(1, 1);
		string Sprite10 = NUM_SPRITE_STR + levelStr.Substring(0, 1);
		bool isTwoDigits = (Sprite10 != "level_no_00")? true : false;
		
		
        NumSpriteSingle.gameObject.SetActive(!isTwoDigits);
		NumSpriteDouble[DIGIT_01].gameObject.SetActive(isTwoDigits);
		NumSpriteDouble[DIGIT_10].gameObject.SetActive(isTwoDigits);
		
		if(isTwoDigits){
			NumSpriteDouble[DIGIT_01].SetSprite(Sprite01);
			NumSpriteDouble[DIGIT_10].SetSprite(Sprite10);
		} else {
			NumSpriteSingle.SetSprite(Sprite01);
		}
	}
	
	public void BackButtonDown() {

		// 選択状態でなければ押せない
		// これ作って置かずダイアログがでるとダイアログ側が多重起動する
		if(windowState != WindowState.None){ return; }

		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( "se_ok" );
		PlayerPrefs.SetInt(SAVE_LEVEL_NO, nowLevelNo);
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("title", 0.5f);
	}
	
	//Dialog
	public void DialogOpen(string str, int lineSpace) {
		
		// Only one overlay at a time: if the popup, help or another dialog is open, the call does
		// nothing.
		if(windowState != WindowState.None){ return; }
		
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( "se_ok");
		
		selectFadeBackSprite.gameObject.SetActive(true);
		Hashtable tween = new Hashtable();
		tween.Add("from", 0.0f);
		tween.Add("to", 1.0f);
		tween.Add("time", POPUP_TIME * 0.5f);
		tween.Add("onupdate", "StageSelectFade");
		tween.Add("easeType", iTween.EaseType.easeOutQuad);
		iTween.ValueTo(gameObject, tween);	
		scrollObj.SetDisableFlg(true);
		windowState   = WindowState.DialogWindow;
		dialogObj.GetComponent<ChallengeSelectDialog>().SetText(str, lineSpace, TextAnchor.MiddleCenter);
		dialogObj.SetActive(true);
		
	}
	
	/// <summary>
	/// Does not check windowState. It fades the back out, leaving it active at alpha 0, frees
	/// windowState, re-enables scrolling and sends Close to the dialog object.
	/// </summary>
	public void DialogClose() {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( "se_ok");
		Hashtable tween = new Hashtable();
		tween.Clear();
		tween.Add("from", 1.0f);
		tween.Add("to", 0.0f);
		tween.Add("time", POPCLOSE_TIME * 0.5f);
		tween.Add("onupdate", "StageSelectFade");
		iTween.ValueTo(gameObject, tween);
		windowState   = WindowState.None;
		scrollObj.SetDisableFlg(false);
		dialogObj.SendMessage("Close");
	}

	public void HelpOpen() {

		if(windowState != WindowState.None){ return; }
		
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( "se_ok" );
		selectFadeBackSprite.gameObject.SetActive(true);
		Hashtable tween = new Hashtable();
		tween.Add("from", 0.0f);
		tween.Add("to", 1.0f);
		tween.Add("time", POPUP_TIME * 0.5f);
		tween.Add("onupdate", "StageSelectFade");
		tween.Add("easeType", iTween.EaseType.easeOutQuad);
		iTween.ValueTo(gameObject, tween);	
		windowState   = WindowState.HelpWindow;
		helpObj.SetActive(true);
		scrollObj.SetDisableFlg(true);
	}
	
	public void HelpClose() {
		// Unlike TweenEnd, this leaves the back sprite active and only fades it to alpha 0.
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( "BackButton_2" );
		Hashtable tween = new Hashtable();
		tween.Clear();
		tween.Add("from", 1.0f);
		tween.Add("to", 0.0f);
		tween.Add("time", POPCLOSE_TIME * 0.5f);
		tween.Add("onupdate", "StageSelectFade");
		iTween.ValueTo(gameObject, tween);
		windowState   = WindowState.None;
		helpObj.SetActive(false);
		scrollObj.SetDisableFlg(false);
	}
	
	public void CommingSoonDown () {
		DialogOpen("また来てください", 1);
	}
	
	//debug
	public void DebugOpen() {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( "se_ok" );
		debugObj.SetActive(true);
	}
	
	public void DebugClose() {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( "se_ok" );
		debugObj.SetActive(false);
	}
	
	/// <summary>
	/// Sets a release flag for each challengeList entry, saves, then reloads the Select scene.
	/// </summary>
	public void ReleaseAreaAll() {
		for(int i = 0; i < challengeList.Length; i++){
			SaveLoad.data.stageData.areaReleaseFlag[i] = true;
		}
		SaveLoad.Save();
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Select", 0.2f);
	}
	
	public void ReleaseArea() {
		
		// Marks every stage of the current area cleared; area 2 covers positions 18 to 26.
		for(int i = nowLevelNo * 9; i < (nowLevelNo * 9) + 9; i++){
			SaveLoad.data.stageData.stageClearFlag[stageNoList[i]] = true;
			Debug.Log ("Stage : "+stageNoList[i]);
		}
		
		challengeList[nowLevelNo].AreaRelease();
		// Challengの解放状態を保存
		SaveLoad.Save();
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Select", 0.2f);
	}
	
	public void InitAreaAll() {
		PlayerPrefs.SetInt(SAVE_ISFISST, 0);
		PlayerPrefs.SetInt(SAVE_LEVEL_NO, nowLevelNo);
		// Starts at 1 so area 0 stays released. Stage flags 0 to 89 are cleared, and the first-run
		// flag is reset so help opens again on the next Init.
		for(int i = 1; i < challengeList.Length; i++){
			SaveLoad.data.stageData.areaReleaseFlag[i] = false;
		}
		
		//stage
		for(int j = 0; j < 90;j++){
			SaveLoad.data.stageData.stageClearFlag[j] = false;
		}
		
		SaveLoad.Save();
		SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel("Select", 0.2f);
	}
}
