/*
 * Runs a nine-ball game as a state machine driven through NineBall(): GameState 4 plays the start
 * or turn animations, 1 judges a finished shot, 0 respots balls after a foul, and 3 plays the
 * game-set animation and sends the winner to Result. TurnJudgement picks one outcome per shot and
 * starts a coroutine, and each coroutine waits on a sprite's ProcessingCompletion before calling
 * NineBallReset or NineBallFoul. NineBallFoul counts the foul, chooses the respot path and passes
 * the turn through PlayerSubstitution, which can also eliminate players and end the game.
 * ProductionFlg marks an animation in progress.
 */
using UnityEngine;
using System.Collections;

public class NineBallRules : MonoBehaviour {
	public bool JudgmentStopFlg = true;							//trueで処理中止.
	public GameMaster GameMaster;
	/* ナインボールルール
	 * 当たり判定を見て、処理を分岐させる。
	 * ラックの処理、演出。
	 * ファールの判定、回数に応じて煽りあり.
	 * 交代の演出、再配置.
	 * ファール後の再配置処理.
	 */
	
	private Vector3 whiteBallPosLog;							//白球の座標情報.
	private Vector3 nineBallPosLog;								//ナインボール後退前の情報.
	
	public int GameState;										//七クション0, タッチ出テー1,　処理中2　 ゲームセット3　初期設置4.
	public int EventState;										//白球の再配置が終わったら繫管.

	
	// 起動.
	public bool WhiteBallHit;									//手球の当たり判定.
	public GameObject arrow;									//タッチマネージャにあるみどりのさんかく.
	
	//--フール判定用情報--
	public int NotPenaltyPlayerLog;								//ペナルティーを受けていないプレイヤーの番号.
	public int PenaltyCounter;									
	//--演出--.
	public GameObject BallCollider;//ボールが着弾する地点
	

	public bool BallGroundOKFlg;
	
	
	public int StateStep;//回数の記憶に使う.
	
	public bool[] Penalty = new bool[4];
	
	public GameObject[] NineBallStartPosObj = new GameObject[9];//ナインボールの開始場所.
	
	public bool[] BallPosSet = new bool[15];//ボールが配置されているかの情報.
	
	public GUIText Text;
	public int player;
	
	public GameObject ActiveFalseBalls;		//アクティブfalseにするボールの配列を保持している親オブジェクト
	public GameObject TouchManager;			//アクティブfalseにするタッチパネルのセット親オブジェクト
	
	public bool ProductionFlg;
	public int PostProcessing;
	public int ProductionType;
	//--ゲームスタート情報--
	public MultipleAchAnim GameStartSprite;
	public int GameStartState;
	//--交代演出情報--
	public int NormalReplacementState;
	public int ReplacementState;
	//--継続演出情報--
	public MultipleAchAnim ContinuationSprite;
	public int ContinuationSpriteState;
	//--ノークッション演出情報--
	public MultipleAchAnim NoCushionSprite;
	public int NoCushionSpriteState;
	//--ノーターゲット演出情報--
	public MultipleAchAnim NoHitSprite;
	public int NoHitSpriteState;
	//--ファール演出情報--
	public MultipleAchAnim ScratchSprite;
	public int ScratchSpriteState;
	//--ゲーム獲得演出情報--
	public MultipleAchAnim[] ReplacementSprite = new MultipleAchAnim[4];
	public AchSpriteAnim[] RackGetSprite = new AchSpriteAnim[4];
	public int RackGetSpriteState;
	public int PlayerReplacement;
	//--スリーファール演出情報--
	public MultipleAchAnim ThreeFoulSprite;
	//--ゲームセット演出情報--
	public MultipleAchAnim GameSetSprite;
	private int GameSetState;
	public AchSpriteAnim[] GamesetSprite = new AchSpriteAnim[4];
	public int GamesetSpriteState;
	
	public NineBallResultMaster Result;
	
	public BallControlUIMaster bcum;
	/// <summary>
	/// Cached BallManager components for balls 0–9, separate from GameMaster.BallManager; used here
	/// for the wall-hit flags.
	/// </summary>
	private BallManager[] BallManager = new BallManager[10];
	
	//--勝利演出--
	private int VictoryPlayer;
	
