/*
 * Referees eight-ball as polled state machines chosen by GameState. State 4 plays the start or
 * player-change animation, 1 judges a shot once all balls stop, 0 restores the eight ball or cue
 * ball after a foul, and 3 shows the game-set result. A judgement starts one outcome coroutine.
 * That coroutine sets ProductionFlg, waits for its sprite's ProcessingCompletion, then calls
 * NineBallReset, NineBallFoul or NineBallRack to update turns, fouls, racks and penalties in
 * GameMaster. BallSetSearch supplies the spot whenever the eight ball must be put back on the
 * table.
 */
using UnityEngine;
using System.Collections;
using System.Linq; // Linq を利用するためにusing宣言

/// <summary>
/// 8ボール専用
/// 
/// ・ヒットしたら立っているボールから一番近い番号が属するグループは対象
/// ・２回以上ヒットした場合最初のヒットがなければスクラッチ
/// ・対象グループを優先的に落とす・それ以外の玉を落としてもヒットがあれば対象グループを落とす
/// ・ラック獲得はチャンスボールである８球をラインに乗せた状態でポケットする
/// ・初球はオープンチャンスと言う、その時のみこの二つのグループ以外を狙っては行けない
/// その後適正グループを狙って撃たなければいけない
/// ・順番通りの数字ではなく対象グループの全ての球をポケットして８番ボールをポケットしていくのが９番ボールとの違い
/// 
/// 参照
/// GM　GameMaster
/// BCUM BallControllerUIMaster
/// 
/// </summary>

public class EightBallRules : MonoBehaviour {
	
	public GameMaster GameMaster;
	private Vector3 whiteBallPosLog;
	private Vector3 nineBallPosLog;
	//ゲームの状態ステータス
	public int GameState;
	/// <summary>
	/// Sub-state for GameState 0. 0 re-spots the eight ball and then moves to 1; 1 runs the
	/// replacement animation and relocates the cue ball.
	/// </summary>
	public int EventState;
	
	/// <summary>
	/// While true, TurnJudgement does nothing. It starts true and is set true at the end of each
	/// judgement, so each shot is judged only once.
	/// </summary>
	public bool JudgmentStopFlg = true;
	
	public bool WhiteBallHit;
	
	public GameObject arrow;
	
	public int NotPenaltyPlayerLog;
	
	/// <summary>
	/// Set to the player count in Start, and lowered once for each player who gets a three-foul
	/// penalty.
	/// </summary>
	public int PenaltyCounter;
	
	
	/// <summary>
	/// Per-player flag indexed by player number minus one. PlayerSubstitution skips flagged
	/// players, and winning a rack clears all of them.
	/// </summary>
	public bool[] Penalty = new bool[4];
	
	//クリックしたらカメラを起動するオブジェクト
	public GameObject[] NineBallStartPosObj = new GameObject[9];
	
	public GameObject BallCollider;
	
	public bool BallGroundOKFlg;
	
	/// <summary>
	/// Sub-step of EventState 0: 0 waits for BallSetSearch to finish, 1 places the eight ball at
	/// the found spot.
	/// </summary>
	public int StateStep;
	
	public GUIText Text;
	
	public bool[] BallPosSet = new bool[15];
	
	/// <summary>
	/// Cached from GameMaster.BallObj in Start for balls 0 to 15. The wall-hit scans and resets use
	/// this array.
	/// </summary>
	private BallManager[] BallManager = new BallManager[16];
	
	public int player;
	
	//9ボール専用プールハウスの空のオブジェクト
	public GameObject ActiveFalseBalls;
	
	public GameObject TouchManager;
	
	/// <summary>
	/// While true, EightBall switches TouchManager off, and EightBallButtonTiming keeps the shot
	/// and pause buttons off.
	/// </summary>
	public bool ProductionFlg;//演出始まり終了
	
	/// <summary>
	/// Read by SubstitutionProduction once its animation ends: 0 returns to judging (GameState 1),
	/// 1 goes to foul handling (GameState 0).
	/// </summary>
	public int PostProcessing;//各処理後の行動
	
	/// <summary>
	/// Selects the GameState 4 production. 0 plays the game-start sprite and then advances to 1,
	/// and 1 delegates to SubstitutionProduction.
	/// </summary>
	public int ProductionType;//演出の種類
	
	public MultipleAchAnim GameStartSprite;
	
	public int GameStartState;
	
	public int NormalReplacementState;
	
	public MultipleAchAnim[] ReplacementSprite = new MultipleAchAnim[4];
	/// <summary>
	/// SubstitutionProduction steps: 0 starts the sprite, 1 waits for it to finish, 2 applies
	/// PostProcessing.
	/// </summary>
	public int ReplacementState;
	
