/*
 * Runs a billiards table scene. Start reads saved settings for music, player count, CPU mode and
 * table look. Each frame, Update gives the turn to touch input or to the AI and lightens balls 1–9
 * for the opening shots. TimingSearch waits for every ball to stop, then rebuilds the lists of
 * live and pocketed balls. Update then calls the nine-ball or eight-ball rules. Cue-ball placement
 * goes through a dummy ball, dragged by the player or moved by an AI search spread over many
 * frames, and BallReInstallationButtonOn copies its position to the real cue ball.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GameMaster : MonoBehaviour {

	public bool ChallengeMode;
	public int GameTypeNumber=0;
	public bool ShotFlg=false;
	public int LifeObjNumber;
	public int NotLifeObjNumber;
	public int StopBallCnt;
	public bool ShotChanceFlg = true;
	public string YoungNumberObjNameLog;
	public string NextYoungNumberObjNameLog;
	public int[] FoulCount = new int[4];
	public int[] RackCount = new int[4];
	public int NotLifeObjNumberLog;
	public BallTouchManager BallTouchManager;
	public bool GameStartFlg;
	public bool YoungNumberObjNameLogHit;
	public bool PocketInFlg;
	/// <summary>
	/// Set true after a shot is really launched and cleared after one census, so BallSearch runs
	/// once per full stop rather than every frame.
	/// </summary>
	bool CheckBall=true;
	public int PlayerNumberPeople;
	public int ThisRack=1;
	public int CurrentPlayer;
	public NineBallRules NineBallRules;
	public EightBallRules EightBallRules;
	public OnePocketRules OnePocketRules;

	/// <summary>
	/// Index 0 is the cue ball and 1–15 are the object balls; the code relocates BallObj[0] and
	/// loops over 1–15.
	/// </summary>
	public GameObject[] BallObj = new GameObject[16];
	public GameObject arrow;
	public GameObject GuidLine;
	public GameObject OKButton_SpriteMaster, OKButton;
	public GameObject WhiteBallDummy;
	public GameObject NotBallIcon;
	public bool WhiteBallHit;
	public RaycastHit HitPosObj;
	public DummyHit dummyHit;
	/// <summary>
	/// Must match BallObj index for index, because BallSearch reads BallManager[i].LifeFlg to
	/// decide where BallObj[i] goes.
	/// </summary>
	public BallManager[] BallManager = new BallManager[16];
	/// <summary>
	/// Previous frame's mouse position in world space; WhiteBallRelocation subtracts it to get the
	/// drag movement per frame.
	/// </summary>
	Vector3 beforePos=Vector3.zero;
	/// <summary>
	/// Resting spot of the dummy ball, recorded in Start; after placement the dummy is sent back
	/// here.
	/// </summary>
	public Vector3 DummyObjStartPosLog;
	public List<GameObject> LifeObj = new List<GameObject>();
	public List<GameObject> NotLifeObj = new List<GameObject>();
	/// <summary>
	/// Seconds all balls must stay stopped before they are put to sleep and AllBallStop is raised.
	/// </summary>
	float Interval=2;
	public GameObject WhiteBallShadow;
	public GameObject ActiveFalseBalls;
	public bool AllBallStop;
	[SerializeField]
	private Material[] poolTableTextures;
    [SerializeField]
    private Material[] poolTableFrameTextures;
    [SerializeField]
    private MeshRenderer poolTableRenderer;
    [SerializeField]
    private MeshRenderer poolTableWallRenderer;
    [SerializeField]
    private MeshRenderer poolTableFrameRenderer;
    [SerializeField]
    tk2dSprite[] TargetMarker_EightBall = new tk2dSprite[7];
    [SerializeField]
    ParticleSystem ballCircle;
	[SerializeField]
	ParticleSystem ballCircle_CPU;
    public Color[] stageColor;
	public Color[] stageColor_CPU;
    [SerializeField]
    tk2dSprite TargetMarker,FloorTexture;
	public Color[] FloorColor;
	public tk2dSprite DummyBall_Cursor,OKButton_Button;
	public PlayerIconAch CursorAch;
    public tk2dButton OKButton_ButtonScript;
	/// <summary>
	/// TouchCnt is 0 until the player drags the dummy during the current placement, then 1; the OK
	/// button only appears once it is 1.
	/// </summary>
	int TouchCnt=0,CPU=1;
	public GameObject Dialog;
	float TimeCounter=0,BallSetTimer_Default,BallSetTimer_BallSet;
	/// <summary>
	/// Seconds the OK button may sit untouched before placement confirms itself.
	/// </summary>
	float MaxTime=10;
    [SerializeField]
    MeshRenderer biriyadoBall_00_JumpBallDamy_Renderer;
    [SerializeField]
    Material[] WhiteBallTextures;
	public bool CPUModeFlg;
	Vector3 okButtonPos;
	public NineBall_AI NineBall_AI;
	int desgin;
    float TimeCount = 0;
    public RayScan RayScan;
    /// <summary>
    /// Timer measures the random placement search against SearchTime; StayTimer waits for the probe
    /// collider's result to settle after each move.
    /// </summary>
    float Timer=0,StayTimer=0;
    /// <summary>
    /// Makes DummyWhiteBallSet_AI pick its target spot only once per placement.
    /// </summary>
    bool SetComplete;
	public DummyHit BallSetSearch_AICollider;
	/// <summary>
	/// SetBallRange is both the random offset radius for probe spots and the largest ball-to-pocket
	/// distance HoleSearchClose_MinimumRange accepts.
	/// </summary>
	public float SetBallRange=250,SearchTime=3;
	/// <summary>
	/// Candidate cue-ball spots ranked by score. Point5 comes from the nine-ball line search and
	/// Point4 from the line search behind the lowest ball. Point3 and Point2 aim roughly or closely
	/// at a near pocket. Point1 has a clear path and no pocket in range, and Point0 is placeable
	/// but blocked.
	/// </summary>
	public List<Vector3> BallSetPoint_Point0 = new List<Vector3>();
	public List<Vector3> BallSetPoint_Point1 = new List<Vector3>();
	public List<Vector3> BallSetPoint_Point2 = new List<Vector3>();
	public List<Vector3> BallSetPoint_Point3 = new List<Vector3>();
	public List<Vector3> BallSetPoint_Point4 = new List<Vector3>();
	public List<Vector3> BallSetPoint_Point5 = new List<Vector3>();
	public GameObject StraightLineSetPosMaster;
	/// <summary>
	/// Where StraightLineSetPosMaster is put next; after each placeable step it takes
	/// SetBallPosObj's position, so the search moves step by step along a line.
	/// </summary>
	Vector3 BallPosLog = Vector3.zero;
	bool NineBallSearchEnd;
	bool StraightLineSetSearchEnd;
	public bool InitialSettingEnd;
	public GameObject SetBallPosObj;
	public GameObject[] HoleAnchor = new GameObject[6];
	int testMath;
	/// <summary>
	/// Unit vector from a ball toward the pocket chosen by the last hole search, written as a side
	/// effect and read during AI scoring.
	/// </summary>
	public Vector3 Target_Hole_Vec = Vector3.zero;
	public float HoleDistance;
	float[] DistanceArray = new float[6];
	float HoleDistanceLog;
	bool InitialLogSet=false;
	public GameObject[] SortHoleAnchor = new GameObject[6];
	public bool BallMassNormalSet;
	/// <summary>
	/// For the opening shots balls 1–9 weigh BallMass - MinusMass, which is 0.13 - 0.05 = 0.08.
	/// </summary>
	public float BallMass = 0.13f;
	public float MinusMass = 0.05f;

	void Start () {
		OKButton_SpriteMaster.SetActive (false);

		// Fills SortHoleAnchor with the pockets ordered nearest-first from ball 1.
		HoleSort (BallObj[1]);

		//先球の初期設定
		FirstSchottSet ();

        SaveLoad.data.tempData.shotType = 0;

        // First launch plays track 0; later launches step the stored track 0→1→2→0, so a stored 2
        // plays track 0.
        if (PlayerPrefs.GetInt("NineBallBGM_InitialSetting", 0) == 0)//１回目の起動の時
        {
            AudioManager.Instance.PlayBGM("Billiards9_BGM_NineBall_" + 0.ToString(), true);
            PlayerPrefs.SetInt("NineBallBGM_No", 0);
            PlayerPrefs.SetInt("NineBallBGM_InitialSetting", 1);
        }
        else
        {
            int BGM_No=PlayerPrefs.GetInt("NineBallBGM_No",0);
            if (BGM_No >= 2)
            {
                BGM_No = 0;
            }
            else
            {
                BGM_No += 1;
            }
            AudioManager.Instance.PlayBGM("Billiards9_BGM_NineBall_" + BGM_No.ToString(), true);
            PlayerPrefs.SetInt("NineBallBGM_No", BGM_No);
        }
		// Builds the first lists so NotLifeObjNumberLog starts at the real pocketed count;
		// PocketInFlg turns on here if any ball is already not alive.
		BallSearch ();

        GameTypeNumber = PlayerPrefs.GetInt("GameTypeNumber");

		// CPU mode always means two players, and Update hands player 2's turns to NineBall_AI.
		if (PlayerPrefs.GetInt ("CPUMode",0) == 0) {
			PlayerNumberPeople = PlayerPrefs.GetInt ("People", 2);
			CPUModeFlg = false;
		} else {
			PlayerNumberPeople = 2;
			CPUModeFlg = true;
		}
		ThisRack = 1;

        // The saved design indices pick entries straight from the material and color arrays, so
        // each array needs an entry for every saved value.
        int WhiteBallDesign = PlayerPrefs.GetInt("WhiteBallDesign", 0);
        biriyadoBall_00_JumpBallDamy_Renderer.material = WhiteBallTextures[WhiteBallDesign];
        WhiteBallDummy.GetComponent<MeshRenderer>().material = WhiteBallTextures[WhiteBallDesign];

        desgin = PlayerPrefs.GetInt("Design", 0);
        poolTableRenderer.material = poolTableTextures[desgin];
        poolTableWallRenderer.material = poolTableTextures[desgin];
        poolTableFrameRenderer.material = poolTableFrameTextures[desgin];
		FloorTexture.color = FloorColor [desgin];
        ballCircle.startColor = stageColor[desgin];
		ballCircle_CPU.startColor = stageColor_CPU [desgin];
        // Only the marker set used by the current game type is recolored: one marker for type 0,
        // seven for type 1.
        switch (GameTypeNumber)
        {
            case 0:
                TargetMarker.color = stageColor[desgin];
                break;
            case 1:
                for (int i = TargetMarker_EightBall.Length - 1; i >= 0; i--) {
                    TargetMarker_EightBall[i].color = stageColor[desgin];
                }
                break;
            default:
                break;
        }
		DummyBall_Cursor.color = stageColor [desgin];
		DummyObjStartPosLog = WhiteBallDummy.transform.position;//ドラッグ時ズレない用目印
		//バナー広告表示
		try{
			AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM,true);
		}catch{
			Debug.Log ("imobileManagerがありません");
		}
    }

    void Update()
    {
		// On the CPU's turn touch input is switched off, the AI switched on and the markers use
		// the CPU palette; this is repeated every frame.
		if (CPUModeFlg) {
			if (CurrentPlayer == 2) {
				BallTouchManager.gameObject.SetActive (false);
				NineBall_AI.enabled = true;
                switch (GameTypeNumber)
                {
                    case 0:
            	        TargetMarker.color = stageColor_CPU [desgin];
                        break;
                    case 1:
                        for (int i = TargetMarker_EightBall.Length - 1; i >= 0; i--) {
                            TargetMarker_EightBall[i].color = stageColor_CPU [desgin];
                        }
                        break;
                    default:
                        break;
                }
        	    DummyBall_Cursor.color = stageColor_CPU [desgin];
			} else {
				BallTouchManager.gameObject.SetActive (true);
				NineBall_AI.enabled = false;
                switch (GameTypeNumber)
                {
                    case 0:
                        TargetMarker.color = stageColor[desgin];
                        break;
                    case 1:
                        for (int i = TargetMarker_EightBall.Length - 1; i >= 0; i--) {
                            TargetMarker_EightBall[i].color = stageColor[desgin];
                        }
                        break;
                    default:
                        break;
                }
				DummyBall_Cursor.color = stageColor [desgin];
			}
		}
		// Runs every frame because BallTouchManager.ShotNumber changes as shots are taken.
		FirstSchottSet ();//先球の設定
		TimingSearch();
        // The rules run after TimingSearch so they see this frame's AllBallStop and ball lists.
        switch (GameTypeNumber)
        {
            case 0:
				NineBallRules.NineBall ();
                break;
			case 1:
				EightBallRules.EightBall ();
                break;
            default:
                break;
        }
	}
    //ボール全停止時の処理を担当
    public void TimingSearch()
    {

        bool AllBallStopCheck = true;

		// Any ball not reporting StopFlag clears AllBallStop and restarts the stop timer.
		foreach (BallManager BallScript in BallManager) {
			if (!BallScript.GetComponent<BallManager> ().StopFlag) {
				AllBallStopCheck = false;
				AllBallStop = false;
				TimeCounter = 0;
                break;
            }
        }
		//ボールが一定時間停止していたら、ブレーキを掛け続ける
		if (AllBallStopCheck) {
			// Every ball must report StopFlag for more than Interval (2) seconds in a row before
			// RigitStopper and AllBallStop run. One moving ball in any frame breaks out of the
			// loop and resets TimeCounter.
			TimeCounter += Time.deltaTime;
            if (TimeCounter > Interval) {
                RigitStopper();
				AllBallStop = true;
                TimeCounter = 0;
            }
		}
		//打てないボタンを押して、実際に打った時の処理
		if (ShotFlg&&BallTouchManager.RealLaunchTiming) {
			PocketInFlg = false;
			ShotFlg = false;
			CheckBall = true;
			TimeCounter = 0;
			switch (GameTypeNumber) {
			case 0:
				NineBallRules.JudgmentStopFlg = false;
				break;
			case 1:
				EightBallRules.JudgmentStopFlg = false;
				break;
			}
			BallTouchManager.RealLaunchTiming = false;
		}
		//シュート可能になる可能性があれば、シュート可能にする
		if(!ShotFlg){
			if (AllBallStop) {
				ShotFlg = true;
            }else if(ShotChanceFlg){
				ShotChanceFlg =false;
			}
		}
        // LifeObj[0] is always the cue ball and live balls follow in ascending number, so
        // LifeObj[1] is the lowest live ball. Example: with balls 1 and 2 pocketed, LifeObj[1] is
        // ball 3 and LifeObj[2] is ball 4.
        if (AllBallStop&&CheckBall)
        {
            BallSearch();
	        if(LifeObj.Count>2&&LifeObj[2]!=null){
				NextYoungNumberObjNameLog = LifeObj[2].gameObject.name;
			}
            if (LifeObj.Count > 1)
            {
				if(LifeObj[1]!=null){
					YoungNumberObjNameLog = LifeObj[1].gameObject.name;
				}
            }
            NotLifeObjNumberLog = NotLifeObj.Count;
            CheckBall = false;
        }
    }
    //生死を検索
    void BallSearch()
    {
        LifeObjNumber = 0;
        LifeObj.Clear();
        NotLifeObjNumber = 0;
        NotLifeObj.Clear();
		// The cue ball is added first whatever its LifeFlg.
		LifeObj.Add(BallObj[0]);
		for(int i=1;i<=15;i++){
			if (BallManager [i].LifeFlg) {
				LifeObj.Add (BallObj [i]);
			} else {
				NotLifeObj.Add (BallObj [i]);
			}
		}

			// A higher pocketed count than at the last census means a ball dropped since then;
			// only TimingSearch clears the flag, when a shot is launched.
			if (NotLifeObjNumberLog < NotLifeObj.Count) {
				PocketInFlg = true;
			}
			NotLifeObjNumberLog = NotLifeObj.Count;
    }
    //白玉配置
    public void WhiteBallRelocation()
	{
		// The icon warns that the dummy's current spot is not allowed.
		if (dummyHit.InstallationOkFlg) {
			NotBallIcon.SetActive (false);
		} else {
			NotBallIcon.SetActive (true);
		}
		// The dialog stays up until the player first drags the dummy.
		if (TouchCnt == 0) {
			TimeCount=0;
			Dialog.SetActive (true);
		} else {
			Dialog.SetActive (false);
		}
        // The real cue ball and the aiming aids are hidden, and normal touch input is off, while
        // the dummy is moved.
        BallObj[0].SetActive(false);
        WhiteBallDummy.SetActive(true);
        WhiteBallShadow.SetActive(false);
        arrow.SetActive(false);
        GuidLine.SetActive(false);
        BallTouchManager.enabled = false;
        BallManager[0].LifeFlg = true;
		// Limits for the dummy's center; X narrows from 315 to 271 when |z| is at least 610, at
		// the short ends of the table.
		float X=315,Z=644,Y=7;//XとZの配置範囲、Ｙ軸の高さ
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

		Vector3 diff = mousePos - beforePos; 
		beforePos = mousePos;
		// maxPlus is the larger of |dx| and |dy| of this frame's mouse movement and tells a drag
		// from a still pointer.
		float plusX = diff.x > 0 ? diff.x : diff.x * -1;
		float plusY = diff.y > 0 ? diff.y : diff.y * -1;
		float maxPlus = Mathf.Max(plusX, plusY);

		// When the pointer is released and nearly still, a placeable spot after a drag shows the
		// OK button, and more than MaxTime seconds of idling confirms placement automatically.
		if (!Input.GetMouseButton (0) && maxPlus<=5) {
			Debug.Log ("スワイプしていない");
			if (dummyHit.InstallationOkFlg && TouchCnt == 1) {
				Debug.Log ("ボタン表示");
				OKButton_SpriteMaster.SetActive (true);
				TimeCount+=Time.deltaTime;
				if (TimeCount > MaxTime) {
					BallReInstallationButtonOn();
				}
			} else {
				Debug.Log ("ボタン非表示");
				OKButton_SpriteMaster.SetActive (false);
				OKButton.transform.localScale = new Vector3 (1, 1, 1);
				TimeCount=0;
			}
		} 

		if (!Input.GetMouseButton (0)) {
			return; 
		}

        // On the frame the press starts, diff is zeroed so the dummy does not jump by the distance
        // moved since the last release.
        if (Input.GetMouseButtonDown(0))
        {
			diff = Vector3.zero;
        }
				
		// A press within 80 units in x and z of the visible OK button does not move the dummy, so
		// tapping the button leaves the ball where it is.
		if(!OKButton_SpriteMaster.activeInHierarchy||(!((OKButton_SpriteMaster.transform.position.x+80)>mousePos.x&&(OKButton_SpriteMaster.transform.position.x-80)<mousePos.x&&(OKButton_SpriteMaster.transform.position.z+80)>mousePos.z&&(OKButton_SpriteMaster.transform.position.z-80)<mousePos.z))){

		if (maxPlus > 0) {
			TouchCnt = 1;
			OKButton_SpriteMaster.SetActive (false);
			OKButton.transform.localScale = new Vector3 (1, 1, 1);

			if (WhiteBallDummy.transform.position.z >= 610) {
				X = 271;
				Debug.Log ("Xを271に");
			} else if (WhiteBallDummy.transform.position.z <= -610) {
				X = 271;
				Debug.Log ("Xを271に");
			} else {
				X = 315;
				Debug.Log ("Xを315に");
			}

			// The dummy moves by the mouse movement, not to the mouse position, then is clamped.
			// Example: x 300 plus diff 30 gives 330, clamped to 315.
			mousePos.x = Mathf.Clamp (WhiteBallDummy.transform.position.x + diff.x, -X, X);
			mousePos.z = Mathf.Clamp (WhiteBallDummy.transform.position.z + diff.z, -Z, Z);
			mousePos.y = Y;
			WhiteBallDummy.transform.position = mousePos;
			Debug.Log("スワイプをしている");
			TimeCount=0;
		}
		}
    }
	//白玉配置処理ＡＩ用

	public void WhiteBallRelocation_AI()
	{
		Debug.Log ("白玉配置＿AI");
		// The collider is moved around as a probe; its InstallationOkFlg tells whether a spot is
		// free.
		if (!BallSetSearch_AICollider.gameObject.activeInHierarchy) {
			BallSetSearch_AICollider.gameObject.SetActive (true);
		}
		BallObj[0].SetActive(false);
		WhiteBallDummy.SetActive(true);
		WhiteBallShadow.SetActive(false);
		arrow.SetActive(false);
		GuidLine.SetActive(false);
		BallTouchManager.enabled = false;
		BallManager[0].LifeFlg = true;

		// Runs over many frames: the nine-ball search first, then a line search behind the lowest
		// ball if nothing scored 5, then random sampling until Timer reaches SearchTime, then a
		// pick.
		if (!NineBallSearchEnd) {
			NineBallSearch ();
		} else if (BallSetPoint_Point5.Count == 0 && !StraightLineSetSearchEnd) {
			bool Flg1 = false;
			bool Flg2 = false;
			if (!StraightLineSetSearchEnd) {
				Debug.Log ("直線配置検知処理突入");
			// The line starts at the lowest live ball and faces ball 9; BallPosLog keeps the step
			// position between frames.
			if (!InitialSettingEnd) {
					testMath += 1;
					HoleSort (BallObj [1]);
					StraightLineSetPosMaster.transform.position = LifeObj [1].transform.position;
					BallPosLog = LifeObj [1].transform.position;
					StraightLineSetPosMaster.transform.LookAt (BallObj [9].transform);
						InitialSettingEnd = true;
					}
			if (!Flg2) {
				Flg2 = true;
				StraightLineSetPosMaster.transform.position = BallPosLog;
				BallSetSearch_AICollider.transform.position = SetBallPosObj.transform.position;


			}
					// After moving the probe, the method returns each frame until 0.2 s have
					// passed, so the collider result is read only once it has settled.
					if (StayTimer < 0.2f) {
					Debug.Log ("コライダー判定の安定を待ってます");
						StayTimer += Time.deltaTime;
						return;
					} else {
						if (BallSetSearch_AICollider.InstallationOkFlg) {
							Debug.Log ("判定が安定した後、検知をしてみたら置けることがわかりました。座標:" + BallSetSearch_AICollider.gameObject.transform.position);
							BallSetPoint_Point4.Add (BallSetSearch_AICollider.gameObject.transform.position);
				BallPosLog = SetBallPosObj.transform.position;
				StayTimer = 0;
				Flg2 = false;

							// Four placeable steps end the line search and set Timer to
							// SearchTime, which skips random sampling. A blocked step also ends
							// it, and skips sampling only if a point was already found.
							if (BallSetPoint_Point4.Count == 4) {
				Timer = SearchTime;
								StraightLineSetSearchEnd = true;
								BallSetSearch_AICollider.InstallationOkFlg = true;
							}
						} else {
							if (BallSetPoint_Point4.Count > 0) {
				Timer = SearchTime;
							}

							StayTimer = 0;
							Flg2 = false;
							StraightLineSetSearchEnd = true;
							BallSetSearch_AICollider.InstallationOkFlg = true;
						}
					}
				}
		}
		// Random sampling: each probe spot is the lowest live ball offset by a random amount from
		// -SetBallRange to SetBallRange+1 on each axis. Z is clamped first, and that z decides the
		// X limit.
		if (Timer <= SearchTime) {
			if (StraightLineSetSearchEnd || NineBallSearchEnd) {
				Timer += Time.deltaTime;
				float X = 315, Z = 644, Y = 7;//XとZの配置範囲、Ｙ軸の高さ
				Vector3 Target_EnemyBallsDistance = LifeObj [1].transform.position;
				Target_EnemyBallsDistance.z = Mathf.Clamp (LifeObj [1].transform.position.z+Random.Range (-SetBallRange,	SetBallRange + 1), -Z, Z);

                if (Target_EnemyBallsDistance.z >= 610)
                {
                    X = 271;
                    Debug.Log("Xを271に");
                }
                else if (Target_EnemyBallsDistance.z <= -610)
                {
                    X = 271;
                    Debug.Log("Xを271に");
                }
                else
                {
                    X = 315;
                    Debug.Log("Xを315に");
                }

				Target_EnemyBallsDistance.x = Mathf.Clamp (LifeObj [1].transform.position.x+Random.Range (-SetBallRange, SetBallRange + 1), -X, X);
				Target_EnemyBallsDistance.y = Y;

				// Waits 0.015 s for the probe's collider result before scoring.
				if (StayTimer < 0.015f) {
						StayTimer += Time.deltaTime;
				} else {
					if (BallSetSearch_AICollider.InstallationOkFlg) {
						NineBall_AI.RayScan.StraightScan (BallSetSearch_AICollider.gameObject);
						if (!NineBall_AI.RayScan.Obstacle) {
							// This call also sets Target_Hole_Vec toward the chosen pocket, which
							// the direction tests below compare with the ray's forward direction.
							if (HoleSearchClose_MinimumRange (LifeObj [1]) != null) {
								Vector3 Target_WhiteBall_Vec = NineBall_AI.RayScan.gameObject.transform.forward;
								bool Flg1 = false, Flg2 = false;
								// Score 3 needs each x and z part of the shot direction within
								// 0.025 of the pocket direction; score 2 needs only matching
								// signs. Example: pocket vector (0.6, 0, 0.8) with forward (0.61,
								// 0, 0.79) scores 3, with (0.3, 0, 0.95) scores 2.
								if ((Target_Hole_Vec.x < 0 && Target_WhiteBall_Vec.x < 0) || (Target_Hole_Vec.x > 0 && Target_WhiteBall_Vec.x > 0)) {
									Flg1 = true;
								}
								if ((Target_Hole_Vec.z < 0 && Target_WhiteBall_Vec.z < 0) || (Target_Hole_Vec.z > 0 && Target_WhiteBall_Vec.z > 0)) {
									Flg2 = true;
								}
								if (Flg1 && Flg2) {
									bool Flg3 = false, Flg4 = false;
									if ((Target_Hole_Vec.x - 0.025f <= Target_WhiteBall_Vec.x) && (Target_Hole_Vec.x + 0.025f >= Target_WhiteBall_Vec.x)) {
										Flg3 = true;
									}
									if ((Target_Hole_Vec.z - 0.025f <= Target_WhiteBall_Vec.z) && (Target_Hole_Vec.z + 0.025f >= Target_WhiteBall_Vec.z)) {
										Flg4 = true;
									}
									if (Flg3 && Flg4) {
										BallSetPoint_Point3.Add (BallSetSearch_AICollider.gameObject.transform.position);
										Debug.Log ("サーチボールと的球のベクトルとポケットと的球のベクトルがほぼ同じ:3点検索");
									} else {
										BallSetPoint_Point2.Add (BallSetSearch_AICollider.gameObject.transform.position);
										Debug.Log ("サーチボールと的球のベクトルとポケットと的球のベクトルの符号が同じ:2点検索");
									}
								}
								Debug.Log ("穴に近いオブジェクト有り:" + HoleSearchClose_MinimumRange (LifeObj [1]).name);
							} else {
								BallSetPoint_Point1.Add (BallSetSearch_AICollider.gameObject.transform.position);
								Debug.Log ("置けてなおかつ直線で飛ばせる:1点検索");
							}
						} else {
							BallSetPoint_Point0.Add (BallSetSearch_AICollider.gameObject.transform.position);
							Debug.Log ("置ける:0点");
						}
					} else {
						Debug.Log ("置けない:論外");
					}

					// The probe moves to the next sample only after scoring, so each score belongs
					// to the spot tested over the previous frames.
					BallSetSearch_AICollider.transform.position = Target_EnemyBallsDistance;
					StayTimer = 0;
				}
				// Returning here keeps the pick below from running in a sampling frame.
				return;
			} 
		}
		// The highest nonempty score list wins; if every list is empty, no spot is chosen.
		if(Timer>=SearchTime){
			BallSetSearch_AICollider.gameObject.SetActive (false);
			if (BallSetPoint_Point5.Count > 0) {
				DummyWhiteBallSet_AI (BallSetPoint_Point5);
				Debug.Log ("5点の配列からランダムで選択");
			} else if (BallSetPoint_Point4.Count > 0) {
				DummyWhiteBallSet_AI (BallSetPoint_Point4);
				Debug.Log ("4点の配列からランダムで選択");
			} else if (BallSetPoint_Point3.Count > 0) {
				DummyWhiteBallSet_AI (BallSetPoint_Point3);
				Debug.Log ("3点の配列からランダムで選択");
			} else if (BallSetPoint_Point2.Count > 0) {
				DummyWhiteBallSet_AI(BallSetPoint_Point2);
				Debug.Log ("２点の配列からランダムで選択");
			} else if (BallSetPoint_Point1.Count > 0) {
				DummyWhiteBallSet_AI(BallSetPoint_Point1);
				Debug.Log ("１点の配列からランダムで選択");
			} else if (BallSetPoint_Point0.Count > 0) {
				DummyWhiteBallSet_AI(BallSetPoint_Point0);
				Debug.Log ("０点の配列からランダムで選択");
			}
		}
	}

	/// <summary>
	/// The first call creates an "InstantTarget" object at a random point of the list and gives it
	/// to Splitemove. Later calls wait for ArrivalFlg, then confirm placement and reset the search
	/// state. Random.Range with ints never returns the count, so every index is valid.
	/// </summary>
	public void DummyWhiteBallSet_AI(List<Vector3> BallSetPoint_Point){
		if (!SetComplete) {
			GameObject Target = new GameObject ("InstantTarget");
			Target.transform.position = BallSetPoint_Point [Random.Range (0, BallSetPoint_Point.Count)];
			WhiteBallDummy.GetComponent<Splitemove> ().enabled = true;
			WhiteBallDummy.GetComponent<Splitemove> ().target = Target;
			SetComplete = true;
		}
			if (WhiteBallDummy.GetComponent<Splitemove> ().ArrivalFlg) {
				BallReInstallationButtonOn ();
				WhiteBallRelocation_AI_Reset ();
			}
	}

	/// <summary>
	/// Tries to line the cue ball up with NineBall_AI.Target so that ball travels on into ball 9.
	/// The search is skipped when ball 9 is the lowest live ball. It also needs a pocket within
	/// SetBallRange of ball 9 and the target within 400 of ball 9. Both pocket-to-ball-9 and
	/// ball-9-to-target must share x and z signs, and RayScan must accept the pot. Any failed check
	/// ends this phase.
	/// </summary>
	public void NineBallSearch(){
		if(YoungNumberObjNameLog!=BallObj[9].name){
			GameObject HoleClose = HoleSearchClose_MinimumRange (BallObj[9]);
			if (HoleClose != null) {
				float Distance = Vector3.Distance (NineBall_AI.Target.transform.position, BallObj [9].transform.position);
				if (Distance <= 400) {
					Vector3 Ball9_To_Hole = (BallObj [9].transform.position - HoleClose.transform.position).normalized;
					Vector3 Ball9_To_Object = (NineBall_AI.Target.transform.position - BallObj [9].transform.position).normalized;
					if ((Ball9_To_Hole.x > 0 && Ball9_To_Object.x > 0) || (Ball9_To_Hole.x < 0 && Ball9_To_Object.x < 0)) {
						if ((Ball9_To_Hole.z > 0 && Ball9_To_Object.z > 0) || (Ball9_To_Hole.z < 0 && Ball9_To_Object.z < 0)) {
							if(RayScan.ThisBallPocketInBool(HoleClose, NineBall_AI.Target, BallObj[9])){
								Debug.LogWarning ("一定の条件を満たしています。あとは配置が出来るかを調べるだけです");
							bool Flg2 = false;
							Debug.Log ("直線配置検知処理突入");
							if (!InitialSettingEnd) {
								// Steps start at the target ball and face ball 9; placeable spots
								// are stored as score 5.
								StraightLineSetPosMaster.transform.position = NineBall_AI.Target.transform.position;
								BallPosLog = NineBall_AI.Target.transform.position;
								StraightLineSetPosMaster.transform.LookAt (BallObj [9].transform);
								InitialSettingEnd = true;
							}
							if (!Flg2) {
								Flg2 = true;
								StraightLineSetPosMaster.transform.position = BallPosLog;
								BallSetSearch_AICollider.transform.position = SetBallPosObj.transform.position;


							}
							if (StayTimer < 0.2f) {
								Debug.Log ("コライダー判定の安定を待ってます");
								StayTimer += Time.deltaTime;
							} else {
								if (BallSetSearch_AICollider.InstallationOkFlg) {
									Debug.Log ("判定が安定した後、検知をしてみたら置けることがわかりました。座標:" + BallSetSearch_AICollider.gameObject.transform.position);
									BallSetPoint_Point5.Add (BallSetSearch_AICollider.gameObject.transform.position);
									BallPosLog = SetBallPosObj.transform.position;
									StayTimer = 0;
									Flg2 = false;

									if (BallSetPoint_Point5.Count == 4) {
										Timer = SearchTime;
										NineBallSearchEnd = true;
										BallSetSearch_AICollider.InstallationOkFlg = true;
									}
								} else {
									if (BallSetPoint_Point5.Count > 0) {
										Timer = SearchTime;
									}

									StayTimer = 0;
									Flg2 = false;
									NineBallSearchEnd = true;
									BallSetSearch_AICollider.InstallationOkFlg = true;
								}
							}
							}else {
								NineBallSearchEnd = true;

								Debug.LogWarning("9番ボールがポケットイン出来る可能性が低いです。9番ボールを狙ったボール配置検索を終了します");
							}
						}else{
							NineBallSearchEnd = true;

							Debug.LogWarning ("9番ボールと的玉のベクトルの各符号が違います。9番ボールを狙ったボール配置検索を終了します");
						}
					}else {
						NineBallSearchEnd = true;

						Debug.LogWarning ("9番ボールと的玉のベクトルの各符号が違います。9番ボールを狙ったボール配置検索を終了します");
					}
				} else {
					NineBallSearchEnd = true;
					Debug.LogWarning ("9番ボールと的玉の距離が離れ過ぎています。9番ボールを狙ったボール配置検索を終了します");
				}
			} else {
				NineBallSearchEnd = true;

				Debug.LogWarning ("9番ボールの近くにポケットが存在しません。9番ボールを狙ったボール配置検索を終了します");
			}
		}else{
			NineBallSearchEnd = true;
			Debug.LogWarning ("9番ボールが最小番のボールに設定されています。9番ボールを狙ったボール配置検索を終了します");
		}
	}

	/// <summary>
	/// Clears every flag, timer and score list of the AI placement and removes the temporary
	/// target, so the next placement search starts from the nine-ball phase.
	/// </summary>
	public void WhiteBallRelocation_AI_Reset(){
		WhiteBallDummy.GetComponent<Splitemove> ().enabled = false;
		WhiteBallDummy.GetComponent<Splitemove> ().ArrivalFlg = false;
		Destroy (GameObject.Find ("InstantTarget"));
		BallSetSearch_AICollider.gameObject.SetActive (false);
		SetComplete = false;
		InitialSettingEnd = false;
		StraightLineSetSearchEnd = false;
		NineBallSearchEnd = false;
		BallSetPoint_Point0.Clear ();
		BallSetPoint_Point1.Clear ();
		BallSetPoint_Point2.Clear ();
		BallSetPoint_Point3.Clear ();
		BallSetPoint_Point4.Clear ();
		BallSetPoint_Point5.Clear ();
		BallSetSearch_AICollider.InstallationOkFlg = true;
		Timer = 0;
	}

	/// <summary>
	/// Checks pockets from index 5 down to 0 and keeps the last one within SetBallRange, so the
	/// lowest-index pocket in range wins, not always the nearest. Returns null when none is in
	/// range, and Target_Hole_Vec is then left unchanged.
	/// </summary>
	public GameObject HoleSearchClose_MinimumRange(GameObject Ball){
		GameObject HoleClose = null;
		for (int i = HoleAnchor.Length - 1; i >= 0; i--) {
			Debug.Log ("HoleAnchorLen:" + i);
			HoleDistance = Vector3.Distance (HoleAnchor [i].transform.position, Ball.transform.position);
				if (HoleDistance <= SetBallRange) {
				Debug.Log ("HoleDistance:" + HoleDistance);
				    Target_Hole_Vec = (HoleAnchor [i].transform.position - Ball.transform.position).normalized;
				    HoleClose = HoleAnchor [i];
				}
		}
		return HoleClose;
    }

	/// <summary>
	/// Returns the nearest pocket. The first distance checked, index 5, seeds HoleDistanceLog, and
	/// InitialLogSet is cleared at index 0 for the next call; &lt;= hands ties to the lower index.
	/// </summary>
	public GameObject HoleSearchClose_AllRange(GameObject Ball){
		GameObject HoleClose = null;

		for (int i = HoleAnchor.Length - 1; i >= 0; i--) {
			float HoleDistance = Vector3.Distance (HoleAnchor [i].transform.position, Ball.transform.position);

			if (!InitialLogSet) {
				HoleDistanceLog = HoleDistance;
				InitialLogSet = true;
			}
			if (HoleDistance <= HoleDistanceLog) {
				Target_Hole_Vec = (HoleAnchor [i].transform.position - Ball.transform.position).normalized;
				HoleClose = HoleAnchor [i];
				HoleDistanceLog = HoleDistance;
			}
			if (i == 0) {
				InitialLogSet = false;
			}
		}
		return HoleClose;
	}
	/// <summary>
	/// Sorts the six distances, then recomputes each pocket's distance and stores the pocket at the
	/// slot whose sorted value equals it.
	/// </summary>
	public void HoleSort(GameObject Ball){
		for (int i = HoleAnchor.Length - 1; i >= 0; i--) {
			DistanceArray [i] = Vector3.Distance (HoleAnchor [i].transform.position, Ball.transform.position);
		}
		System.Array.Sort (DistanceArray);

		for (int i = DistanceArray.Length - 1; i >= 0; i--) {
			float HoleDistance = Vector3.Distance (HoleAnchor [i].transform.position, Ball.transform.position);
			if (HoleDistance == DistanceArray [0]) {
				SortHoleAnchor [0] = HoleAnchor [i];
			} else if (HoleDistance == DistanceArray [1]) {
				SortHoleAnchor [1] = HoleAnchor [i];
			} else if (HoleDistance == DistanceArray [2]) {
				SortHoleAnchor [2] = HoleAnchor [i];
			} else if (HoleDistance == DistanceArray [3]) {
				SortHoleAnchor [3] = HoleAnchor [i];
			} else if (HoleDistance == DistanceArray [4]) {
				SortHoleAnchor [4] = HoleAnchor [i];
			} else if (HoleDistance == DistanceArray [5]) {
				SortHoleAnchor [5] = HoleAnchor [i];
			}
		}
	}

	//白玉再配置ボタン処理
	public void BallReInstallationButtonOn(){
		OKButton_SpriteMaster.SetActive (false);
		Debug.Log ("白球を配置せよ");
		TouchCnt = 0;
		BallSetTimer_Default = 0;
		BallSetTimer_BallSet = 0;
		Dialog.SetActive (false);
		BallTouchManager.enabled = true;
		BallObj [0].transform.rigidbody.angularVelocity = new Vector3 (0, 0, 0);
		BallObj [0].transform.rigidbody.velocity = new Vector3 (0, 0, 0);
		BallObj [0].transform.position = WhiteBallDummy.transform.position;
		BallManager [0].LifeFlg = true;
		BallManager [0].StopBall = true;
		WhiteBallDummy.SetActive (false);
		BallObj [0].transform.localEulerAngles = new Vector3 (270, 0, 0);
		BallObj [0].SetActive (true);
		WhiteBallShadow.transform.position = WhiteBallDummy.transform.position;
		WhiteBallShadow.SetActive (true);
		arrow.SetActive (true);
		GuidLine.SetActive (true);
		WhiteBallDummy.transform.position = DummyObjStartPosLog;
		switch (GameTypeNumber) {
		case 0:
			if (!BallManager [9].LifeFlg) {
				NineBallRules.EventState = 0;
			} else {
				NineBallRules.GameState = 1;
				NineBallRules.EventState = 0;
			}
			break;
		case 1:
			EightBallRules.GameState = 1;
			EightBallRules.EventState = 0;

			break;
		}
	}
	//路球が遊んでたら（完全に止まらない状態）強制で止める
	void RigitStopper(){
		if(LifeObj.Count<1)return;
		for (int i = 0; i < LifeObj.Count;i++) {
			if (LifeObj [i].GetComponent<BallManager>().holeOn) {
				return;
			}
			LifeObj [i].rigidbody.Sleep ();
		}
	}
	//再置狙用
	public void WhiteBallPlacementQuickReset(){
		BallObj [0].transform.rigidbody.angularVelocity = new Vector3 (0, 0, 0);
		BallObj [0].transform.rigidbody.velocity = new Vector3 (0, 0, 0);
		BallObj [0].transform.rigidbody.drag = 0;

		BallManager [0].LifeFlg = true;
		BallManager [0].StopBall = true;
		WhiteBallDummy.SetActive (false);
		BallObj [0].SetActive (true);
		WhiteBallShadow.SetActive (true);
		arrow.SetActive (true);
		GuidLine.SetActive (true);
		WhiteBallDummy.transform.position = DummyObjStartPosLog;
	}
	/// <summary>
	/// While ShotNumber is 1 or less, balls 1–9 weigh 0.08. At shot 2 they go back to 0.13 once,
	/// and BallMassNormalSet stops it from repeating. Balls 10–15 are never changed.
	/// </summary>
	public void FirstSchottSet(){
		if (BallTouchManager.ShotNumber <= 1) {
			for (int i = 1; i <= 9; i++) {
				BallObj [i].GetComponent<Rigidbody> ().mass = (BallMass - MinusMass);
			}
		} else if(!BallMassNormalSet&&BallTouchManager.ShotNumber==2){
			for (int i = 1; i <= 9; i++) {
				BallObj [i].GetComponent<Rigidbody> ().mass = BallMass;
			}
			BallMassNormalSet = true;
		}
	}
}