	//--とおくのかべ反射
	public bool NonWallHit;
	private bool WallHitSearch;
	
	void Start () {
		// Caches BallManager for balls 0–9 from GameMaster.BallObj, so BallObj needs at least ten
		// entries at this point.
		for (int CountCash = 0; CountCash <= 9; CountCash++){
			BallManager[CountCash] = GameMaster.BallObj[CountCash].GetComponent<BallManager>();
		}
		
		bcum.GyroReset(0);
		if (this.GameMaster.GameTypeNumber == 0){				//ナインボール
			GameState = 4;										//Production
			
			BallStartPos();
			ActiveFalseBalls.SetActive(false);
			
			PenaltyCounter = this.GameMaster.PlayerNumberPeople;	//ペナルティーを受ける人数を減らすカウンター.

			// Balls 11–16 map to indices 10–15, which are taken out of play in nine-ball mode.
			for (int BallCount = 11; BallCount <= 16; BallCount++){
				this.GameMaster.BallManager[BallCount-1].LifeFlg = false;		//不使用ボールを消す.
			}
		}
	}
	

	
	
	public void NineBall(){
		if (ProductionFlg == true){
			TouchManager.SetActive(false);
		}else{
			TouchManager.SetActive(true);
		}
		
		// GameState 2 matches no case, so nothing runs while the game is in that state.
		switch (this.GameState){
		case 0:	//七クションとリセット.
			FaulBallReset();
			break;
		case 1:	//タッチ出テー.
			TurnJudgement();
			break;
		case 3:
			Debug.Log("ゲームセットと結果");
			// GameSetState latches, so the game-set coroutine starts only once.
			if (GameSetState == 0){
				StartCoroutine("GameSetAnim",VictoryPlayer);
							
				GameSetState = 1;
			}
			break;
		case 4:
			GameStartProduction();
			break;
		}
	}
	
	void FaulBallReset(){				//フール時のボール再配置情報
		switch (EventState){
		case 0://９番ボールの再配置.
			// Step 0 puts the BallCollider probe on the nine spot and clears BallGroundOKFlg, so
			// only a fresh report from NineBallSet can release step 1.
			switch (StateStep){
			case 0://再配置位置の設定.
				Debug.Log("９番ボール再配置いたしあす");
				BallGroundOKFlg = false;
				BallCollider.transform.position = NineBallStartPosObj[8].transform.position;
				
				BallCollider.SetActive(true);
				StateStep = 1;
				break;
			case 1:
				// Places the nine ball once NineBallSet reports that the probe has settled on a free
				// spot.
				if (BallGroundOKFlg == true){
					this.GameMaster.BallManager[9].StopBall = true;
					this.GameMaster.BallManager[9].LifeFlg = true;
					this.GameMaster.BallObj[9].rigidbody.velocity = new Vector3(0f,0f,0f);
					this.GameMaster.BallObj[9].transform.position = BallCollider.transform.position;
					this.GameMaster.BallObj[9].transform.rotation = Quaternion.Euler(270f,180f,0f);
					this.GameMaster.LifeObj.Add(this.GameMaster.BallObj[9]);
					this.GameMaster.NotLifeObjNumberLog--;
					
					BallCollider.SetActive(false);
				
				// Moves on to the turn animation and cue-ball placement of EventState 1.
				EventState = 1;
				StateStep = 0;
				}
				break;
			 }
			break;
		case 1:
			// If the incoming player's turn animation has not played, switch to GameState 4 with
			// ProductionType 1 and PostProcessing 1. SubstitutionProduction then plays it and
			// returns to GameState 0 with ProcessingCompletion still true, so the next pass takes
			// the else branch.
			if (ReplacementSprite[this.GameMaster.CurrentPlayer-1].ProcessingCompletion == false){
				ProductionFlg = true;
				PostProcessing = 1;
				ReplacementState = 0;
				ProductionType = 1;
				GameState = 4;
			}else{
				ProductionFlg = false;
				// In CPU mode player 2 goes through the AI placement routine; every other case
				// uses the manual one.
				if (this.GameMaster.CPUModeFlg == true && this.GameMaster.CurrentPlayer == 2){//AIの処理なら.
					this.GameMaster.WhiteBallRelocation_AI();			// AI操作でフールの時の手玉の再配置へ.
				}else{
					this.GameMaster.WhiteBallRelocation();				// フールの時の再配置へ.
				}
			}	
			break;
		}
	}
	
