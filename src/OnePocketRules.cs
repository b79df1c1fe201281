/*
 * Runs the one-pocket mode as a state machine. Each call to OnePocket advances one step and keeps
 * its progress in int state fields, most of which OnePocketReset zeroes after a shot. GameState 1
 * watches a shot and sorts it as scratch, no hit, no cushion, continuation or turn change. It then
 * checks for an eight-ball winner with WinPointScan, has held balls returned through
 * PointRepaymentPlayerSearch and plays the matching sprite, then either resets or calls
 * OnePocketFoul. GameState 0 places the fouling player's ball and passes the turn; GameState 3
 * records a rack win and either re-racks with BallStartPos or loads the title scene.
 */
using UnityEngine;

public class OnePocketRules : MonoBehaviour 
{
	
	public GameMaster GameMaster;

	//プレイヤー分のポイント獲得マネージャ
	public PointBallGet[] PointBallGet = new PointBallGet[4];
	
	public GameObject[] HoleCollider = new GameObject[2];
	
	//初期球玉位置
	public GameObject[] OnePocketStartPosObj = new GameObject[15];  
	
	
	//各プレイヤーの得点球コリジョン
	public GameObject[] PointCollider = new GameObject[4];  
	
	//球玉位置フラグ
	public bool[] BallPosSet = new bool[15];
	
	//球ストップ後可視化開始
	public bool JudgmentStopFlg = true;
	
	//ペナルティ時のフラグ
	public bool[] Penalty = new bool[4];

	public bool NonWallHit = true;
	
	/// <summary>
	/// Scratch copy of the four players' points used by WinPointScan, so a foul can be deducted
	/// without changing the real scores.
	/// </summary>
	private int[] SimpleCalculationResults = new int[4]; 
	
	public GameObject WhiteBallDummy;
	
	public Vector3 DummyObjStartPosLog;
	
	private Vector3 whiteBallPosLog;
	private Vector3 nineBallPosLog;
	
	//現在のゲームステート
	public int GameState;
	
	//ペナルティが発生しているプレイヤーの
	//数
	public int PenaltyCounter;
	
	/// <summary>
	/// Cursor for PointRepaymentPlayerSearch: -1 and -2 stand for the two hole collectors, 1 to 4
	/// for the player seats.
	/// </summary>
	private int Player = 1;
	
	public int EventState;
	
	public RaycastHit HitPosObj;
	
	public bool WhiteBallHit;
	
	public GameObject arrow;
	
	public GameObject LineManager;
	
	public GameObject OKButton;
	
	public DummyHit dummyHit;
	
	public int NotPenaltyPlayerLog;
	
	public GameObject BallCollider;
	
	public bool BallGroundOKFlg;
	
	//勝敗条件処理ステートで処理を分ける
	public int StateStep;
	
	public GameObject ActiveTrueBalls;
	
	//球配列処理に用いる変数
	public int BallStartPosState;

	public GameObject TouchManager;
	
	/// <summary>
	/// True until a shot's outcome branch first runs; that branch clears it and restarts the
	/// settlement search at Player -1.
	/// </summary>
	private bool InitialProcessing = true;
	
	//得点球位置調整完了フラグ
	private bool PointCheckComplete;
	
	//勝利プレイヤーの格納先
	private int WinPlayer;
	
	private int RackAdditionState;
	
	//得点プレイヤー探索完了フラグ
	private bool SearchCompleted;
	
	//演出処理中のフラグ
	public bool ProductionFlg;
	
	public int PostProcessing;
	
	public int ProductionType;
	
	public AchSpriteAnim GameStartSprite;
	public int GameStartState;
	
	public AchSpriteAnim[] ReplacementSprite = new AchSpriteAnim[4];
	public int NormalReplacementState;
	public int ReplacementState;
	
	public AchSpriteAnim ContinuationSprite;
	public int ContinuationSpriteState;
	
	public AchSpriteAnim NoCushionSprite;
	public int NoCushionSpriteState;
	
	public AchSpriteAnim NoHitSprite;
	public int NoHitSpriteState;
	
	public AchSpriteAnim ScratchSprite;
	public int ScratchSpriteState;
	
	public AchSpriteAnim[] RackGetSprite = new AchSpriteAnim[4];
	public int RackGetSpriteState;
	public int PlayerReplacement;
	
	public AchSpriteAnim[] GamesetSprite = new AchSpriteAnim[4];
	
	public int GamesetSpriteState;
	