	public MultipleAchAnim ContinuationSprite;
	public int ContinuationSpriteState;
	
	public MultipleAchAnim NoCushionSprite;
	public int NoCushionSpriteState;
	
	public MultipleAchAnim NoHitSprite;
	public int NoHitSpriteState;
	
	public MultipleAchAnim ScratchSprite;
	public int ScratchSpriteState;
	
	public AchSpriteAnim[] RackGetSprite = new AchSpriteAnim[4];
	
	/// <summary>
	/// Step counter shared by NineBallRack and RackGetProduction. 0 means no rack animation is
	/// running.
	/// </summary>
	public int RackGetSpriteState;

	public int  PlayerReplacement;
	
	public MultipleAchAnim ThreeFoulSprite;
	
	public MultipleAchAnim GameSetSprite;
	/// <summary>
	/// Stops GameSetAnim from being started again on later calls while GameState stays 3.
	/// </summary>
	private int GameSetState;
	
	public MultipleAchAnim PenaltySprite;
	public int GamesetSpriteState;
		
	public AchSpriteAnim[] GamesetSprite = new AchSpriteAnim[4];
	
	public NineBallResultMaster Result;
	
	/// <summary>
	/// Zero-based index of the winning player, handed to Result through GameSetAnim.
	/// </summary>
	private int VictoryPlayer;
	
	/// <summary>
	/// Per-player count, indexed like TargetBallType, of judgements in which that player's group
	/// passed its all-pocketed check. Pocketing the eight ball legally needs 2 or more. For
	/// example, the count is 1 on the judgement where the group is cleared and 2 on the next one if
	/// the check still holds.
	/// </summary>
	public int[] GroupAllPocketInTurnCnt = new int [2];
	
	/// <summary>
	/// Set true when any ball touched a cushion during the shot. False leads to the no-cushion
	/// foul.
	/// </summary>
	public bool NonWallHit;
	
	private bool WallHitSearch;
	
	public BallControlUIMaster bcum;
	
	/// <summary>
	/// True until a judgement pockets a ball while the eight ball stays up. At that point
	/// TargetBallSet assigns the groups. While true, the first-hit group check is skipped.
	/// </summary>
	public bool OpenTarget = true;
	
	/// <summary>
	/// Cleared by the first NineBallReset, so only the first judged shot counts as the break.
	/// </summary>
	public bool BreakShot = true;
	
	public EightBallTargetMaercer EightBallTargetMaercer;
	
	/// <summary>
	/// True when the cue ball's first hit was a ball of the shooter's group, or the eight ball once
	/// it is allowed.
	/// </summary>
	public bool TargetNumberObjHit;
	
	public RealtimeNotLifeObjSearch RealtimeNotLifeObjSearch;

	
	/// <summary>
	/// Keeps BallSetSearch from being started twice for one re-spot. NineBallReset clears it.
	/// </summary>
	public bool EightBallSetExe;
	
	public BallSetSearch BallSetSearch;
	
	// Use this for initialization
	void Start () {
		// Caches BallManager for all 16 balls; the wall-hit scans and resets below index this
		// array with the same 0..15 range.
		for(int i = 0; i <= 15; i++){
			 BallManager[i] = GameMaster.BallObj[i].GetComponent<BallManager>();
		}
		bcum.GyroReset(0);
		// Game type 1 opens in GameState 4 with ProductionType 0, so the start animation plays
		// first. The cue ball starts at a random x between -300 and 300.
		if(GameMaster.GameTypeNumber == 1){
			GameState = 4;
			GameMaster.BallObj[0].transform.position = new Vector3(Random.Range(-300.0f,300.0f),20.0f,-361.0f);
			ActiveFalseBalls.SetActive(false);
			PenaltyCounter = GameMaster.PlayerNumberPeople;
			for(int i = 11; i <= 16; i++){
				GameMaster.BallManager[i-1].LifeFlg = false;
			}
		}
	}

	/// <summary>
	/// Each branch moves its state machine at most one step and polls animation flags, so progress
	/// needs repeated calls, such as one per frame. GameState 2 has no case.
	/// </summary>
	public void EightBall () {
		if(ProductionFlg){
			TouchManager.SetActive(false);
		}else{
			TouchManager.SetActive(true);
		}
		switch(GameState){
		case 0:
			FaulBallReset();
			break;
		case 1:
			TurnJudgement();
 			break;
		case 3:
			Debug.Log ("ゲームセットと結果");
			// GameSetState rises after the first start, so GameSetAnim runs only once.
			if(GameSetState == 0){
				StartCoroutine("GameSetAnim",VictoryPlayer);
				GameSetState++;
			}
			break;
		case 4:
			GameStartProduction();
			break;
		}
	}
	