	void TurnJudgement(){										//ターンの判定と分岐.
		// Runs only after every ball has stopped and while JudgmentStopFlg is false; setting the
		// flag true at the end means each shot is judged once.
		if ((this.GameMaster.AllBallStop == true)&&(this.JudgmentStopFlg == false)){
			
			
			// Scans balls 0–9 once per shot: NonWallHit ends up true if any of them has WallHitFlg
			// set, and WallHitSearch prevents a rescan.
			if (WallHitSearch == false){
				for(int ObjCunt =0; ObjCunt <= 9; ObjCunt++){
					if (BallManager[ObjCunt].WallHitFlg == true){
						NonWallHit = true;
					}
					if (ObjCunt == 9){
						WallHitSearch = true;
					}
					Debug.Log("Number:" + ObjCunt);
				}
			}
			
			Debug.Log("///***********判定開始*************///");
			// Outcomes are checked in priority order: cue ball lost (WhiteBallDed), then
			// YoungNumberObjHit false (NoHit), then a pocketed ball, then whether a cushion was
			// hit. Exactly one coroutine or one NineBallRack call results.
			if (this.GameMaster.BallManager[0].LifeFlg == false){			//手球がしんでいる.
				Debug.Log("白球がしんだ〜〜〜〜！9ball");
				StartCoroutine("WhiteBallDed");
			}else if(this.GameMaster.BallManager[0].YoungNumberObjHit == false){
				StartCoroutine("NoHit");
			}else{
				if (this.GameMaster.PocketInFlg == true){	//何かを落とした時は継続。
					Debug.Log("******何かしらの玉を落としたよ！");
					if (this.GameMaster.BallManager[9].LifeFlg == false){			//ナインボールを落としていたら.
						Debug.Log("ラック獲得9ball * 勝利");
						// NineBallRack takes a zero-based player index, hence CurrentPlayer - 1.
						NineBallRack((this.GameMaster.CurrentPlayer - 1));
						
					}else{								//継続の処理相.
						StartCoroutine("ContinuationPlayer");
						Debug.Log("自分のターン継続");
					}
				}else{
					// When nothing was pocketed and no wall was hit, the shot is a foul
					// (NoWallHit); otherwise the turn passes normally.
					if (NonWallHit == false){
						StartCoroutine("NoWallHit");
					}else{
						Debug.Log("ネクストピーポー");
						StartCoroutine("ChangePlayer");
					}
				}
			}
			
			JudgmentStopFlg = true;
		}
	}
	
	
	
	void GameStartProduction(){
		this.GameMaster.ShotFlg = false;
		// ProductionType 0 plays the game-start sprite and then advances to 1, which plays the
		// current player's turn animation through SubstitutionProduction.
		switch (ProductionType){
		case 0:
			switch (GameStartState){
			case 0:
				GameStartSprite.Initialization();
				GameStartState = 1;
				break;
			case 1:
				if (GameStartSprite.ProcessingCompletion == true){
					ProductionType++;
				}
				break;
			}
			break;
		case 1://ターンプレイヤーに交代する。
			SubstitutionProduction(this.GameMaster.CurrentPlayer);
			break;
		}
	}
	