	// Use this for initialization
	void Start () 
	{
		// Only game type 1 is set up: one point collider for each seated player, the active ball
		// set, and a random rack.
		if(GameMaster.GameTypeNumber == 1)
		{
			for(int i=GameMaster.PlayerNumberPeople;i > 0;i--)
			{
				PointCollider[i-1].SetActive(true);
			}
		
			ActiveTrueBalls.SetActive(true);
		
			BallStartPosState = 0;
		
			BallStartPos();
		
			DummyObjStartPosLog = WhiteBallDummy.transform.position;
		}
	}


	public void OnePocket()
	{
		
		if(ProductionFlg)
		{
			TouchManager.SetActive(false);
		}
		else
		{
			TouchManager.SetActive(true);
		}
		//反則が3回の場合ペナルティを与える
		PenaltyCounter = GameMaster.PlayerNumberPeople;
		
		// A player with exactly three fouls is penalised. The loop runs from the highest seat
		// down, so NotPenaltyPlayerLog ends as the lowest unpenalised seat; e.g. three players
		// with fouls 0,3,3 leave PenaltyCounter at 1 and player 1 as the winner.
		for(int i=GameMaster.PlayerNumberPeople;i > 0;i--)
		{
			if(GameMaster.FoulCount[i-1] == 3)
			{
				Penalty[i-1] = true;
				PenaltyCounter--;
			}
			else
			{
				Penalty[i-1] = false;
				NotPenaltyPlayerLog = i; 				
			}
		}
		
		int NotPenaltyPlayer = NotPenaltyPlayerLog;
		
		if(PenaltyCounter == 1)
		{
			WinPlayer = NotPenaltyPlayer;
			GameState = 3;
			
			Debug.Log("勝利処理");
			Debug.Log("NotPenaltyPlayer:"+NotPenaltyPlayer);
		}
		
		
		// This check runs on every call, so the turn keeps moving while it lands on a penalised
		// player.
		if(Penalty[GameMaster.CurrentPlayer-1])
		{
			PlayerSubstitution();
		}
		
		switch(GameState)
		{
			
			//球玉配置用ステート
			case 0:
			switch(EventState)
			{
				case 0:
				
				switch(StateStep)
				{
					case 0:
					Debug.Log("二人以内処理実行");
					BallGroundOKFlg = false;
					// The placement collider starts at rack spot 8, and BallGroundOKFlg is cleared
					// so that step 1 waits until it becomes true again.
					BallCollider.transform.position = OnePocketStartPosObj[8].transform.position;
					BallCollider.SetActive(true);
					StateStep = 1;
					
					break;
					
					case 1:
					
					if(BallGroundOKFlg)
					{
						switch(ReplacementState)
						{
							case 0:
							
								// The fouling player's first held ball is stopped and moved to
								// where the collider landed before DownPoint drops it from their
								// list. The turn then passes, so the sprite shown belongs to the
								// next player.
								if(PointBallGet[GameMaster.CurrentPlayer-1].point > 0)
								{
									PointBallGet[GameMaster.CurrentPlayer-1].GetBall[0].GetComponent<BallManager>().StopBall = true;
									PointBallGet[GameMaster.CurrentPlayer-1].GetBall[0].GetComponent<BallManager>().LifeFlg = true;
									PointBallGet[GameMaster.CurrentPlayer-1].GetBall[0].rigidbody.velocity = new Vector3(0,0,0);
									PointBallGet[GameMaster.CurrentPlayer-1].GetBall[0].transform.position = BallCollider.transform.position;
									PointBallGet[GameMaster.CurrentPlayer-1].GetBall[0].transform.rotation = Quaternion.Euler(270,180,0);	
								}
								BallCollider.SetActive(false);
								PointBallGet[GameMaster.CurrentPlayer-1].DownPoint();
								PlayerSubstitution();
								ReplacementSprite[GameMaster.CurrentPlayer-1].Initialization();
								ReplacementState = 1;
								
							break;
						
							case 1:
							
								if(ReplacementSprite[GameMaster.CurrentPlayer-1].ProcessingCompletion)
								{
									// While the cue ball is still pocketed, each call asks
									// GameMaster to relocate it; play resumes in GameState 1 only
									// once it is alive again.
									if(GameMaster.BallObj[0].GetComponent<BallManager>().LifeFlg == false)
									{
										GameMaster.WhiteBallRelocation();
									}
									else
									{
										Debug.Log("交代演出終了");
										OnePocketReset();
										GameState = 1;
										ProductionFlg = false;
									}
								}
							break;
						}
						
					}
					break;
					
				}
				break;
			}
			
			break;
			
			//本編
			case 1:	
				//球が動いている間判定を取る
				if(JudgmentStopFlg)
				{
					// JudgmentStopFlg stays true until the cue ball is seen moving and alive, so
					// outcome checks wait for the shot to start.
					if(GameMaster.BallObj[0].GetComponent<BallManager>().StopBall == false && 
						GameMaster.BallObj[0].GetComponent<BallManager>().LifeFlg)
					{
						JudgmentStopFlg = false;	
					}
				}
				
				// Outcome checks need a shot taken, ShotChanceFlg cleared and the cue ball already
				// set moving; OnePocketReset sets ShotChanceFlg back.
				if(GameMaster.ShotFlg && !GameMaster.ShotChanceFlg && !JudgmentStopFlg)
				{
					// The outcome branches below are tested in order, so a pocketed cue ball
					// counts as a scratch even if the shot also broke other rules.
					int i;
					
					// Any object ball that touched a rail during the shot clears NonWallHit for
					// the no-cushion test below.
					for(i=1;i<=15;i++)
					{
						if(GameMaster.BallObj[i].GetComponent<BallManager>().WallHitFlg)
						{
							NonWallHit = false;
						}
					
					}
				
		
					//白球がポケットに入る
					if(GameMaster.BallObj[0].GetComponent<BallManager>().LifeFlg == false)
					{
						Debug.Log ("白球ポケット");
						
						//最初のプレイヤーを何度も探すのは無駄なので・・・
						if(InitialProcessing)
						{
							// First pass only: Player -1 makes the settlement search start at the
							// first hole collector.
							Player = -1;
							SearchCompleted =false;
							InitialProcessing = false;
						}
						
						//得点処理中判定を取る。
						if(PointCheckComplete == false)
						{
							// Each foul branch runs three stages on separate calls: WinPointScan
							// with the foul deduction, then the settlement search until
							// SearchCompleted, then the sprite, after which OnePocketFoul switches
							// to GameState 0.
							WinPointScan(true);
						}
						else if(PointCheckComplete == true)
						{
									if(SearchCompleted == false)
									{
										//プレイヤーとボールが合っているか判定を取る。
										GameMaster.ShotFlg = false;
										PointRepaymentPlayerSearch();	
									}
									else
									{
						
										switch(ScratchSpriteState)
										{
											
											case 0:
											ProductionFlg = true;
											ScratchSprite.Initialization();	
											ScratchSpriteState = 1;
										
											break;
											
											case 1:
											
											if(ScratchSprite.ProcessingCompletion)
											{
												BallCollider.GetComponent<BallSet>().InstallationMode = 0;
												OnePocketFoul(0);
											}
											break;
											
										}
										
									}
						}
					}
					
					//ノーヒットファール
					else if(GameMaster.BallObj[0].GetComponent<BallManager>().FastHit == false)
					{
						Debug.Log ("ノーヒット1ポケット");
						if(InitialProcessing)
						{
							Player = -1;
							SearchCompleted =false;
							InitialProcessing = false;
						}
						
						//得点処理中判定を取る。
						if(PointCheckComplete == false)
						{
							WinPointScan(true);
						}
						else if(PointCheckComplete == true)
						{
									if(SearchCompleted == false)
									{
										//プレイヤーとボールが合っているか判定を取る。
										GameMaster.ShotFlg = false;
										PointRepaymentPlayerSearch();	
									}
									else
									{
										switch(NoHitSpriteState)
										{	
											case 0:
												ProductionFlg = true;
												NoHitSprite.Initialization();
												NoHitSpriteState = 1;
											
												Debug.Log("NoHitSpriteState:"+NoHitSpriteState);
											break;
											
											case 1:
											
												if(NoHitSprite.ProcessingCompletion)
												{
													Debug.Log("ノーヒットファール処理突入");
													BallCollider.GetComponent<BallSet>().InstallationMode = 0;
													OnePocketFoul(0);
												}
											break;
											
										}
									}
						}
					}
					
					//ロークッション処理
					else if(GameMaster.LifeObj[0].GetComponent<BallManager>().WallHitFlg == false && NonWallHit == true)
					{
							// The no-cushion foul applies when LifeObj[0]'s WallHitFlg is false
							// and no object ball reached a rail.
							Debug.Log ("ノークッション1ポケット");
							if(InitialProcessing)
							{
								Player = -1;
								SearchCompleted =false;
								InitialProcessing = false;
							}
						
							//得点処理中判定を取る。
							if(PointCheckComplete == false)
							{
								WinPointScan(true);
							}
							else if(PointCheckComplete == true)
							{
									if(SearchCompleted == false)
									{
										//プレイヤーとボールが合っているか判定を取る。
										GameMaster.ShotFlg = false;
										PointRepaymentPlayerSearch();	
									}
									else
									{
										
										switch(NoCushionSpriteState)
										{
											
											case 0:
											ProductionFlg = true;
											NoCushionSprite.Initialization();
											NoCushionSpriteState = 1;
										
											break;
											
											case 1:
											
											if(NoCushionSprite.ProcessingCompletion)
											{
												ProductionFlg = false;
												BallCollider.GetComponent<BallSet>().InstallationMode = 0;
												OnePocketFoul(0);
												
											}
											break;
											
										}
										
									}
							}
					}
					
					//継続
					else if(GameMaster.PocketInFlg)
					{
						// Continuation: points are checked without a foul deduction, the shooter's
						// foul count clears and the same player shoots again, since
						// PlayerSubstitution is not called.
						Debug.Log("継続");
						if(PointCheckComplete)
						{
							switch(ContinuationSpriteState)
							{
								case 0:
								ProductionFlg = true;
								ContinuationSprite.Initialization();
								ContinuationSpriteState = 1;
								
								break;
								
								case 1:
								
								if(ContinuationSprite.ProcessingCompletion)
								{
									ProductionFlg = false;
									GameMaster.FoulCount[GameMaster.CurrentPlayer-1] = 0;
									OnePocketReset();
								}
								break;
								
							}
						}
						else
						{
							WinPointScan(false);
						}
						
					}
						
					//交代
					else
					{
						// Turn change without a foul: the shooter's foul count clears before the
						// turn passes, and the sprite belongs to the incoming player.
						Debug.Log("交代処理");
						//最初のプレイヤーを何度も探すのは無駄なので・・・
						if(InitialProcessing)
						{
							
							Player = -1;
							SearchCompleted =false;
							InitialProcessing = false;
						}
					
						Debug.Log("Player:"+Player);
						//得点処理中判定を取る。
						if(PointCheckComplete == false)
						{
							WinPointScan(true);
						}
						else if(PointCheckComplete == true)
						{
									if(SearchCompleted == false)
									{
										//プレイヤーとボールが合っているか判定を取る。
										GameMaster.ShotFlg = false;
										PointRepaymentPlayerSearch();	
									}
									else
									{
										
										switch(NormalReplacementState)
										{
										
											case 0:
											
											ProductionFlg = true;
											GameMaster.FoulCount[GameMaster.CurrentPlayer-1] = 0;
											PlayerSubstitution();
											
										
											ReplacementSprite[GameMaster.CurrentPlayer-1].Initialization();
											NormalReplacementState = 1;
											break;
											
											case 1:
												if(ReplacementSprite[GameMaster.CurrentPlayer-1].ProcessingCompletion)
												{
													ProductionFlg = false;
													OnePocketReset();
												}
											break;
										}

									}
					
					
							}
					}
				}
			break;
			
			//１ゲームが終了した際の処理
			case 3:
			switch(RackAdditionState)
			{
				//手玉１つ目を消す処理
				case 0:
				// RackAdditionState moves to 1 straight away, so each won rack is counted only
				// once.
				GameMaster.WhiteBallPlacementQuickReset();					
				
				GameMaster.RackCount[WinPlayer-1]++;
				RackAdditionState = 1;
				break;
				
				case 1:
				// Reaching ThisRack racks ends the match: the game-set sprite plays, then the Mode
				// object is destroyed and the Title scene loads.
				if(GameMaster.RackCount[WinPlayer-1] >= GameMaster.ThisRack)
				{
					Debug.Log("勝利");
					
					switch(GamesetSpriteState)
					{
						case 0:
						GamesetSprite[WinPlayer-1].Initialization();
						GamesetSpriteState = 1;
						break;
						
						case 1:
						if(GamesetSprite[WinPlayer-1].ProcessingCompletion)
						{
							Destroy(GameObject.Find("Mode"));
							Application.LoadLevel("Title");
						}
						break;
						
					}
					
				}
				else
				{
						switch(RackGetSpriteState)
						{
						
							case 0:
							// GameState stays 3 while the rack effect plays; the player change
							// below sets it back to 1.
							ProductionFlg = true;
							RackGetSprite[WinPlayer-1].Initialization();
							RackGetSpriteState = 1;
								break;
						
							case 1:
								
							if(RackGetSprite[WinPlayer-1].ProcessingCompletion)
							{
								switch(PlayerReplacement)
								{
									case 0:
									//まだ余裕がある時はまだまだ続けていける。
									//得点球を戻します。
									for(int i=4;i > 0;i--)
									{
										// Every collector's held balls and points are cleared,
										// fouls reset, player 1 takes the new rack, and
										// BallStartPos re-racks all fifteen balls.
										PointBallGet[i-1].VariableReset();
										Debug.Log("Length:"+i);
									}
								
									GameMaster.FoulCount = new int[4];
									GameMaster.CurrentPlayer = 1;
									BallStartPos();
									
									ReplacementSprite[0].Initialization();
									PlayerReplacement = 1;
									break;
									
									case 1:
										if(ReplacementSprite[0].ProcessingCompletion)
										{
											ProductionFlg = false;
											//１ゲーム終了後、これまで通りにオブジェクト配列
											GameState = 1;
											OnePocketReset();
										}
									break;
								}

							}
							break;
						
						}
				}
				
				break;
			}
			break;
		}
		
		
	}
	