	/// <summary>
	/// GameState 0 after a foul. EventState 0 puts the eight ball back using BallSetSearch, and
	/// EventState 1 hands over to the replacement animation and then places the cue ball.
	/// </summary>
	private void FaulBallReset () {
		switch(EventState){
		case 0:
			switch(StateStep){
			case 0:
				Debug.Log("8番ボール再配置で止めました。ここでループが可能か確認");
				// Only the first call starts the search; later calls just poll SearchEnd until the
				// coroutine finishes.
				if(!EightBallSetExe){
					BallSetSearch.StartCoroutine("SetPosSearch");
					Debug.Log("8ボールが置けるかのサーチ起動");
					EightBallSetExe = true;
				}else{
					Debug.Log("処理が正確に行われなかった");
				}
				if(BallSetSearch.SearchEnd){
					StateStep = 1;
				}
				break;
			case 1:
				// Puts the eight ball back in play at the found spot: stopped, alive, velocity
				// zero, fixed rotation, added to LifeObj, with NotLifeObjNumberLog lowered to
				// match.
				GameMaster.BallManager[8].StopBall = true;
				GameMaster.BallManager[8].LifeFlg = true;
				GameMaster.BallObj[8].rigidbody.velocity = new Vector3(0.0f,0.0f,0.0f);
				GameMaster.BallObj[8].transform.position = BallSetSearch.PosLog;
				GameMaster.BallObj[8].transform.rotation = Quaternion.Euler(270.0f,180.0f,0.0f);
				GameMaster.LifeObj.Add(GameMaster.BallObj[8]);
				GameMaster.NotLifeObjNumberLog--;
				StateStep = 0;
				NineBallReset();
				EventState = 1;
				break;
			}
			break;
		case 1:
			// First pass: the sprite is not finished, so control moves to GameState 4 with
			// ProductionType 1 and PostProcessing 1. SubstitutionProduction plays the sprite and
			// returns to GameState 0 without clearing its flag. This branch then sees completion,
			// clears ProductionFlg and relocates the cue ball.
			if(!ReplacementSprite[GameMaster.CurrentPlayer-1].ProcessingCompletion){
				ProductionFlg = true;
				PostProcessing = 1;
				ReplacementState = 0;
				ProductionType = 1;
				GameState = 4;
			}else{
				ProductionFlg = false;
				// The CPU places the cue ball itself, as in nine-ball.
				if(GameMaster.CPUModeFlg && GameMaster.CurrentPlayer == 2){
					GameMaster.WhiteBallRelocation_AI();
				}else{
					GameMaster.WhiteBallRelocation();
				}
			}
			break;	
		}
	}
	