	public void NineBallRack(int RackGetPlayerNumber){				//ラックの獲得者.
		// The rack count rises only while RackGetSpriteState is 0 and the count is below ThisRack,
		// so repeated calls during the animation do not count the rack twice. Example: with
		// ThisRack 3, a count of 2 becomes 3 and the game ends below.
		if ((RackGetSpriteState == 0)&&(this.GameMaster.RackCount[RackGetPlayerNumber] < this.GameMaster.ThisRack)){					//ラック獲得演出が起動可能状態なら
		//フール状態を無くす.
				Penalty = new bool[4];
				this.GameMaster.RackCount[RackGetPlayerNumber]++;	//ラック獲得状況を更新.
				
		}
		
		//勝利.
		if (this.GameMaster.RackCount[RackGetPlayerNumber] >= this.GameMaster.ThisRack){
			Debug.Log((RackGetPlayerNumber + 1) + "Pの勝利!!");
			
			VictoryPlayer = RackGetPlayerNumber;
			this.GameState = 3;
		}else{
			//ラックの獲得演出、プレイヤー交代演出.
			switch (RackGetSpriteState){
			case 0://ラック獲得の演出が始まった時
				GameState = 1;
				ProductionFlg = true;
				RackGetSprite[RackGetPlayerNumber].Initialization();
				RackGetSpriteState = 1;
				break;
			case 1:
				if (RackGetSprite[RackGetPlayerNumber].ProcessingCompletion == true){		//ラックの獲得処理が終わったら交代の演出を起動.
					switch (PlayerReplacement){
					case 0:
						ReplacementSprite[0].Initialization();
						PlayerReplacement = 1;
						break;
					case 1:
						if (ReplacementSprite[0].ProcessingCompletion == true){					//ラック獲得のプレイヤー交代演出が終わったら、処理を終わらせる。
							this.GameMaster.FoulCount[0] = 0;								//ファールカウントリセット.
							this.GameMaster.FoulCount[1] = 0;								//ファールカウントリセット.
							this.GameMaster.FoulCount[2] = 0;								//ファールカウントリセット.
							this.GameMaster.FoulCount[3] = 0;								//ファールカウントリセット.
							NineBallReset();												//ナインボルゲームのリセット
							this.GameMaster.CurrentPlayer = 1;								//プレイヤーを１へ.
							BallStartPos();													//ボールを再配置.
							this.GameMaster.WhiteBallPlacementQuickReset();					//手球をいいいかんじにするよ.
							ProductionFlg = false;											//演出終了.
							RackGetSpriteState = 0;											//获得状態ステートリセット
							PlayerReplacement = 0;											//交代ステートリセット.
							ReplacementSprite[0].ProcessingCompletion = false;				//リセット.
							RackGetSprite[RackGetPlayerNumber].ProcessingCompletion = false;//リセット.
						}
						break;
					}
				}	
				break;
			}
		}
	}
	
	public void NineBallFoul(int FoulType){	//ファール時の処理
		// Only index CurrentPlayer - 1 is incremented; a CurrentPlayer outside 1–4 counts nothing.
		for (int CountA = 1; CountA <= 4; CountA++){
			if (CountA == this.GameMaster.CurrentPlayer){
				this.GameMaster.FoulCount[(CountA -1)]++;				//ファールしたプレイヤー分のカウントを１アップさせます。						
			}
		}

		// With the nine ball gone, either type goes to the respot (EventState 0). A foul with the
		// nine still on the table goes straight to cue-ball placement (EventState 1). Type 0 with
		// the nine on the table leaves GameState unchanged.
		switch (FoulType){
		case 0://ノンファール
			//ファールおした時にナインボールが無かったら.
			if (this.GameMaster.BallManager[9].LifeFlg == false){
				EventState = 0;
				GameState = 0;
			}
			NineBallReset();
			break;
		case 1://ファール
			//ナインボールがなかったら.
			if (this.GameMaster.BallManager[9].LifeFlg == false){
				Debug.Log("ナインボールがなくなってしまッタ");
				EventState = 0;	
				GameState = 0;												
			}else{
				EventState = 1;
				GameState = 0;
			}
			NineBallReset();
			break;

		}
		
		
		
		
		// NineBallReset above cleared the outgoing player's ReplacementSprite flag. The turn then
		// passes, and the game can end here if only one player remains.
		PlayerSubstitution();	
		// The next player's turn animation plays afresh.
		ReplacementSprite[this.GameMaster.CurrentPlayer-1].ProcessingCompletion = false;
	}
	
