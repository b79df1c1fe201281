/*
 * Runs one pool game each frame. It tracks which balls are still on the table and when all of them
 * have come to rest, and so decides when the next shot may be taken. It then hands each frame to
 * NineBallRules, and in CPU mode it switches control between the touch input and NineBall_AI
 * depending on whose turn it is. It also moves the cue ball back onto the table, either by a
 * player dragging a dummy ball or by a timed AI search that grades candidate spots and glides the
 * dummy to the best one. Before this, Start applies the saved music, table design and cue-ball
 * look.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GameMaster_EightBall : MonoBehaviour
{

  
    /// <summary>
    /// Indexed by ball number: slot 0 is the cue ball and 1 to 15 are the object balls. BallSearch
    /// and FirstSchottSet rely on this order.
    /// </summary>
    public GameObject[] BallObj = new GameObject[16];      //ボールのオブジェクト
    /// <summary>
    /// Same indexing as BallObj, so BallManager[i] carries the LifeFlg and StopFlag state of
    /// BallObj[i].
    /// </summary>
    public BallManager[] BallManager = new BallManager[16]; //ボールのマネージャー

    public bool ChallengeMode; //チャレンジモードのオン、オフ*　*の部分は親子オブジェクトのメインのスクリプトコンポーネントのオン、オフ

    public int GameTypeNumber;  //選んだゲームの種類    
    /// <summary>
    /// Set true by TimingSearch once every ball has rested, and set false in the frame a launch is
    /// seen. It works as a "shot may be taken" flag.
    /// </summary>
    public bool ShotFlg;        //ショットで指定した種類
    /// <summary>
    /// TimingSearch clears this when the balls are moving while no shot is allowed.
    /// </summary>
    public bool ShotChanceFlg = true;

    public int LifeObjNumber;   //生きている玉の個数
    public int NotLifeObjNumber;

    public int StopBallCnt;  //止まっている玉の個数


    /// <summary>
    /// Holds the name of LifeObj[1]. Because BallSearch adds balls in ascending number after the
    /// cue ball, this is the lowest-numbered ball still in play.
    /// </summary>
    public string YoungNumberObjNameLog;   //若い順の数の名前
    /// <summary>
    /// Holds the name of LifeObj[2], the second-lowest live ball. It is only set when at least
    /// three entries exist.
    /// </summary>
    public string NextYoungNumberObjNameLog;   //若い順の2番目の名前

    /// <summary>
    /// Holds the pocketed-ball count from the previous BallSearch. Comparing against it is how a
    /// new pocketing is detected.
    /// </summary>
    public int NotLifeObjNumberLog;  //1ショット前の、ポケットに吸い込まれた数


    public BallTouchManager BallTouchManager;  //ボールタッチマネージャー

    public bool GameStartFlg;  //ゲームがスタートした

    public bool YoungNumberObjNameLogHit;      //ヒットボールはyoungnumberObjNameLogでいいの

    /// <summary>
    /// Raised by BallSearch when the pocketed count grew. It is cleared only when a new shot is
    /// launched.
    /// </summary>
    public bool PocketInFlg;                   //ポケットへ球が入るとオン。初期化するとオフになる

    public int PlayerNumberPeople;     //プレイヤー人数

    public int ThisRack;
    /// <summary>
    /// Only the value 2 is tested here: in CPU mode, 2 hands control to the AI and any other value
    /// gives it back to touch input.
    /// </summary>
    public int CurrentPlayer;             //どのプレイヤーのターンか 1ならプレイヤー1　2ならプレイヤー2

    public NineBallRules NineBallRules;  //ナインボールルールズ
    public OnePocketRules OnePocketRules;  //ワンポケットルールズ

    public GameObject arrow;       //arrowのオブジェクト
    public GameObject GuidLine;    //ガイドラインのオブジェクト
    public GameObject OKButton;    //OKボタンのオブジェクト
    public GameObject WhiteBallDummy; //ダミー球のオブジェクト
    
    public GameObject NotBallIcon;  //球がダミー球の上にいるアイコン

    /// <summary>
    /// Entry 0 is always the cue ball, whatever its LifeFlg. Live object balls follow in ascending
    /// number.
    /// </summary>
    public List<GameObject> LifeObj = new List<GameObject>();    //Life状態なオブジェクト,配列の順番は若い順
    public List<GameObject> NotLifeObj = new List<GameObject>(); //!Life状態なオブジェクト,配列の順番は若い順

    public bool WhiteBallHit;    //プレイヤーが選択した白い球の色

    public RaycastHit HitPosObj;

    public DummyHit dummyHit;        
    public Vector3 DummyObjStartPosLog;    //ダミー球の最初に出てくる位置

    public GameObject WhiteBallShadow;     //ホワイトボールの影
    public GameObject ActiveFalseBalls;    //Ballの親        

    /// <summary>
    /// Becomes true after two seconds of continuous rest. It drops back to false as soon as any
    /// ball moves.
    /// </summary>
    public bool AllBallStop;               //すべてのBallが止まったことを検知する変数

    private float TimeCounter;             //ボールの動く時間

    private Vector3 okButtonPos;           
    /// <summary>
    /// Holds the pointer's world position from the previous relocation call. Only the difference
    /// from it is applied, so the dummy follows the drag relative to where it already is.
    /// </summary>
    private Vector3 beforePos = Vector3.zero;   //ボールタッチスクリプトの新

    /// <summary>
    /// Set true at each launch so the life check runs only once per shot, after the balls stop.
    /// </summary>
    private bool CheckBall = true;         //ボールの生死チェッカー
    /// <summary>
    /// All of these material and color arrays are indexed by the saved "Design" value, so each must
    /// have an entry for every design number that can be saved.
    /// </summary>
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
    private ParticleSystem ballCircle;
    public Color[] stageColor;
    public Color[] stageColor_CPU;
    [SerializeField]
    private tk2dSprite TargetMarker;
    [SerializeField]
    private tk2dSprite FloorTexture;
    public Color[] FloorColor;

  
    public tk2dSprite DummyBall_Cursor;
    public tk2dSprite OKButton_Cursor;
    public tk2dSprite OKButton_Button;

    public PlayerIconAch CursorAch;

    public tk2dButton OKButton_ButtonScript;
    /// <summary>
    /// Drag state during manual placement. It is 0 until the first touch (the dialog stays
    /// visible), 1 while held and 2 on the press frame. BallReInstallationButtonOn returns it to 0.
    /// </summary>
    private int TouchCnt=0;
    public GameObject Dialog;
    private float BallSetTimer_Default;//ワンタッチしてから4秒以内に操作しきらないと手動でボール直置きをする部分
    /// <summary>
    /// Counts release time at a placeable spot. One second of it commits the cue ball.
    /// </summary>
    private float BallSetTimer_BallSet;//台の外に玉を配置した時用の計測

    public int[] FoulCount = new int[3];
    public int[] RackCount = new int[3];  //ラック数の獲得ポイント配列
    [SerializeField]
    private MeshRenderer biriyadoBall_00_JumpBallDamy_Renderer;
    [SerializeField]
    private Material[] WhiteBallTextures;

    public bool CPUModeFlg;
    public NineBall_AI NineBall_AI;
    private int desgin;
    public RayScan RayScan;

    /// <summary>
    /// The number of seconds all balls must stay still before AllBallStop is set.
    /// </summary>
    private float Interval = 2f;
    private int CPU=1;

    /// <summary>
    /// Time spent in the AI's random placement search. Reaching SearchTime moves on to choosing a
    /// spot.
    /// </summary>
    private float Timer;
    /// <summary>
    /// Settle wait before the AI collider's placement result is read: 0.2 s in the straight-line
    /// phase and 0.015 s in the random phase.
    /// </summary>
    private float StayTimer;
    /// <summary>
    /// Guards DummyWhiteBallSet_AI so the glide target is created once per placement.
    /// </summary>
    private bool SetComplete=false;

    /// <summary>
    /// Serves two purposes. It is the half-width of the random scatter around the target ball, and
    /// it is the radius within which a pocket counts as near that ball.
    /// </summary>
    public float SetBallRange = 250f;
    public float SearchTime = 3f;
    public DummyHit BallSetSearch_AICollider;
    public GameObject StraightLineSetPosMaster;
    /// <summary>
    /// False during the straight-line search behind the target ball. True once the random search or
    /// the final choice is active.
    /// </summary>
    private bool StraightLineSetSearchEnd;
    public bool InitialSettingEnd;
    public GameObject SetBallPosObj;
    private int testMath;

    /// <summary>
    /// Candidate cue spots graded 0 to 4, where higher is better. Point4 holds straight-line spots
    /// behind the target ball. Point3 and Point2 are random spots whose shot line matches the
    /// pocket direction closely or only in sign. Point1 holds clear spots with no pocket near the
    /// target. Point0 holds placeable spots with an obstacle in the way.
    /// </summary>
    public List<Vector3> BallSetPoint_Point0 = new List<Vector3>();
    public List<Vector3> BallSetPoint_Point1 = new List<Vector3>();
    public List<Vector3> BallSetPoint_Point2 = new List<Vector3>();
    public List<Vector3> BallSetPoint_Point3 = new List<Vector3>();
    public List<Vector3> BallSetPoint_Point4 = new List<Vector3>();
    public float HoleDistance;

    /// <summary>
    /// Running minimum for HoleSearchClose_AllRange. It is seeded from the first hole checked in
    /// each call.
    /// </summary>
    private float HoleDistanceLog;
    private Vector3 BallPosLog = Vector3.zero;
    /// <summary>
    /// The six pocket anchors. HoleSort assumes exactly six, matching DistanceArray and the six
    /// fixed slots of SortHoleAnchor.
    /// </summary>
    public GameObject[] HoleAnchor = new GameObject[6];
    /// <summary>
    /// Unit vector from the ball to the pocket last picked by either hole search. The AI compares
    /// shot directions against it.
    /// </summary>
    public Vector3 Target_Hole_Vec=Vector3.zero;
    private bool InitialLogSet;

    private float[] DistanceArray = new float[6];
    /// <summary>
    /// Pockets ordered by distance from the ball given to HoleSort, nearest first.
    /// </summary>
    public GameObject[] SortHoleAnchor = new GameObject[6];

    /// <summary>
    /// With these defaults, balls 1 to 9 weigh 0.13 - 0.05 = 0.08 until the second shot. After that
    /// FirstSchottSet restores 0.13.
    /// </summary>
    public float BallMass = 0.13f;
    public float MinusMass = 0.05f;
    public bool BallMassNormalSet;

    // Use this for initialization
    void Start()
    {
        // Pockets are sorted by distance from ball 1 before anything else runs.
        HoleSort(BallObj[1]);//ボール番号から玉を指定してやる感じで
        FirstSchottSet();

        //ノーマルゲーム固定
        // 0 NORMAL           1 CHALLENGE! SAVED COUNT            2 CHALLENGE TIMING
        SaveLoad.data.tempData.shotType = 0;
        //ＢＧＭ

        if (PlayerPrefs.GetInt("NineBallBGM_InitialSetting", 0) == 0)
        {
            //ＢＧＭ設定
            SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("Billiards9_BGM_NineBall_" + 0.ToString(), true);
            // First launch: track 0 is played and the stored track number starts at 0.
            PlayerPrefs.SetInt("NineBallBGM_No", 0);
            PlayerPrefs.SetInt("NineBallBGM_InitialSetting", 1);
        }
        else
        {
            // Later launches step the track: stored 0 gives 1, 1 gives 2, and 2 (or more) wraps to
            // 0.
            int BGM_No = PlayerPrefs.GetInt("NineBallBGM_No", 0);

            if (2 <= BGM_No)
            {
                BGM_No = 0;
            }
            else
            {
                BGM_No++;
            }
            SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("Billiards9_BGM_NineBall_" + BGM_No.ToString(), true);
            PlayerPrefs.SetInt("NineBallBGM_No", BGM_No);
        }
        // Builds LifeObj and NotLifeObj before the first frame. Because the log count starts at 0,
        // any ball already off the table raises PocketInFlg here.
        BallSearch();
        GameTypeNumber = 0;

        //ゲームタイプにあったスクリプトをアクティブにしている

        //この処理がCPUセッティングの一任情報になっているからCPU選んだら２にしてやるんやでー
        if (PlayerPrefs.GetInt("CPUMode", 0) == 0)    //CPUモードでないなら
        {
            // Outside CPU mode the player count comes from prefs and defaults to 2. CPU mode
            // always uses two players, with the CPU as player 2.
            PlayerNumberPeople = PlayerPrefs.GetInt("People", 2);
            //変数にプレイヤーの人数が入る 
            CPUModeFlg = false;
        }
        else
        {
            PlayerNumberPeople = 2;   
            CPUModeFlg = true;
        }
        ThisRack = 1;
        //ゲームスタート時のラック数を代入


        //白玉の種類設定をかける処理
        int WhiteBallDesignNum = PlayerPrefs.GetInt("WhiteBallDesign", 0);

        //バイリヤード磨きの玉とダミー玉の材質を変更する処理
        biriyadoBall_00_JumpBallDamy_Renderer.material = WhiteBallTextures[WhiteBallDesignNum];
        // The same cue-ball design index skins both the jump-ball dummy and the placement dummy,
        // so both look like the real cue ball.
        WhiteBallDummy.GetComponent<MeshRenderer>().material =　WhiteBallTextures[WhiteBallDesignNum];

        //デザイン反映
        desgin = PlayerPrefs.GetInt("Design", 0);
        poolTableRenderer.material = poolTableTextures[desgin];
        poolTableWallRenderer.material = poolTableTextures[desgin];
        poolTableFrameRenderer.material = poolTableFrameTextures[desgin];
        FloorTexture.color = FloorColor[desgin];
        ballCircle.startColor = stageColor[desgin];
        TargetMarker.color = stageColor[desgin];
        // The OK cursor takes the stage color at full transparency; OKButtonActive later raises
        // its alpha.
        OKButton_Cursor.color = new Color(stageColor[desgin].r, stageColor[desgin].g, stageColor[desgin].b, 0f);
        DummyBall_Cursor.color = stageColor[desgin];

        //ダミーボールの最初に出てくる位置をログる
        DummyObjStartPosLog = WhiteBallDummy.transform.position;

        // Any exception from showing the banner is caught and only logged, so a missing ad manager
        // does not stop Start.
        try {


            AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
       
        }
        catch {
            Debug.Log("imobileManagerがありません");
        }

    }


    /// <summary>
    /// Runs in this order each frame: CPU-turn handoff, ball mass for the opening shot, rest and
    /// shot detection, and then the rules for the current game type. The rules therefore see flags
    /// that are already up to date for this frame.
    /// </summary>
    void Update()
    {
        //CPUの設定判別。その後は処理をAIへ渡すだけ       
        if (CPUModeFlg)
        {
            // On the CPU's turn the touch manager's object is deactivated and the AI enabled, and
            // the stage colors switch to the CPU set. This is reapplied every frame, not only when
            // the turn changes.
            if (CurrentPlayer == 2)
            {
                BallTouchManager.gameObject.SetActive(false);
                NineBall_AI.enabled = true;
                ballCircle.startColor = stageColor_CPU[desgin];
                TargetMarker.color = stageColor_CPU[desgin];
                DummyBall_Cursor.color = stageColor_CPU[desgin];
                
            }
            else
            {
                BallTouchManager.gameObject.SetActive(true);
                NineBall_AI.enabled = false;
                ballCircle.startColor = stageColor[desgin];
                TargetMarker.color = stageColor[desgin];
                // Only the human branch resets the OK cursor color, with alpha 0.
                OKButton_Cursor.color = new Color(stageColor[desgin].r, stageColor[desgin].g, stageColor[desgin].b, 0f);
                DummyBall_Cursor.color = stageColor[desgin];
            }
        }

        // Re-run every frame so the light opening-shot mass holds until ShotNumber reaches 2.
        FirstSchottSet();
        TimingSearch();

        switch (GameTypeNumber)   //ゲーム数集
        {

            // GameTypeNumber is set to 0 in Start, and 0 is the only case handled, so other values
            // run no rules.
            case 0:
                NineBallRules.NineBall(); //仕組み説明               
                break;

        }

    }


    /// <summary>
    /// Decides when the table is at rest and when a shot was launched, and refreshes the live-ball
    /// lists once per shot. Rest needs more than Interval seconds with every BallManager stopped.
    /// For example, at 60 frames per second that is about 121 still frames, and any moving ball
    /// restarts the count.
    /// </summary>
    public void TimingSearch()
    {
        bool StopFlag = true;  //初期値は止まっている状態
        //一つでも動いているのなら判別タイミング終わり
        foreach (BallManager BM in BallManager)
        {
            // All 16 BallManager entries are checked, so the cue ball counts too. One moving ball
            // is enough to stop the check.
            if (!BM.GetComponent<BallManager>().StopFlag)
            {
                StopFlag = false;
                AllBallStop = false;
                TimeCounter = 0;
                break;                    
            }
        }
        //↓↓　一つも動いていないよね　↓↓
        if (StopFlag)
        {
            TimeCounter += Time.deltaTime;
            if (TimeCounter > Interval)    //Intervalは2秒
            {
                // Balls are put to sleep before AllBallStop is raised, so the rest state holds
                // from then on.
                RigitStopper();
                AllBallStop = true;
                TimeCounter = 0.0f;               
            }
        }
        //球が全部止まった時ではなく、一部でも動いていたらショットフラグをfalseにする。
        if (ShotFlg && BallTouchManager.RealLaunchTiming)      //ここで打った！！
        {
            //遅い時に得点が入らない件
            PocketInFlg = false;

            // Consumes the launch: CheckBall arms the life check for after this shot, and
            // RealLaunchTiming is cleared so one launch is handled only once.
            ShotFlg = false;                     //打ったぞー
            CheckBall = true;                    //ボールの生死を確認するよー
            TimeCounter = 0;                     //ボールが動いている時間を初期化
            NineBallRules.JudgmentStopFlg = false;  //1エクステンドの処理優遇のために初期化位置変更
            BallTouchManager.RealLaunchTiming = false;
        }
            //停止状態123解除マター                 
        if (!ShotFlg)
        {
            // While no shot is allowed, rest re-enables shooting. Otherwise ShotChanceFlg is
            // cleared once.
            if (AllBallStop)        //全部止まったなら    
            {
                ShotFlg = true;     //ショットのタイミングが来た
            }
            else if (ShotChanceFlg) //ショットできないぞー ターン数が予約してあるなら勝手に進む
            {
                ShotChanceFlg = false;
                
            }
        }
        //全部止まった事を確認したら
        if (AllBallStop && CheckBall)
        {
            //ボール生死確認
            BallSearch();
            // LifeObj[2] exists only when at least two object balls are live. The checks keep the
            // indexing inside the list.
            if (LifeObj.Count > 2 && LifeObj[2] != null)
            {
                NextYoungNumberObjNameLog = LifeObj[2].gameObject.name;    //二番目に若いオブジェクトの番号をログる    
            }
            
            if (LifeObj.Count >1)
            {
                if (LifeObj[1] != null)
                {
                    YoungNumberObjNameLog = LifeObj[1].gameObject.name;    //一番若いオブジェクトの番号をログる  
                }                
            }
            //ログしたらチェックを外す
            NotLifeObjNumberLog = NotLifeObj.Count;

            // Disarmed until the next launch, so the lists are not rebuilt every frame while the
            // table is still.
            CheckBall = false;
        }


    }
    //球の生死判別関数
    private void BallSearch()
    {
        
        // Rebuilds both lists from LifeFlg, with balls in ascending number. The cue ball is always
        // put first in LifeObj and never goes into NotLifeObj.
        LifeObjNumber = 0;             //0で初期化
        LifeObj.Clear();             //リスト会長

        NotLifeObjNumber = 0;          //0で初期化 
        NotLifeObj.Clear();            //リスト解除

        LifeObj.Add(BallObj[0]);        //0番収納 


        for (int i = 1; i <= 15; i++)//1~15まで
        {
            if (BallManager[i].LifeFlg)//Lifeなら
            {
                LifeObj.Add(BallObj[i]);//Lifeリストに加える
            }
            else
            {
                NotLifeObj.Add(BallObj[i]);//!Lifeリストに加える
            }
        }

        //1ショット前の球の数と今の球の数の比較　入った数の処理
        if (NotLifeObjNumberLog < NotLifeObj.Count)
        {
            // For example, if the log held 3 and NotLifeObj now holds 5, a ball was pocketed since
            // the last check. PocketInFlg is never cleared here.
            PocketInFlg = true;                        //球がポケットに入った。
        }
        //入った数のログ更新
        NotLifeObjNumberLog = NotLifeObj.Count;  //入っている。
    }


    //白球再配置関数
    public void WhiteBallRelocation()
    {
        // Called repeatedly while the player places the cue ball by hand. The real cue ball is
        // hidden and a dummy is dragged. Letting go on a placeable spot for one second commits it
        // through BallReInstallationButtonOn.
        if (dummyHit.InstallationOkFlg)
        {
            NotBallIcon.SetActive(false);//アイコンを消す
        }
        else
        {
            NotBallIcon.SetActive(true);//アイコンを表示
        }

        // The dialog stays up until the first touch sets TouchCnt above 0.
        if (TouchCnt == 0)
        {
            
            Dialog.SetActive(true);
        }
        else
        {
            Dialog.SetActive(false);
        }
        BallObj[0].SetActive(false);
        WhiteBallDummy.SetActive(true);
        WhiteBallShadow.SetActive(false);                     //ホワイトボールの影
        arrow.SetActive(false);
        GuidLine.SetActive(false);
        // Shot input is disabled while the dummy is being placed, and BallReInstallationButtonOn
        // enables it again.
        BallTouchManager.enabled = false;
        //ボールの生死フラグ管理
        BallManager[0].LifeFlg = true;

        //ボールの移動限界
        float OutSide_X_Plus = 315f;    //上の辺を+と-で置いた時の位置  
        float OutSide_Z_Plus = 644f;     //左の辺を+と-で置いた時の位置
        float BallSize = 7f;

        //ボールの移動
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        Vector3 diff = pos - beforePos;

        beforePos = pos;

        // The OK button works only while the dummy sits on a spot the dummyHit check accepts.
        OKButton_ButtonScript.enabled = dummyHit.InstallationOkFlg;

        // ボールをOFFにしてから設定可能を辿るとOKボタンクリックさせないプログラムがある


        if (!Input.GetMouseButton(0))
        {
            // Released at a placeable spot after at least one touch, so time accumulates. After
            // one second the placement is committed. Being released at a spot that is not
            // placeable zeroes both timers.
            if (dummyHit.InstallationOkFlg)//設置可能の判断
            {
                //タッチカウントが0になってからでないとタッチしてもタイマー動かさない
                if (TouchCnt == 0)
                {
                    //ここに加算するとワンタッチで再配置出来てしまう
                }
                else
                {
                    BallSetTimer_BallSet += Time.deltaTime;
                }
                if (BallSetTimer_Default >= 4f)
                {
                }
                else
                {
                    if (BallSetTimer_BallSet >= 1)
                    {
                        BallReInstallationButtonOn();
                    }
                }
            }
            else
            {
                BallSetTimer_Default = 0;
                BallSetTimer_BallSet = 0;
            }
            // Nothing moves while the pointer is up.
            return;
        }
        // Holding the pointer cancels any pending auto-commit by zeroing both timers.
        TouchCnt = 1;
        BallSetTimer_Default = 0;
        BallSetTimer_BallSet = 0;
        if (Input.GetMouseButtonDown(0))
        {
            TouchCnt++;
            // On the press frame the delta from the previous pointer position is dropped, so the
            // dummy does not jump to the finger.
            diff = Vector3.zero;//ここを入れると初めのタッチ時に位置が飛ばなくなる
            BallSetTimer_Default =　0;
            BallSetTimer_BallSet = 0;
        }


        // Near either short end (|z| of 610 or more) the x limit narrows from 315 to 271, which
        // keeps the dummy clear of the corners. For example, a dummy at z = 620 dragged to x = 300
        // is clamped to 271. The limit is chosen from the dummy's current z, before this frame's
        // move.
        if (WhiteBallDummy.transform.position.z >=610f)
        {
            OutSide_X_Plus = 271f;
            Debug.Log("Xを271に");
        }
        else if( WhiteBallDummy.transform.position.z <=-610f)
        {
            OutSide_X_Plus = 271f;
            Debug.Log("Xを271に");
        }
        else
        {
            OutSide_X_Plus = 315f;
            Debug.Log("Xを315に");
        }
        pos.x = Mathf.Clamp(WhiteBallDummy.transform.position.x + diff.x, -OutSide_X_Plus, OutSide_X_Plus);
        pos.z = Mathf.Clamp(WhiteBallDummy.transform.position.z + diff.z, -OutSide_Z_Plus, OutSide_Z_Plus);
        // The height is pinned to the ball radius so the dummy stays on the cloth.
        pos.y = BallSize;
        WhiteBallDummy.transform.position = pos;


    }

    /// <summary>
    /// Lets the CPU place the cue ball over many calls. First it steps a collider along the line
    /// behind the target ball (LifeObj[1]), facing the pocket that RayScan reports. It then tries
    /// random spots around that ball for SearchTime seconds and grades each one into the Point
    /// lists. Finally it glides the dummy to a random spot from the best non-empty list.
    /// </summary>
    public void WhiteBallRelocation_AI()
    {

        UnityEngine.Debug.Log("白玉配置＿AI");

        if (BallSetSearch_AICollider.gameObject.activeInHierarchy == false)//配置用のやつがonになってなかったらon
        {
            BallSetSearch_AICollider.gameObject.SetActive(true);
        }

        BallObj[0].SetActive(false);
        WhiteBallDummy.SetActive(true);
        WhiteBallShadow.SetActive(false);                     //ホワイトボールの影
        arrow.SetActive(false);
        GuidLine.SetActive(false);
        BallTouchManager.enabled = false;
        //ボールの生死フラグ管理
        BallManager[0].LifeFlg = true;

        // SetFlg3 is a local variable, so it starts false on every call. The master and collider
        // are therefore repositioned every call during the straight-line phase.
        bool SetFlg3 = false;

        if (StraightLineSetSearchEnd==false)
        {
            Debug.Log("直線配置検知処理突入");
            // The one-time setup for a placement: sort pockets, anchor the master at the target
            // ball, and aim it at the pocket. WhiteBallRelocation_AI_Reset clears
            // InitialSettingEnd for the next placement.
            if (InitialSettingEnd == false)
            {
                testMath = testMath + 1;
                Debug.Log("ソートしたりとか初期化した回数：" + testMath);
                HoleSort(BallObj[1]);
                StraightLineSetPosMaster.transform.position = LifeObj[1].transform.position;
                BallPosLog = LifeObj[1].transform.position;//的球の位置をログ
                //穴を検知してベクトル取るとこまで行く
                StraightLineSetPosMaster.transform.LookAt(RayScan.SetHolecheck().transform);
                InitialSettingEnd = true;
            }

            if (SetFlg3 == false)
            {
                SetFlg3 = true;
                StraightLineSetPosMaster.transform.position = BallPosLog;
                BallSetSearch_AICollider.transform.position = SetBallPosObj.transform.position;//コライダー移動
            }

            // The collider's placement result is only read after it has stayed put for 0.2 s.
            if (StayTimer < 0.2f)
            {
                Debug.Log("コライダー判定の安定を待ってます");
                StayTimer = StayTimer + Time.deltaTime;
                return;
            }
            else if (BallSetSearch_AICollider.InstallationOkFlg == true)
            {
                Debug.Log("判定が安定した後、検知をしてみたら置けることがわかりました。座標:" + BallSetSearch_AICollider.gameObject.transform.position);
                // Each accepted spot moves BallPosLog to SetBallPosObj, so the next probe starts
                // from there and the search walks along the aim line.
                BallSetPoint_Point4.Add(BallSetSearch_AICollider.gameObject.transform.position);//直線上に置けて角度も取れる一番優遇するところ
                BallPosLog = SetBallPosObj.transform.position;
                StayTimer = 0f;
                SetFlg3 = false;

                // After four straight-line spots, Timer is set to SearchTime. The random phase
                // then runs only one frame, because Timer then exceeds SearchTime, and the choice
                // follows.
                if (BallSetPoint_Point4.Count ==4)
                {
                    Timer = SearchTime;
                    StraightLineSetSearchEnd = true;//ややこしい処理したから終わらせて
                    BallSetSearch_AICollider.InstallationOkFlg = true;//探すの辞めた時は守れない可能性大だから安全点に配置させるー
                }
            }
            else
            {
                //置けない上に突っ込みすぎると配置出来ない処理に…

                if (BallSetPoint_Point4.Count>0)
                {
                    //ポイント4の探索まで行ったらそっちに移る
                    Timer = SearchTime;
                }
                StayTimer = 0f;
                SetFlg3 = false;
                StraightLineSetSearchEnd = true;//ややこしい処理したから終わらせて
                BallSetSearch_AICollider.InstallationOkFlg = true;//探すの辞めた時は守れない可能性大だから安全点に配置させるー

            }
        }


        // The branch also runs when Timer equals SearchTime exactly, so there is always at least
        // one frame here before the choice.
        if (Timer <= SearchTime && StraightLineSetSearchEnd == true)
        {
            Timer = Timer + Time.deltaTime;//AI配置思考時間リミット

            //！！！TOUCHの方はClampをかけていて移動可能だからここでもかけとかないと移動可能なのにＡＩ側では移動不可能な所に来てしまう
            float OutSide_X_Plus = 315f;    //上の辺を+と-で置いた時の位置  
            float OutSide_Z_Plus = 644f;     //左の辺を+と-で置いた時の位置
            float BallSize = 7f;

            Vector3 pos = LifeObj[1].transform.position;
            // Float Random.Range, so each axis offset lies within -SetBallRange to SetBallRange +
            // 1, then clamped to the same table limits as manual placement.
            pos.z = Mathf.Clamp(LifeObj[1].transform.position.z + UnityEngine.Random.Range(-SetBallRange, SetBallRange + 1), -OutSide_Z_Plus, OutSide_Z_Plus);
            //位置をセットして探す
            if (pos.z >= 610f)
            {
                OutSide_X_Plus = 271f;
                Debug.Log("Xを271に");
            }
            else if (pos.z <= -610f)
            {
                OutSide_X_Plus = 271f;
                Debug.Log("Xを271に");
            }
            else
            {
                OutSide_X_Plus = 315f;
                Debug.Log("Xを315に");
            }
            pos.x = Mathf.Clamp(LifeObj[1].transform.position.x + UnityEngine.Random.Range(-SetBallRange, SetBallRange + 1), -OutSide_X_Plus, OutSide_X_Plus);

            pos.y = BallSize;

            // While waiting, the call returns before moving the collider, so this frame's
            // candidate is discarded. The result read afterwards belongs to the spot the collider
            // already occupies.
            if (StayTimer < 0.015f)
            {
                StayTimer = StayTimer + Time.deltaTime;
                return;
            }
            else if (BallSetSearch_AICollider.InstallationOkFlg == true)
            {
                NineBall_AI.RayScan.StraightScan(BallSetSearch_AICollider.gameObject);
                if (NineBall_AI.RayScan.Obstacle == false)
                {
                    //ここまで来たら障害物無し
                    if (HoleSearchClose_MinimumRange(LifeObj[1]) != null)   //的球の位置をベースに考える
                    {
                        Vector3 BallSetDirection = NineBall_AI.RayScan.gameObject.transform.forward;
                        bool XVecBool = false;
                        bool ZVecBool = false;
                         
                        if (Target_Hole_Vec.x < 0 && BallSetDirection.x < 0 || Target_Hole_Vec.x > 0 && BallSetDirection.x > 0)
                        {
                            XVecBool = true;
                        }

                        if (Target_Hole_Vec.z < 0 && BallSetDirection.z < 0 || Target_Hole_Vec.z > 0 && BallSetDirection.z > 0)
                        {
                            ZVecBool = true;
                        }

                        if (XVecBool && ZVecBool)//もし両方一致してたとしたら許容範囲のベクトル方向内に収まっていてもおかしくないからログる
                        {
                            bool X_Judg = false;
                            bool Z_judg = false;

                            // A tolerance of 0.025 per axis. For example, a pocket x of 0.60
                            // accepts a shot-direction x from 0.575 to 0.625. If both axes fall
                            // within it the spot is graded 3, otherwise 2.
                            if (Target_Hole_Vec.x - 0.025f <= BallSetDirection.x && Target_Hole_Vec.x + 0.025f >= BallSetDirection.x)
                            {
                                X_Judg = true;
                            }

                            if (Target_Hole_Vec.z - 0.025f <= BallSetDirection.z && Target_Hole_Vec.z + 0.025f >= BallSetDirection.z)
                            {
                                Z_judg = true;                                
                            }
                            if (X_Judg && Z_judg)
                            {
                                BallSetPoint_Point3.Add(BallSetSearch_AICollider.gameObject.transform.position);
                                Debug.Log("サーチボールと的球のベクトルとポケットと的球のベクトルがほぼ同じ:3点検索");
                            }
                            else
                            {
                                BallSetPoint_Point2.Add(BallSetSearch_AICollider.gameObject.transform.position);
                                Debug.Log("サーチボールと的球のベクトルとポケットと的球のベクトルの符号が同じ:2点検索");
                            }
                        }
                        Debug.Log("穴に近いオブジェクト有り:" + HoleSearchClose_MinimumRange(LifeObj[1]).name);
                    }
                    else
                    {
                        //ここまでの処理で直線的配置可能　何も無い（マイナス移動してもボールを触れない)で配置出来てたから1点　更に検証する為にログに入れとく
                        BallSetPoint_Point1.Add(BallSetSearch_AICollider.gameObject.transform.position);
                        Debug.Log("置けてなおかつ直線で飛ばせる:1点検索");
                    }
                }
                else
                {
                    //ここまで来てるということは障害物ありだから0
                    BallSetPoint_Point0.Add(BallSetSearch_AICollider.gameObject.transform.position);//ここまででどれだけ置けるか限界値出す
                    Debug.Log("置ける:0点");
                }                
            }
            else { 
                Debug.Log("置けない:論外");
            }
 
            // The collider moves to the new random candidate only after the previous spot has been
            // graded.
            BallSetSearch_AICollider.transform.position = pos;//コライダー移動
            StayTimer = 0f;
        }
        else if (Timer >= SearchTime)//ここに入り込んでからボールをセットする処理
        {
            // Lists are tried from best (Point4) to worst (Point0). When all five are empty no
            // branch runs and this call places nothing.
            BallSetSearch_AICollider.gameObject.SetActive(false);
            //一応4点獲得出来てるから4辺から。
            if (BallSetPoint_Point4.Count > 0)
            {
                DummyWhiteBallSet_AI(BallSetPoint_Point4);
                Debug.Log("4点の配列からランダムで選択");
            }
            else if (BallSetPoint_Point3.Count > 0)
            {
                DummyWhiteBallSet_AI(BallSetPoint_Point3);
                Debug.Log("3点の配列からランダムで選択");

            }
            else if (BallSetPoint_Point2.Count > 0)
            {
                DummyWhiteBallSet_AI(BallSetPoint_Point2);
                Debug.Log("２点の配列からランダムで選択");
            }
            else if (BallSetPoint_Point1.Count > 0)
            {
                DummyWhiteBallSet_AI(BallSetPoint_Point1);
                Debug.Log("１点の配列からランダムで選択");

            }
            else if (BallSetPoint_Point0.Count > 0)

            {
                DummyWhiteBallSet_AI(BallSetPoint_Point0);
                Debug.Log("０点の配列からランダムで選択");

            }

            //最悪 球がセットされる筈
        }
    }

    /// <summary>
    /// Requires a non-empty list: the integer Random.Range has an exclusive upper bound, so it
    /// picks an index from 0 to Count - 1. The first call creates the glide target. Later calls
    /// wait for Splitemove to report arrival, then commit and reset.
    /// </summary>
    public void DummyWhiteBallSet_AI(List<Vector3> BallSetPoint_Point )
    {
        //終わったら配列の中身ジェネレーターとかかかして終わらせとかないとバグる
        if (SetComplete == false)
        {
            var Target = new GameObject("InstantTarget");
            //回数分分かれている処理だから終わったら終わったらClearを呼ぶ
            Target.transform.position = BallSetPoint_Point[UnityEngine.Random.Range(0, BallSetPoint_Point.Count)];
            WhiteBallDummy.GetComponent<Splitemove>().enabled = true;
            WhiteBallDummy.GetComponent<Splitemove>().target = Target;
            SetComplete = true;
        }       

        //移動が終わっていたら配置する
        if (WhiteBallDummy.GetComponent<Splitemove>().ArrivalFlg)
        {
            BallReInstallationButtonOn();
            //もろもろのリセット処理と終わり管理
            WhiteBallRelocation_AI_Reset();

        }
    }

    /// <summary>
    /// Clears all AI placement state so the next placement starts with the straight-line phase and
    /// empty lists. The temporary target is found by its name, "InstantTarget", and destroyed.
    /// </summary>
    public void WhiteBallRelocation_AI_Reset()
    {
        //配置が終わったことを見せる用に動操作を見せた物をリセットさせた
        WhiteBallDummy.GetComponent<Splitemove>().enabled = false;
        WhiteBallDummy.GetComponent<Splitemove>().ArrivalFlg = false;
        GameObject.Destroy(GameObject.Find("InstantTarget"));//ダミー移動の際に作ったターゲットを消去
        BallSetSearch_AICollider.gameObject.SetActive(false);//配置満足出来る物のコライダーを親の中に入れてしまう
        SetComplete = false;
        InitialSettingEnd = false;
        StraightLineSetSearchEnd = false;
        BallSetPoint_Point0.Clear();//これクリアしないとエラーになる
        BallSetPoint_Point1.Clear();//これクリアしないとエラーになる
        BallSetPoint_Point2.Clear();//これクリアしないとエラーになる
        BallSetPoint_Point3.Clear();//これクリアしないとエラーになる
        BallSetPoint_Point4.Clear();//これクリアしないとエラーになる
        BallSetSearch_AICollider.InstallationOkFlg = true;
        Timer = 0;
    }

    /// <summary>
    /// Returns a pocket within SetBallRange of the ball, or null if none is in range. Because the
    /// loop runs from the last index down, the in-range pocket with the lowest index wins, not the
    /// nearest. For example, if pocket 5 is at 100 and pocket 2 at 200 with range 250, pocket 2 is
    /// returned. HoleDistance ends holding the distance to pocket 0.
    /// </summary>
    public GameObject HoleSearchClose_MinimumRange(GameObject Ball)
    {
        GameObject CloseObj=null;

        //穴ごとに距離を測って範囲内の穴を返す処理
        for (int i = HoleAnchor.Length - 1; i >= 0; i--)
        {
            Debug.Log("HoleAnchorLen:"+i);
            HoleDistance = Vector3.Distance(HoleAnchor[i].transform.position, Ball.transform.position);
            if (HoleDistance <= SetBallRange)
            {
                Debug.Log("HoleDistance:" + HoleDistance);
                Target_Hole_Vec = (HoleAnchor[i].transform.position - Ball.transform.position).normalized;
                CloseObj = HoleAnchor[i];
            }
        }

        return CloseObj;
    }

    /// <summary>
    /// Returns the nearest pocket and sets Target_Hole_Vec toward it. The running minimum is seeded
    /// from the first pocket checked. Ties go to the lower index because of the &lt;= test.
    /// </summary>
    public GameObject HoleSearchClose_AllRange(GameObject Ball)
    {
        GameObject CloseObj=null;
        //穴の各距離を測って一番近い穴を返す処理
        for (int i = HoleAnchor.Length - 1; i >= 0; i--)
        {
            
            float Distance = Vector3.Distance(HoleAnchor[i].transform.position, Ball.transform.position);
            if (InitialLogSet==false)//初期値が０だからそこよりも大きい数字で上書きしちゃう
            {
                HoleDistanceLog = Distance;
                InitialLogSet = true;
            }

            if (Distance<= HoleDistanceLog)
            {
                Target_Hole_Vec = (HoleAnchor[i].transform.position - Ball.transform.position).normalized;
                CloseObj = HoleAnchor[i];
               
                HoleDistanceLog = Distance;   
            }
            // Clearing this at the end makes the next call reseed instead of reusing this call's
            // minimum.
            if (i ==　0)
            {
                InitialLogSet = false;
            }
        }
        return CloseObj;
    }

    /// <summary>
    /// Fills SortHoleAnchor nearest first. It sorts the six distances, then places each pocket by
    /// exact match of its recomputed distance, which is identical because the inputs are the same.
    /// If two pockets are at equal distance, both match the first equal slot, and the following
    /// slot keeps whatever it held before.
    /// </summary>
    public void HoleSort(GameObject Ball)
    {
        for (int i = HoleAnchor.Length - 1; i >= 0; i--)
        {

            DistanceArray[i] = Vector3.Distance(HoleAnchor[i].transform.position, Ball.transform.position);

        }

        //配列の要素番号をDistanceArrayを基準に距離の小さい順に並び替えます
        Array.Sort(DistanceArray);

        for (int i = DistanceArray.Length - 1; i >= 0; i--)
        {
            float Distance = Vector3.Distance(HoleAnchor[i].transform.position, Ball.transform.position);
            if (Distance == DistanceArray[0])
            {
                SortHoleAnchor[0] = HoleAnchor[i];
            }
            else if ( Distance== DistanceArray[1])
            {
                SortHoleAnchor[1] = HoleAnchor[i];
            }else if (Distance== DistanceArray[2])
            {
                SortHoleAnchor[2] = HoleAnchor[i];
            }else if (Distance == DistanceArray[3])
            {
                SortHoleAnchor[3] = HoleAnchor[i];
            }else if (Distance ==DistanceArray[4])
            {
                SortHoleAnchor[4] = HoleAnchor[i];
            }else  if (Distance== DistanceArray[5])
            {
                SortHoleAnchor[5] = HoleAnchor[i];
            }
            
        }
    }





    /// <summary>
    /// false dims the button and the cursor to half alpha and stops CursorAch. true makes the
    /// button opaque and restarts CursorAch but leaves the cursor alpha unchanged.
    /// </summary>
    public void OKButtonActive(bool ActiveFlg)
    {
        switch (ActiveFlg)
        {
            case false:                           
                    OKButton_Cursor.color = new Color(OKButton_Cursor.color.r, OKButton_Cursor.color.g, OKButton_Cursor.color.b, 0.5f);
                    OKButton_Button.color = new Color(1, 1, 1, 0.5f);
                    CursorAch.enabled = false;
            break;

         
            case true:
                    OKButton_Button.color = new Color(1, 1, 1, 1);
                    CursorAch.enabled = true;
            break;
        }

    }

    //手動による白球のリインストール
    public void BallReInstallationButtonOn()
    {


        // Commits the placement: the real cue ball is moved to the dummy's position at rest, shot
        // input and the aim guides come back, and the rules state is rewound.
        Debug.Log("白球を配置せよ");

        OKButton_Cursor.color = new Color(OKButton_Cursor.color.r, OKButton_Cursor.color.g, OKButton_Cursor.color.b, 0f);
        OKButton_Button.color = new Color(1f, 1f, 1f, 0f);
        // Returning TouchCnt to 0 makes the next manual placement show the dialog again.
        TouchCnt = 0;
        BallSetTimer_Default = 0f;
        BallSetTimer_BallSet = 0f;
        Dialog.SetActive(false);
        BallTouchManager.enabled = true;

        //白玉関連の非表示等処理
        BallObj[0].GetComponent<Rigidbody>().angularVelocity = new Vector3(0f, 0f, 0f);
        BallObj[0].GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f); 
        // The dummy's position must be read before it is sent back to DummyObjStartPosLog below.
        // Both the cue ball and the shadow take it from there.
        BallObj[0].transform.position = WhiteBallDummy.transform.position;
        BallManager[0].LifeFlg = true;
        BallManager[0].StopBall = true;
        WhiteBallDummy.SetActive(false);
        BallObj[0].transform.localEulerAngles = new Vector3(270, 0, 0);
        BallObj[0].SetActive(true);
        WhiteBallShadow.transform.position = WhiteBallDummy.transform.position;
        WhiteBallShadow.SetActive(true);
        arrow.SetActive(true);
        GuidLine.SetActive(true);
        WhiteBallDummy.transform.position = DummyObjStartPosLog;

        switch (GameTypeNumber)                                               //　ゲーム数によって出力する値が異なる処理を設定
        {
            case 0:  //NineBallの場合9玉が存在しなかったらやり直せないゲームにするか
                // In nine-ball, only EventState is reset when the 9 ball is gone. While it is
                // live, GameState is also set to 1.
                if (!BallManager[9].LifeFlg)
                {         //存在しない処理
                    NineBallRules.EventState = 0;
                }
                else//新しいゲームの起動
                {
                    NineBallRules.GameState = 1;
                    NineBallRules.EventState = 0;
                }
                break;

            case 1:   //ワンポケットの場合
                OnePocketRules.GameState = 0;
                OnePocketRules.EventState = 0;
                break;
        }
    }

    /// <summary>
    /// Puts the live balls to sleep in list order but stops at the first one flagged holeOn. For
    /// example, if LifeObj[3] is holeOn, entries 0 to 2 are slept and the rest are left awake.
    /// </summary>
    private void RigitStopper()
    {
        if (LifeObj.Count < 1)
        {
            return;                                               //リストオブジェクトが0以下ならここで戻す
        }
        for (int LifeCnt = 0; LifeCnt < LifeObj.Count; LifeCnt++)
        {
            if (LifeObj[LifeCnt].GetComponent<BallManager>().holeOn)//リストの中を
            {
                return;                                                //ホールに入っている球がLifeObjに残っているならここで終わらせます
            }
            LifeObj[LifeCnt].GetComponent<Rigidbody>().Sleep();                   //止まっている球をスリープさせる
        }
    }

    /// <summary>
    /// Brings back the cue ball where it already is: motion and drag are zeroed and the dummy is
    /// hidden. Unlike BallReInstallationButtonOn, it does not move the cue ball, restore input or
    /// touch the rules state.
    /// </summary>
    public void WhiteBallPlacementQuickReset()
    {
        BallObj[0].GetComponent<Rigidbody>().angularVelocity = new Vector3(0f, 0f, 0f);
        BallObj[0].GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
        BallObj[0].GetComponent<Rigidbody>().drag = 0f;
        BallManager[0].LifeFlg = true;
        BallManager[0].StopBall = true;
        WhiteBallDummy.SetActive(false);
        BallObj[0].SetActive(true);
        WhiteBallShadow.SetActive(true);
        arrow.SetActive(true);
        GuidLine.SetActive(true);
        WhiteBallDummy.transform.position = DummyObjStartPosLog;
    }

    /// <summary>
    /// Balls 1 to 9 are lightened while ShotNumber is 1 or less; balls 10 to 15 are never changed.
    /// At ShotNumber 2 the normal mass is restored once, with BallMassNormalSet preventing repeats.
    /// </summary>
    public void FirstSchottSet()
    {
        if (BallTouchManager.ShotNumber <= 1)
        {
            for(int i = 1; i<= 9; i++)
            {
                BallObj[i].GetComponent<Rigidbody>().mass = BallMass - MinusMass;
            }
        }else if(!BallMassNormalSet　&& BallTouchManager.ShotNumber == 2)
        {
            for (int i = 1; i <= 9; i++)
            {
                BallObj[i].GetComponent<Rigidbody>().mass = BallMass;
            }
            BallMassNormalSet = true;

        }
    }

}