	#region OnePocketStartPosObjの球を移動させる処理
	public void BallStartPos()
	{
		
		//配置場所に点球を移動
		for(int i=15;i > 0;i--)
		{
			GameMaster.BallObj[i].GetComponent<BallManager>().StopBall = true;
			GameMaster.BallObj[i].GetComponent<BallManager>().LifeFlg = true;
			GameMaster.BallObj[i].rigidbody.velocity = new Vector3(0,0,0);
		}
		
		// The cue ball gets a random spot, with x between -300 and 300 and a height of 20.
		GameMaster.BallObj[0].transform.position = new Vector3(Random.Range(-300f,300f),20,Random.Range(-361,-660));
		
		int n=15;
		// Draws a spot from 1 to 15 (the int upper bound is exclusive) until a free one turns up,
		// so ball 15 is placed first and later balls need more retries. BallPosSet is cleared
		// afterwards for the next rack.
		while(n > 0)
		{
			
			int Rnd = Random.Range(1,16);
			
			if(BallPosSet[Rnd-1] == false)
			{
				GameMaster.BallObj[n].transform.position = OnePocketStartPosObj[Rnd-1].transform.position;
				GameMaster.BallObj[n].transform.rotation = Quaternion.Euler(270,180,0);
				n--;
				BallPosSet[Rnd-1] = true;
			}
			
		}
		BallPosSet = new bool[15];

	}
	#endregion
	
	
	/// <summary>
	/// Cycles through seats 1 to PlayerNumberPeople, so with three players seat 3 goes to 1; a
	/// CurrentPlayer above PlayerNumberPeople is left unchanged.
	/// </summary>
	public void PlayerSubstitution()
	{
		
		//プレイヤーシャッフルの応用し、今のプレイヤーの次をプレイヤーにする
		if(GameMaster.CurrentPlayer < GameMaster.PlayerNumberPeople)
		{
			GameMaster.CurrentPlayer++;
		}
		else if(GameMaster.CurrentPlayer == GameMaster.PlayerNumberPeople)
		{
			GameMaster.CurrentPlayer = 1;
		}
	}
	
	
	