	public void NineBallReset(){										//当たり判定等のリセット.
		Debug.Log("NineBallReset");
		// Clears per-shot state so the next shot is judged from scratch: the wall flags on balls
		// 0–9, the cue-ball contact flags, the pocket flag and every animation step.
		for (int BallConut = 0; BallConut <= 9; BallConut++){
			BallManager[BallConut].WallHitFlg = false;
		}
		NonWallHit = false;
		WallHitSearch = false;
		
		this.GameMaster.BallManager[0].FastHit = false;
		this.GameMaster.BallManager[0].YoungNumberObjHit = false;
		this.GameMaster.BallManager[0].WallHitFlg = false;
		if (this.GameMaster.BallManager[1] != null){					//2番玉があったら.
			this.GameMaster.BallManager[1].WallHitFlg = false;
		}
		
		this.GameMaster.PocketInFlg = false;	//リセット.
		this.GameMaster.ShotChanceFlg = true;

		ContinuationSpriteState = 0;
		ContinuationSprite.ProcessingCompletion = false;
		NormalReplacementState = 0;
		// Uses CurrentPlayer as it stands at call time, so a caller that switches players first
		// resets the new player's flag instead.
		ReplacementSprite[this.GameMaster.CurrentPlayer-1].ProcessingCompletion = false;
		NoHitSpriteState = 0;
		ScratchSpriteState = 0;
		NoCushionSpriteState = 0;
		
	}
	