	//nineBall primal
	private void TurnJudgement () {
		if(GameMaster.AllBallStop && !JudgmentStopFlg){//全ボールが動き終わった後で判定を始める
			
			//対象グループを一球残らずポケイン処理開始
			if(EightBallTargetMaercer.AllPocketIn_LowCheck()){
				
				
				Debug.Log("RealtimeNotLifeObjSearch.TargetBallType [0]"+RealtimeNotLifeObjSearch.TargetBallType[0]);
				//[0]のやつが下側のグループを撃てる権利だとしたら
				if(RealtimeNotLifeObjSearch.TargetBallType[0] == 0){
					GroupAllPocketInTurnCnt[0] += 1;
				}
				if(RealtimeNotLifeObjSearch.TargetBallType[1] == 0){
					GroupAllPocketInTurnCnt[1] += 1;
				}
			}	
			
			//対象グループを一球残らずポケイン処理開始
			if(EightBallTargetMaercer.AllPocketIn_HightCheck()){
				Debug.Log("HightBallが全滅したのがわかったよ");
				if(RealtimeNotLifeObjSearch.TargetBallType[0] == 1){
					GroupAllPocketInTurnCnt[0] += 1;
				}
				if(RealtimeNotLifeObjSearch.TargetBallType[1] == 1){
					GroupAllPocketInTurnCnt[1] += 1;
				}
			}
			
			// Holds the shooter's group (0 low, 1 high), not a player number. It stays 0 while the
			// table is open.
			int player = 0;
			//8ボールのヒットスルーでボールをランダム%ヒットさせられる穴を考えてプレイヤー１かプレイヤー２か決める
			
			//その時のターン番号初めてヒットした番号がプレイヤー1と2の権利外かを見る
			if(!OpenTarget){
				// Scans balls 7 down to 1 for the first-hit name, and setting i to 0 ends the loop
				// on a match. For example, a first hit on ball 3 fails at 7 to 4, then matches and
				// stops. A first hit on ball 12 leaves the flag false.
				if(RealtimeNotLifeObjSearch.TargetBallType[GameMaster.CurrentPlayer-1] == 0){
					if(GameMaster.BallManager[0].FirstHitBallName != GameMaster.BallObj[8].name){//ヒットしたボールが8番ボールじゃなかったら
						for(int i = 7; i > 0 ; i--){
							if(GameMaster.BallManager[0].FirstHitBallName == GameMaster.BallObj[i].name){
								TargetNumberObjHit = true;//ヒットしたボールは白玉以外はあっていた
								i = 0;
							}else{
								TargetNumberObjHit = false;//ヒットしたボールは白玉以外は間違っていた
							}
						}
					}
					player = 0;
				}else if(RealtimeNotLifeObjSearch.TargetBallType[GameMaster.CurrentPlayer-1] == 1){
					if(GameMaster.BallManager[0].FirstHitBallName != GameMaster.BallObj[8].name){//ヒットしたボールが8番ボールじゃなかったら
						// Same scan for the high group, from the last ball down to ball 9. Setting
						// i to 8 ends it.
						for(int i = GameMaster.BallObj.Length-1; i > 8 ; i--){
							Debug.Log("GameMaster.BallObj [BallLen].name:"+GameMaster.BallObj[i].name);
							if(GameMaster.BallManager[0].FirstHitBallName == GameMaster.BallObj[i].name){
								TargetNumberObjHit = true;//ヒットしたボールは白玉以外はあっていた
								i = 8;
							}else{
								TargetNumberObjHit = false;//ヒットしたボールは白玉以外は間違っていた
							}
						}
					}
					player = 1;
				}
				
				// A first hit on the eight ball is legal only when the shooter's group is all
				// pocketed and the counter has reached 2. Otherwise it counts as a wrong hit.
				if(GameMaster.BallManager[0].FirstHitBallName == GameMaster.BallObj[8].name){
					switch(player){
					case 0 :
						if(EightBallTargetMaercer.AllPocketIn_Low && GameMaster.BallManager[0].FirstHitBallName == GameMaster.BallObj[8].name && GroupAllPocketInTurnCnt[GameMaster.CurrentPlayer -1] >= 2){
							TargetNumberObjHit = true;
						}else{
							TargetNumberObjHit = false;
						}
						break;
					case 1 :
						if(EightBallTargetMaercer.AllPocketIn_Hight && GameMaster.BallManager[0].FirstHitBallName == GameMaster.BallObj[8].name && GroupAllPocketInTurnCnt[GameMaster.CurrentPlayer -1] >= 2){
							TargetNumberObjHit = true;
						}else{
							TargetNumberObjHit = false;
						}
						break;
					}
				}
			}	
			//玉をポケットしていた物
			
			if(!WallHitSearch){
				// NonWallHit becomes true if any of balls 0 to 15 touched a cushion; WallHitSearch
				// keeps this scan to one run per shot.
				for(int q = 0; q <= 15; q++){
					if(BallManager[q].WallHitFlg){
						NonWallHit = true;
					}
					if(q == 15){
						WallHitSearch = true;
					}
					Debug.Log("Number:"+q);
				}
			}
			Debug.Log("///***********判定開始*************///");
			
			if(!GameMaster.BallManager[0].LifeFlg){//白玉がポケットしたら
				// Scratch with the eight ball down, either at the open table after the break or
				// with the group cleared and the counter at 2 or more. PenaltyWindow then gives
				// the rack to the opponent. Any other scratch becomes the ordinary WhiteBallDed
				// foul.
				if((OpenTarget && !BreakShot && !GameMaster.BallManager[8].LifeFlg) || (EightBallTargetMaercer.AllPocketIn && GroupAllPocketInTurnCnt[GameMaster.CurrentPlayer -1] >= 2 && !GameMaster.BallManager[8].LifeFlg)){//オープンチャンスか対象グループを全部ポケットした時で８枚ボールをポケットしたら
					RealtimeNotLifeObjSearch.LogReset();
					StartCoroutine("PenaltyWindow");//penalty
					//8ボールが１つ下落ちした状態になる
				}else{//それ以外
					if(OpenTarget){
						RealtimeNotLifeObjSearch.LogReset();
					}
					Debug.Log ("白球がポケットしました_8ball");
					StartCoroutine("WhiteBallDed");//defaul
					//白球が0番俺は位置に補充されて相手と交代
				}
			}else if(!TargetNumberObjHit && !OpenTarget){//白玉以外の自分のグループの球が当たらなかったら倍率も当然無い
				Debug.Log ("ノーヒット検索開始");
				// After a wrong first hit, an eight ball that went down gives the opponent the
				// rack; both group cases do the same. Without it, the NoHit foul follows.
				if((GameMaster.PocketInFlg && !GameMaster.BallManager[8].LifeFlg) || (EightBallTargetMaercer.AllPocketIn && GroupAllPocketInTurnCnt[GameMaster.CurrentPlayer -1] >= 2 && !GameMaster.BallManager[8].LifeFlg)){//もしポケット判定が合ったら
					switch(player){
					case 0:
						StartCoroutine("PenaltyWindow");//penalty
						break;
					case 1:
						StartCoroutine("PenaltyWindow");//penalty
						break;
					}
				}else{//無ければノーヒットとする
					StartCoroutine("NoHit");//noHit
				}
				//ポケットはしていない
			}else if(GameMaster.PocketInFlg){
				Debug.Log("******何かしらの玉を落としたよ！");
				//２球以上対象グループを落としたら継続
				
				//もしも白球が落ちた時だけはスルー
				
				//対象グループ以外をポケット処理して８番ボールが落ち無ければ即交代
				if(!GameMaster.BallManager[8].LifeFlg){
					// The eight ball fell. On the break, ChangePlayer re-spots it and passes the
					// turn. Later at an open table, the rack is lost. With groups set, the rack is
					// won only if the shooter's group is cleared and the counter is at 2 or more.
					if(OpenTarget && BreakShot){//ブレイクショットを連打したらでフェール
						RealtimeNotLifeObjSearch.LogReset();
						StartCoroutine("ChangePlayer");
						//オープンの次はターゲット玉を抽出する処理を行う
					}else if(OpenTarget && !BreakShot){//ブレイクショット以降から連打したら
						RealtimeNotLifeObjSearch.LogReset();
						StartCoroutine("PenaltyWindow");
					}else{
						switch(player){
						case 0:
							//対象グループを落とすのが条件
							if(EightBallTargetMaercer.AllPocketIn_Low && GroupAllPocketInTurnCnt[GameMaster.CurrentPlayer -1] >= 2){
								Debug.Log ("ラック獲得8ball * 勝利");	
								NineBallRack(GameMaster.CurrentPlayer-1);	
							}else{
								StartCoroutine("PenaltyWindow");
							}
							break;
						case 1:
							//対象グループを落とすのが条件
							if(EightBallTargetMaercer.AllPocketIn_Hight && GroupAllPocketInTurnCnt[GameMaster.CurrentPlayer -1] >= 2){
								Debug.Log ("ラック獲得8ball * 勝利");	
								NineBallRack(GameMaster.CurrentPlayer-1);	
							}else{
								StartCoroutine("PenaltyWindow");
							}
							break;
						}
					}	
				}else{
					// The first pocket with the eight ball still up ends the open table.
					// TargetBallSet assigns the groups before the range flags below are read.
					if(OpenTarget){
						OpenTarget = false;
						RealtimeNotLifeObjSearch.TargetBallSet();
					}
					// The turn passes when only balls outside the shooter's range went down; any
					// pocket in range keeps the turn.
					if(RealtimeNotLifeObjSearch.OutRangePocketIn && !RealtimeNotLifeObjSearch.RangePocketIn){
						Debug.Log ("ネクストピーポー");//ちゃんのターン終了だ
						StartCoroutine("ChangePlayer");
					}else{
						StartCoroutine("ContinuationPlayer");
						Debug.Log ("自分のターン継続");//ちゃんのターン継続だ
					}
				}
			}else if(!NonWallHit){
				// No cushion hit. If the eight ball went down under the same conditions as a
				// scratch, the rack goes to the opponent; otherwise the NoWallHit foul follows.
				if((OpenTarget && !BreakShot && !GameMaster.BallManager[8].LifeFlg) || (EightBallTargetMaercer.AllPocketIn && GroupAllPocketInTurnCnt[GameMaster.CurrentPlayer -1] >= 2 && !GameMaster.BallManager[8].LifeFlg)){//壁に当たっていない
					RealtimeNotLifeObjSearch.LogReset();
					StartCoroutine("PenaltyWindow");
				}else{
					if(OpenTarget){
						RealtimeNotLifeObjSearch.LogReset();
					}
					StartCoroutine("NoWallHit");//noWall
					//ノーウォールなのでまず倍率２倍確定フェールまだ両ビス0時として交代
				}
			}else{
				Debug.Log ("ネクストピーポー");
				StartCoroutine("ChangePlayer");
				//exchange
				//ただ単純に交代して平行状態に戻る
			}
			JudgmentStopFlg = true;
		}
	}
	
	
	/// <summary>
	/// ShotFlg is forced false on every call, so EightBallButtonTiming keeps the shot button off
	/// during these animations.
	/// </summary>
	private void GameStartProduction () {
		GameMaster.ShotFlg = false;
		switch(ProductionType){
		case 0:
			switch(GameStartState){
			case 0:
				GameStartSprite.Initialization();
				GameStartState = 1;
				break;
			case 1:
				if(GameStartSprite.ProcessingCompletion){
					ProductionType++;
				}
				break;
			}
			break;
		case 1:
			SubstitutionProduction(GameMaster.CurrentPlayer);
			break;
		}
	}	
	
	
	
	
	/// <summary>
	/// Takes a zero-based player index. The first call counts the rack and clears all penalties.
	/// Reaching ThisRack ends the game; for example, with ThisRack 2, going from 1 rack to 2 sets
	/// GameState 3. Otherwise later calls step through the rack and replacement sprites, then reset
	/// the table with player 1 to shoot.
	/// </summary>
	public void NineBallRack (int RackGetPlayerNumber) {
		if(RackGetSpriteState == 0 && GameMaster.RackCount[RackGetPlayerNumber] < GameMaster.ThisRack){
			Penalty = new bool[4];
			GameMaster.RackCount[RackGetPlayerNumber]++;
		}
		if(GameMaster.RackCount[RackGetPlayerNumber] >= GameMaster.ThisRack){
			Debug.Log((RackGetPlayerNumber+1)+ "Pの勝利!!");
			VictoryPlayer = RackGetPlayerNumber;
			GameState = 3;
		}else{
			switch(RackGetSpriteState){
			case 0:
				GameState = 1;
				ProductionFlg = true;
				RackGetSprite[RackGetPlayerNumber].Initialization();
				RackGetSpriteState = 1;
				break;
			case 1:
				if(RackGetSprite[RackGetPlayerNumber].ProcessingCompletion){
					switch(PlayerReplacement){
					case 0:
						ReplacementSprite[0].Initialization();
						PlayerReplacement = 1;
						break;
					case 1:
						if(ReplacementSprite[0].ProcessingCompletion){
							// A new rack starts every player with no fouls.
							GameMaster.FoulCount[0] = 0;
							GameMaster.FoulCount[1] = 0;
							GameMaster.FoulCount[2] = 0;
							GameMaster.FoulCount[3] = 0;
								
							NineBallReset();
							GameMaster.CurrentPlayer = 1;
							GameMaster.WhiteBallPlacementQuickReset();
							ProductionFlg = false;
							// Resetting these lets the next rack run the same steps from the
							// start.
							RackGetSpriteState = 0;
							PlayerReplacement = 0;
							ReplacementSprite[0].ProcessingCompletion = false;
							RackGetSprite[RackGetPlayerNumber].ProcessingCompletion = false;
						}
						break;
					}
				}
				break;	
			}
		}
	}
	
	
	//9ball_FootBall
	public void NineBallFoul (int FoulType) {
		// FoulCount is zero-based and CurrentPlayer one-based, so only the shooter's entry rises.
		for(int i = 1 ; i <= 4 ; i++){
			if(i == GameMaster.CurrentPlayer){//今のプレイヤーが1→main0
				GameMaster.FoulCount[i-1]++;	
			}
		}
		// FoulType 1 goes to GameState 0. EventState 0 is used when the eight ball fell at an open
		// table so it gets re-spotted first, and EventState 1 goes straight to cue-ball placement.
		switch(FoulType){
		case 0:
			NineBallReset();
			break;
		case 1:
			if(!GameMaster.BallManager[8].LifeFlg && OpenTarget){
				Debug.Log("オープン状態でスクラッチでなおかつ、8番ボールがポケットインされている状態");
				EventState = 0;
				GameState = 0;
			}else{
				EventState = 1;
				GameState = 0;
			}
			NineBallReset();
			break;
		}
		// Passing the turn here can also end the game if only one player without a penalty is
		// left.
		PlayerSubstitution();
	}
	