	/// <summary>
	/// Zeroes the per-shot flags and every sprite sub-state so the next shot's branches start again
	/// from case 0; GameState is left for the caller to set.
	/// </summary>
	public void OnePocketReset()
	{
		JudgmentStopFlg = true;
		
		for(int i=0;i <= 15;i++)
		{
			GameMaster.BallObj[i].GetComponent<BallManager>().WallHitFlg = false;
		}
		GameMaster.BallObj[0].GetComponent<BallManager>().FastHit = false;
		StateStep = 0;
		InitialProcessing = true;
		NonWallHit = true;
		GameMaster.LifeObj[0].GetComponent<BallManager>().YoungNumberObjHit = false;
		GameMaster.PocketInFlg = false;
		GameMaster.YoungNumberObjNameLogHit = false;
		GameMaster.ShotChanceFlg = true;
		PointCheckComplete = false;
		RackAdditionState = 0;
		NoHitSpriteState = 0;
		NoCushionSpriteState = 0;
		NormalReplacementState = 0;
		ContinuationSpriteState = 0;
		ReplacementState = 0;
		ScratchSpriteState = 0;
		RackGetSpriteState = 0;
		PlayerReplacement = 0;
	}
	
	public void PointRepaymentPlayerSearch()
	{
		// Advances at most one step per call. At each collector, a set BallRelocation raises its
		// LiquidationTrigger and holds the cursor there until that collector's settlement clears
		// the flag; otherwise the cursor moves on. Player seats are settled only with fewer than
		// three players, and leaving seat 4 sets SearchCompleted.
		switch(Player)
		{
			
			//清算処理用のコード
			//アウト処理などでプレイヤーの得点球を処理中の場合は、
			//全てのステートの判定をここで無視します。
			case -1:
				if(HoleCollider[0].GetComponent<PointBallGet>().BallRelocation)
				{
					HoleCollider[0].GetComponent<PointBallGet>().LiquidationTrigger = true;
				}
				else
				{
					Player = -2;
				}
			
			break;
			
			//清算処理用のコード
			case -2:
				//球をすべて移動させることが可能か確認
				if(HoleCollider[1].GetComponent<PointBallGet>().BallRelocation)
				{
					HoleCollider[1].GetComponent<PointBallGet>().LiquidationTrigger = true;
				}
				else
				{
					Player = 1;
						
				}
							
			
			break;
			
			case 1:
				//球をすべて移動させることが可能か確認
				if(PointBallGet[Player-1].BallRelocation && GameMaster.PlayerNumberPeople < 3)
				{
					PointBallGet[Player-1].LiquidationTrigger = true;
				}
				else
				{
						Player = 2;
				}
			
			
			break;
			
			case 2:
						//球をすべて移動させることが可能か確認
				if(PointBallGet[Player-1].BallRelocation && GameMaster.PlayerNumberPeople < 3)
				{
					PointBallGet[Player-1].LiquidationTrigger = true;
				}
				else
				{
						Player = 3;
						
				}
			
			break;
			
			case 3:
			//球玉を移動中でないか判定を取る。
				if(PointBallGet[Player-1].BallRelocation && GameMaster.PlayerNumberPeople < 3)
				{
					PointBallGet[Player-1].LiquidationTrigger = true;
				}
				else
				{
						Player = 4;
						
				}
			
			break;
			
			case 4:
			//球玉を移動中でないか判定を取る。
				if(PointBallGet[Player-1].BallRelocation && GameMaster.PlayerNumberPeople < 3)
				{
					PointBallGet[Player-1].LiquidationTrigger = true;
				}
				else
				{
						SearchCompleted = true;
						
				}
			
			break;
			
		}
	}
	