	public void PlayerSubstitution(){ 									//プレイヤーの交代処理.
		for (int BallConut = 0; BallConut <= 9; BallConut++){
			BallManager[BallConut].WallHitFlg = false;
		}
		NonWallHit = false;
		WallHitSearch = false;
		
		
		Debug.Log("プレイヤー人数" + this.GameMaster.PlayerNumberPeople);
		// Advances cyclically through 1..PlayerNumberPeople and recurses past penalized players.
		// Example: with 3 players, current player 3 becomes 1; if Penalty[0] is set, the recursion
		// moves on to 2.
		if (this.GameMaster.CurrentPlayer < this.GameMaster.PlayerNumberPeople){
			this.GameMaster.CurrentPlayer++;
		}else if (this.GameMaster.CurrentPlayer == this.GameMaster.PlayerNumberPeople){
			this.GameMaster.CurrentPlayer = 1;
		}
		if (Penalty[(this.GameMaster.CurrentPlayer - 1)] == true){
			PlayerSubstitution();
		}
		
		
		bcum.GyroReset(0);//ジャイロの状態x軸を基準に戻して.
				
			for (int KENTI = this.GameMaster.PlayerNumberPeople; KENTI > 0; --KENTI){
				// Exactly 3 fouls triggers elimination, once per player; the count is reset
				// elsewhere on turn change.
				if (this.GameMaster.FoulCount[(KENTI - 1)] == 3 && Penalty[(KENTI - 1)] == false){					//ファールの数値が３だったプレイヤーはペナ処理.
					Penalty[(KENTI - 1)] = true;
					PenaltyCounter--;												//ペナルティーを受ける人数を減らすカウンター.
				}
			}
		int RivingPeople = 0;	//生存人数カウンター.
		int VictoryPlayerNumber = 0;	//生き残ったプレイヤー.
		// Counts the players who are not penalized. If only one is left, that player's zero-based
		// index becomes VictoryPlayer and the game moves to GameState 3.
		for (int CountA = 0; CountA < this.GameMaster.PlayerNumberPeople; CountA++){
			if (Penalty[CountA] != true){
				VictoryPlayerNumber = CountA;	//生き残っていた人の番号.
				RivingPeople++;					//生存人数アップ.
			}
		}
		
		Debug.Log ("生存者人数" + RivingPeople);
		if (RivingPeople == 1){
			Debug.Log((VictoryPlayerNumber + 1) + "Pの勝利!!");
			
			VictoryPlayer = VictoryPlayerNumber;
			this.GameState = 3;
		}
	}
	
	
	public void BallStartPos(){											//ナインボール先行後攻を作るために、ボールをランダムで配置する.
		
		// The cue ball's x is random in -300..300, at a fixed y of 20 and z of -361.
		this.GameMaster.BallObj[0].transform.position = new Vector3(Random.Range(-300f,300f),20f,-361f);			//白球の位置だけは固定.
		
		
		// count walks balls 9 down to 1. Ball 9 always takes spot 8 and ball 1 takes spot 0, while
		// balls 8–2 take random unused spots 1–7. Random.Range(1,10) yields 1–9, and a draw of 1,
		// 9 or a used spot simply retries without decrementing count.
		int count = 9;
		while (count > 0){															//回数分回転する.
			int RandomNumber = Random.Range(1,10);				//ランダムで１〜９の値を取る.
			if ((BallPosSet[RandomNumber] == false)&&(RandomNumber != 9)&&(RandomNumber != 1)&&(count != 9)&&(count != 1)){		//設置されてないかつ９番もしくは１番じゃなく、９番の番じゃないとき.
				this.GameMaster.BallObj[count].rigidbody.angularVelocity = new Vector3 (0f,0f,0f);		//速度のカット
				this.GameMaster.BallObj[count].rigidbody.velocity = new Vector3 (0f,0f,0f);
				this.GameMaster.BallManager[count].LifeFlg = true;
				this.GameMaster.BallManager[count].StopBall = true;
				this.GameMaster.BallObj[count].transform.position = NineBallStartPosObj[RandomNumber-1].transform.position;//ったボールナンバーの座標をボールに設置.
				this.GameMaster.BallObj[count].transform.rotation = Quaternion.Euler(270f, 180f, 0f);		//ボールの正面を向ける.
				count--;									//ループ回数を削る.
				BallPosSet[RandomNumber] = true;			//その配置に設置完了.
			}else if (count == 9){		//９番だったら.
				this.GameMaster.BallObj[count].rigidbody.angularVelocity = new Vector3 (0f,0f,0f);		//速度のカット
				this.GameMaster.BallObj[count].rigidbody.velocity = new Vector3 (0f,0f,0f);
				this.GameMaster.BallManager[count].LifeFlg = true;
				this.GameMaster.BallManager[count].StopBall = true;
				this.GameMaster.BallObj[count].transform.position = NineBallStartPosObj[8].transform.position;//ったボールナンバーの座標をボールに設置.
				this.GameMaster.BallObj[count].transform.rotation = Quaternion.Euler(270f, 180f, 0f);		//ボールの正面を向ける.
				BallPosSet[9] = true;			//その配置に設置完了.
				count--;						//ループ回数を削る.
			}else if (count == 1){		//1番だったら.
				this.GameMaster.BallObj[count].rigidbody.angularVelocity = new Vector3 (0f,0f,0f);		//速度のカット
				this.GameMaster.BallObj[count].rigidbody.velocity = new Vector3 (0f,0f,0f);
				this.GameMaster.BallManager[count].LifeFlg = true;
				this.GameMaster.BallManager[count].StopBall = true;
				this.GameMaster.BallObj[count].transform.position = NineBallStartPosObj[0].transform.position;//ったボールナンバーの座標をボールに設置.
				this.GameMaster.BallObj[count].transform.rotation = Quaternion.Euler(270f, 180f, 0f);		//ボールの正面を向ける.
				BallPosSet[1] = true;			//その配置に設置完了.
				count--;						//ループ回数を削る.
			}
		}
		// The flags are cleared so the next call starts with every spot free.
		BallPosSet = new bool[10];	//ボールが配置されているかの情報を初期化.
	}
	
	
	
	
	//************演出.**************
	public void SubstitutionProduction(int CurrentPlayer){//通常プレイヤー交代演出
		// ReplacementState steps 0 start, 1 wait for the sprite, 2 finish. With PostProcessing 0
		// it clears the flag and ProductionFlg and resumes play at GameState 1. With
		// PostProcessing 1 it returns to GameState 0 and leaves both set for FaulBallReset.
		// ReplacementState stays at 2 until FaulBallReset sets it back to 0.
		switch (ReplacementState){
		case 0:	//生成時.
			ProductionFlg = true;
			ReplacementSprite[CurrentPlayer-1].Initialization();
			ReplacementState = 1;
			break;
		case 1:		//演出中.
			if (ReplacementSprite[CurrentPlayer-1].ProcessingCompletion == true){
				ReplacementState = 2;
			}
			break;
		case 2:	//演出が終了した後、クションStateへ移行.
			switch (PostProcessing){
			case 0://交代演出が普通に終わったら.
				ReplacementSprite[CurrentPlayer-1].ProcessingCompletion = false;
				ProductionFlg = false;
				GameState = 1;
				break;
			case 1:
				GameState = 0;
				break;
			}
			break;
		}
	}
	public void RackGetProduction(int CurrentPlayer){				//ラック獲得演出.
		Debug.Log("ここを通りました");
		// Same three steps as SubstitutionProduction, but state 2 only clears the flag and
		// ProductionFlg, and RackGetSpriteState stays at 2.
		switch (RackGetSpriteState){
		case 0:	//生成時.
			ProductionFlg = true;
			RackGetSprite[CurrentPlayer-1].Initialization();
			RackGetSpriteState = 1;
			break;
		case 1:		//演出中.
			if (RackGetSprite[CurrentPlayer-1].ProcessingCompletion == true){
				RackGetSpriteState = 2;
			}
			break;
		case 2:
			RackGetSprite[CurrentPlayer-1].ProcessingCompletion = false;
			ProductionFlg = false;
			break;
		}
	}
	