	/// <summary>
	/// Clears per-shot flags and animation states so the next shot is judged fresh. The sprite flag
	/// reset uses CurrentPlayer at call time, which is the new player after a change.
	/// </summary>
	public void NineBallReset () {
		//8ボール専用もしかしたらこっちで使えるかも
		if(BreakShot){
    		BreakShot = false;
		}
		Debug.Log ("NineBallReset");
		for(int i = 0; i <= 15; i++){
			BallManager[i].WallHitFlg = false;	
		}
		NonWallHit = false;//ノー判定の初期化
		WallHitSearch = false;
		RealtimeNotLifeObjSearch.OutRangePocketIn = false;
		RealtimeNotLifeObjSearch.RangePocketIn = false;
		TargetNumberObjHit = false;

		EightBallSetExe = false;
		
		GameMaster.BallManager[0].FastHit = false;
		GameMaster.BallManager[0].YoungNumberObjHit = false;
		GameMaster.BallManager[0].WallHitFlg = false;	//ウォールフラグを落とす
		if(GameMaster.BallManager[1] != null){
			GameMaster.BallManager[1].WallHitFlg = false;	//ウォールフラグを落とす
		}
		GameMaster.PocketInFlg = false;
		GameMaster.ShotChanceFlg = true;
		ContinuationSpriteState = 0;
		ContinuationSprite.ProcessingCompletion = false;//終わり方変更
		NormalReplacementState = 0;
		ReplacementSprite[GameMaster.CurrentPlayer-1].ProcessingCompletion = false;//終わり方変更
		NoHitSpriteState = 0;
		ScratchSpriteState = 0;
		NoCushionSpriteState = 0;
	}
	