	//反則処理
	public void OnePocketFoul(int FoulType)
	{
		
		
		// The foul is counted only while a shot is being judged (JudgmentStopFlg false), adding
		// one to the current player's FoulCount; three fouls trigger the penalty check in
		// OnePocket.
		if(!JudgmentStopFlg)
		{
			for(int i=1;i <= 4;i++)
			{
				if(i == GameMaster.CurrentPlayer)
				{
					GameMaster.FoulCount[i-1]++;
				}
				
			}
		}
		// Both foul types lead to the placement state, with EventState picking the sub-step there.
		switch(FoulType)
		{
			case 0:
			EventState = 0;
			GameState = 0;
			break;
			
			case 1:
			EventState = 1;
			GameState = 0;
			break;
		}
		
	}
	
	//その場にいる得点球を持っている人物を探ることを目的としたセットとなる関数
	public void WinPointScan(bool Foul)
	{
		for(int i=1;i <= 4;i++)
		{
			
			SimpleCalculationResults[i-1] = PointBallGet[i-1].point;
			
		}
		
		
		
		// On a foul the shooter's total drops by one for the ball they will lose, so 8 points plus
		// a foul do not win.
		if(Foul)
		{
			for(int i=1;i <= 4;i++)
			{
				
				if(GameMaster.CurrentPlayer == i)
				{
					SimpleCalculationResults[i-1] = SimpleCalculationResults[i-1]-1;
				}
				
			}
		}
		
		for(int i=1;i <= 4;i++)
		{
			// Any total of eight or more wins the rack; if several qualify, the highest seat is
			// kept.
			if(SimpleCalculationResults[i-1] >= 8)
			{
				WinPlayer = i;
				GameState = 3;
				Debug.Log(i+"P勝利!!");
			}
				
			
			// PointCheckComplete is set on the last pass, after all four players have been
			// checked.
			if(i == 4)
			{
				PointCheckComplete = true;
			}
		}
			
	}
	
		
}