	/** **プレイヤー交代演出 */
	IEnumerator ChangePlayer(){									//プレイヤーの交代演出
		// These coroutines are started by name string, so renaming any of them breaks its
		// StartCoroutine call without a compile error.
		Debug.Log("交代処理9ball");
		ProductionFlg = true;
			// The outgoing player's foul count is zeroed before the turn passes, so only
			// consecutive fouls add up.
			this.GameMaster.FoulCount[this.GameMaster.CurrentPlayer-1] = 0;	//交代前のプレイヤーのカウントを０にリセット.
		PlayerSubstitution();
		ReplacementSprite[this.GameMaster.CurrentPlayer-1].Initialization();
		while(ReplacementSprite[this.GameMaster.CurrentPlayer-1].ProcessingCompletion != true) {
			yield return 0;
		}
		ProductionFlg = false;
		// NineBallReset runs after the switch, so it clears the new player's ReplacementSprite
		// flag.
		NineBallReset();
	}
	
	 /** **継続演出 */
	IEnumerator ContinuationPlayer(){							//継続
		ProductionFlg = true;
		ContinuationSprite.Initialization();
		while(ContinuationSprite.ProcessingCompletion != true) {
			yield return 0;
		}
		ProductionFlg = false;
		
		this.GameMaster.FoulCount[this.GameMaster.CurrentPlayer-1] = 0;	//継続したプレイヤーのカウントを０にリセット.
		Debug.Log("継続9ball");
		NineBallReset();
	}
	 /** **継続演出ここまで */
	
	
	 /** **ノーターゲット演出 */
	IEnumerator NoHit(){										//ノーヒット
		Debug.Log("ノーヒット9ball");
		ProductionFlg = true;
		NoHitSprite.Initialization();
		while(NoHitSprite.ProcessingCompletion != true) {
			yield return 0;
		}
		StartCoroutine("DedDisply");
	}
	 /** **ノーターゲット演出ここまで */
	
	 /** **ノークッション演出 */
	IEnumerator NoWallHit(){									//クション出ずのルール.
		Debug.Log("ノークッション9ball");
		ProductionFlg = true;
		NoCushionSprite.Initialization();
		while(NoCushionSprite.ProcessingCompletion != true) {
			yield return 0;
		}
		StartCoroutine("DedDisply");
	}
	 /** **ノークッション演出ここまで */
	
	 /** **ファール演出 */
	IEnumerator WhiteBallDed(){									//手球が死んだ時.
		ProductionFlg = true;
		ScratchSprite.Initialization();
		while(ScratchSprite.ProcessingCompletion != true) {
			yield return 0;
		}
		StartCoroutine("DedDisply");
	}
	 /** **ファール演出ここまで */
	
	 /** ***** スリーファール演出 */
	IEnumerator DedDisply(){									//ファール演出.
		
		// The count is read before NineBallFoul increments it. A player on 2 therefore sees the
		// three-foul warning and then reaches 3, which PlayerSubstitution penalizes.
		if (this.GameMaster.FoulCount[this.GameMaster.CurrentPlayer-1] >= 2){			//ファールカウントが２以上だったら.
			ThreeFoulSprite.Initialization();
			while(ThreeFoulSprite.ProcessingCompletion != true) {
				yield return 0;
			}
		}
		
		int FoulType = 1;	// ファール
		NineBallFoul(FoulType);	
	}
	/** ***** スリーファール演出ここまで */
	
	 /** **ゲームセット演出 */
	IEnumerator GameSetAnim(int player){				//ゲームセット演出.
		Debug.Log("ゲームセット起動");
		GameSetSprite.Initialization();
		while(GameSetSprite.ProcessingCompletion != true) {
			yield return 0;
		}
		Result.SendRackGetPlayer(player);
	}
}