	/// <summary>
	/// Moves CurrentPlayer through 1 to PlayerNumberPeople in a cycle and calls itself again to
	/// skip penalised players. For example, with 3 players, current 3 goes to 1, and to 2 if player
	/// 1 is penalised.
	/// </summary>
	public void PlayerSubstitution () {
		for(int i = 0; i <= 15; i++){
			BallManager[i].WallHitFlg = false;	
		}
		NonWallHit = false;//ノー判定の初期化
		WallHitSearch = false;
		
		Debug.Log("プレイヤー人数"+GameMaster.PlayerNumberPeople);
		if(GameMaster.CurrentPlayer < GameMaster.PlayerNumberPeople){//交代処理
			GameMaster.CurrentPlayer++;
		}else if(GameMaster.CurrentPlayer == GameMaster.PlayerNumberPeople){
			GameMaster.CurrentPlayer = 1;
		}
		if(Penalty[GameMaster.CurrentPlayer-1]){//交代処理
			PlayerSubstitution();
		}
		
		bcum.GyroReset(0);//カメラ角度リセット
		
		for(int i = GameMaster.PlayerNumberPeople ; i > 0 ; i--){
			// The penalty is given at exactly three fouls and once per player, so PenaltyCounter
			// drops at most once for each player.
			if(GameMaster.FoulCount[i-1] == 3 && !Penalty[i-1]){
				Penalty[i-1] = true;
				PenaltyCounter--;
			}
		}	
		
		// winner ends as the last unpenalised index. For example, with 2 players and player 2
		// penalised, index 0 wins.
		int PlayerSurvival = 0;
		int winner = 0;
		for(int i = 0 ; i < GameMaster.PlayerNumberPeople ; i++){
			if(!Penalty[i]){
				winner = i;
				PlayerSurvival++;
			}
		}
		Debug.Log("生存者人数"+PlayerSurvival);
		if(PlayerSurvival == 1){
			Debug.Log((winner+1)+ "Pの勝利!!");
			VictoryPlayer = winner;
			GameState = 3;
		}
		
	}

	
/// <summary>
/// CurrentPlayer is one-based. Step 2 repeats on each call until GameState changes. PostProcessing
/// 1 leaves the sprite flag set so FaulBallReset can see that the animation finished.
/// </summary>
public void SubstitutionProduction (int CurrentPlayer) {
		switch(ReplacementState){
		case 0:
			ProductionFlg = true;
			ReplacementSprite[CurrentPlayer-1].Initialization();
			ReplacementState = 1;
			break;
		case 1:
			if(ReplacementSprite[CurrentPlayer-1].ProcessingCompletion){
				ReplacementState = 2;
			}
			break;
		case 2:
			switch(PostProcessing){
			case 0:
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
	
	
	/// <summary>
	/// Same three steps as SubstitutionProduction with a one-based player, ending by clearing the
	/// sprite flag and ProductionFlg.
	/// </summary>
	public void RackGetProduction (int CurrentPlayer) {
		Debug.Log("ここを通りました");
		switch(RackGetSpriteState){
		case 0:
			ProductionFlg = true;
			RackGetSprite[CurrentPlayer-1].Initialization();
			RackGetSpriteState = 1;
			break;
		case 1:
			if(RackGetSprite[CurrentPlayer-1].ProcessingCompletion){
				RackGetSpriteState = 2;
			}
			break;
		case 2:
			RackGetSprite[CurrentPlayer-1].ProcessingCompletion = false;
			ProductionFlg = false;
			break;
		}
	}
	
	/// <summary>
	/// If the break pocketed the eight ball at an open table, first waits for BallSetSearch and
	/// re-spots it, as FaulBallReset does. It then clears the shooter's fouls, passes the turn,
	/// plays the new player's sprite and resets for the next shot.
	/// </summary>
	private IEnumerator ChangePlayer () {
		if(OpenTarget && !GameMaster.BallManager[8].LifeFlg && BreakShot){//ブレイクショットのみ
			if(!EightBallSetExe){
				BallSetSearch.StartCoroutine("SetPosSearch");
				EightBallSetExe = true;
			}
			// yield return 0 waits one frame per check until the search finishes.
			while(!BallSetSearch.SearchEnd){
				yield return 0;
			}
			GameMaster.BallManager[8].StopBall = true;
			GameMaster.BallManager[8].LifeFlg = true;
			GameMaster.BallObj[8].rigidbody.velocity = new Vector3(0.0f,0.0f,0.0f);
			GameMaster.BallObj[8].transform.position = BallSetSearch.PosLog;
			GameMaster.BallObj[8].transform.rotation = Quaternion.Euler(270.0f,180.0f,0.0f);
			GameMaster.LifeObj.Add(GameMaster.BallObj[8]);
			GameMaster.NotLifeObjNumberLog--;
			Debug.Log("８番ボールを置くよ!!");
		}
		Debug.Log("交代処理9ball");
		ProductionFlg = true;
		GameMaster.FoulCount[GameMaster.CurrentPlayer-1] = 0;	//その人のファウルを０に成ります。
		PlayerSubstitution();
		ReplacementSprite[GameMaster.CurrentPlayer-1].Initialization();
		while(!ReplacementSprite[GameMaster.CurrentPlayer-1].ProcessingCompletion){
			yield return 0;
		}
		ProductionFlg = false;
		NineBallReset();
	}
	
	/// <summary>
	/// The turn stays with the shooter. Only the animation, a foul-count reset and the per-shot
	/// reset happen.
	/// </summary>
	private IEnumerator ContinuationPlayer () {
		ProductionFlg = true;
		ContinuationSprite.Initialization();
		while(!ContinuationSprite.ProcessingCompletion){
			yield return 0;
		}
		ProductionFlg = false;
		GameMaster.FoulCount[GameMaster.CurrentPlayer-1] = 0;	//その人のファウルを０に成ります。
		Debug.Log("継続9ball");
		NineBallReset();//ある意味リセット
	}
	
	/// <summary>
	/// NoHit, NoWallHit and WhiteBallDed each play their own sprite and then hand over to
	/// DedDisply. ProductionFlg stays set until FaulBallReset clears it after the replacement
	/// animation.
	/// </summary>
	private IEnumerator NoHit () {
		Debug.Log("ノーヒット9ball");
		ProductionFlg = true;
		NoHitSprite.Initialization();
		while(!NoHitSprite.ProcessingCompletion){
			yield return 0;
		}
		StartCoroutine("DedDisply");
	}
	
	private IEnumerator NoWallHit () {
		Debug.Log("ノークッション9ball");
		ProductionFlg = true;
		NoCushionSprite.Initialization();
		while(!NoCushionSprite.ProcessingCompletion){
			yield return 0;
		}
		StartCoroutine("DedDisply");
	}
	
	private IEnumerator WhiteBallDed () {
		ProductionFlg = true;
		ScratchSprite.Initialization();
		while(!ScratchSprite.ProcessingCompletion){
			yield return 0;
		}
		StartCoroutine("DedDisply");
	}
	
	
	private IEnumerator DedDisply () {
		// NineBallFoul adds the foul only afterwards, so a count of 2 here means this is the third
		// foul. For example, 2 plays the three-foul sprite, becomes 3, and PlayerSubstitution then
		// gives the penalty.
		if(GameMaster.FoulCount[GameMaster.CurrentPlayer-1] >= 2){
			ThreeFoulSprite.Initialization();
			while(!ThreeFoulSprite.ProcessingCompletion){
				yield return 0;
			}
		}
		int FoulType = 1;
		NineBallFoul(FoulType);
	}
	
	
	private IEnumerator GameSetAnim (int player) {
		Debug.Log("ゲームセット起動");
		GameSetSprite.Initialization();
		while(!GameSetSprite.ProcessingCompletion){
			yield return 0;
		}
		// player is the zero-based VictoryPlayer.
		Result.SendRackGetPlayer(player);
	}

	private IEnumerator PenaltyWindow () {
		ProductionFlg = true;
		PenaltySprite.Initialization();
		while(!PenaltySprite.ProcessingCompletion){
			yield return 0;
		}
		// The eight ball went down illegally, so the rack goes to the other player: current 1 maps
		// to index 1 and current 2 to index 0. The switch covers only players 1 and 2.
		switch(GameMaster.CurrentPlayer){
		case 1:
			NineBallRack(1);
			break;
		case 2:
			NineBallRack(0);
			break;
		}
	}
}
