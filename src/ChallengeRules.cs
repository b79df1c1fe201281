/*
 * Judges a challenge shot against the rule chosen by JudgeType and moves ChallengeProduction to
 * clear (5) or failure (6). Update watches for instant failures (black ball touched, white ball
 * lost, a ball in the wrong pocket under rule 4) and calls Judgement when ChallengeMaster's shot
 * flags allow it. Judgement tallies pocketed red balls on one frame and decides on the next. While
 * shots remain and the goal is not met, it calls ReShot, which resets the tallies and blocks
 * judging until the next launch re-arms it. On a clear it records progress through SaveLoad.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChallengeRules : MonoBehaviour
{
    public int MaxShotNumber = 1;               // ルール00000：ショットできる回数は？
    public int RedBallSpecifiedNumber = 1;      //指定個数
    //------------------------------
    //0;execute 実行
    //1.judgment 判定
    //2.end 終了
    public ChallengeMaster ChallengeMaster;
    public int SelectPoketNum = -1;             // ルール04：0入れ、1中入れ、2返し入れ
    public int JudgeType;                       // ルールの種類　0：決められた個数以上赤玉を入れる,1：決められた個数赤玉を入れる,4：決められたポケットに赤玉を入れる,5：決められた順に赤玉を入れる
    public bool PositionReset;
    public bool PocketInSpecifiedNumber = false;

    public List<GameObject> DedBallOrder;//ルール05：決められた順に玉を入れろ（判定用）
    private Vector3 WhiteBallStartPos;                  //リセットポジション
    public BallTouchManager BallTouchManager;
    private bool StadiumOutside = false;

    private int RedBallCnt = 0;
    private int DeadRedBallCnt = 0;

    public ChallengeProduction ChallengeProduction;

    /// <summary>
    /// Starting world positions of every ball in ChallengeMaster.BallObj, in the same order,
    /// captured once in Start.
    /// </summary>
    public Vector3[] BallCoordinate;

    public ResultFade ReseFade;

    //初期設定
    private void Start()
    {
        BallCoordinate = new Vector3[ChallengeMaster.BallObj.Count];

        ChallengeMaster.BlackBallHit = false;//黒球に触れていない
        for (int i = 0; i < ChallengeMaster.BallObj.Count; i++)
        {
            BallCoordinate[i] = ChallengeMaster.BallObj[i].transform.position;

        }
        // Without PocketInSpecifiedNumber the red count is every ball whose name equals the
        // RedBall object's name; with it, the count is taken from RedBallSpecifiedNumber.
        if (PocketInSpecifiedNumber == false)
        {
            foreach (GameObject tempObj in ChallengeMaster.BallObj)
            {

                if (tempObj.name == ChallengeMaster.RedBall.name)
                {

                    RedBallCnt++;
                }
            }
            
        }
        else if(PocketInSpecifiedNumber==true)
        {
            RedBallCnt = RedBallSpecifiedNumber;
        }
        // Index 0 of BallObj is taken as the white ball, as BallManager[0] is in Update; ReShot
        // returns the ball to this position.
        WhiteBallStartPos = ChallengeMaster.BallObj[0].transform.position;//白球のスタート位置をgetする処理

    }

    /// <summary>
    /// 0 tally, 1 decide, 2 done; ReShot and the re-arm in Update set it back to 0.
    /// </summary>
    public int JudgementState;

    /// <summary>
    /// Set by Reset; once true, Update no longer calls Judgement.
    /// </summary>
    public bool ResetRun;

    /// <summary>
    /// Checks each pocketed ball against the next expected entry of DedBallOrder: a match is
    /// appended to DedBallOrderBall and advances OrderBallNum, and any other ball fails the
    /// challenge at once. E.g. with order [A, B, C], dropping A then C fails on C. ReShot clears
    /// neither OrderBallNum nor DedBallOrderBall, so progress through the order carries across
    /// shots.
    /// </summary>
    public void DedBallSet(GameObject Obj)
    {
        //落ちてきた玉が決められた順番通りか判定
        if (Obj == DedBallOrder[OrderBallNum])
        {
            DedBallOrderBall.Add(Obj);
            OrderBallNum++;
        }
        else
        {
            ChallengeProduction.TouchManager.SetActive(false);//タッチ判定を停止
            ChallengeProduction.GameState = 6;
            Debug.Log("順番に落ちなかった!!ゲームオーバー");
        }
    }
    private int SelectPoketInBallNum = 0;
    public List<GameObject> DedBallOrderBall;
    //判定処理。球が停止してから実行
    public OrederBallEffect OrderEffect;
    int OrderBallNum;
    private void Update()
    {
        // Nothing runs while ChallengeMaster reports the retry button; once the game is in clear
        // or failure, the further checks stop.
        if (!ChallengeMaster.RetryButtonOn)
        {

            int StateTemp = ChallengeProduction.GameState;
            if (StateTemp == 5|| StateTemp == 6)
            {
                return;
            }
            // Re-arm: after JudgmentStopFlg has been set, judging resumes only when ShotFlg is
            // clear and the touch manager reports a real launch, which also resets JudgementState
            // to 0.
            if(JudgmentStopFlg && !ChallengeMaster.ShotFlg && ChallengeMaster.BallTouchManager.RealLaunchTiming)
            {
                JudgementState = 0;
                JudgmentStopFlg = false;
            }
            if (ChallengeMaster.BlackBallHit == false)
            {
                
            }
            else if(ChallengeMaster.BlackBallHit == true)
            {
                ChallengeProduction.TouchManager.SetActive(false);//タッチ判定を停止
                ChallengeProduction.GameState = 6;
                Debug.Log("黒球に触れてしまった!!ゲームオーバー");
            }
            // Losing the white ball fails the game only while judging has not finished
            // (JudgementState other than 2).
            if (ChallengeMaster.BallManager[0].LifeFlg == false && JudgementState!=2)
            {
                                
                ChallengeProduction.TouchManager.SetActive(false);//タッチ判定を停止
                ChallengeProduction.GameState = 6;
                Debug.Log("白球が落ちてしまった!!ゲームオーバー");
                

            }
            // Rule 4: any non-white ball (index 1 onward) that is lost without SelectPoketInFlag
            // fails the game immediately, before Judgement tallies.
            if (JudgeType == 4)
            {
                for(int i=1;i< ChallengeMaster.BallManager.Count; i++)
                {
                    if(ChallengeMaster.BallManager[i].LifeFlg==false && JudgementState != 2)
                    {
                        if(ChallengeMaster.BallManager[i].SelectPoketInFlag==false)
                        {
                            ChallengeProduction.TouchManager.SetActive(false);//タッチ判定を停止
                            ChallengeProduction.GameState = 6;
                            Debug.Log("違うポケットに落ちてしまった!!ゲームオーバー");
                        }
                    }
                }
            }

            // Judgement is called once per frame while ShotFlg is set, no new shot chance is
            // pending, judging is armed and no reset is under way; it needs two calls to get from
            // tally to decision.
            if (ChallengeMaster.ShotFlg && !ChallengeMaster.ShotChanceFlg && !JudgmentStopFlg&& ResetRun==false)
            {
                Judgement();
            }

        }

    }
    /// <summary>
    /// Starts true, so no judging happens until the first launch re-arms it in Update.
    /// </summary>
    public bool JudgmentStopFlg = true;

    public void Judgement()
    {
        int Num = SaveLoad.data.tempData.selectedStage;
        switch (JudgementState)
        {
            // Tally: counts red balls (matched by name) that went in legally, flags any that went
            // out illegally, and counts the reds that entered the selected pocket.
            case 0:
                
                //落ちたか判定
                for (int i = 0; i < ChallengeMaster.BallObj.Count; i++)
                {
                    if(ChallengeMaster.BallObj[i].name== ChallengeMaster.RedBall.name)
                    {
                        if (ChallengeMaster.BallManager[i].legalPocketIn)
                        {
                            DeadRedBallCnt++;
                        }
                        else if (ChallengeMaster.BallManager[i].illegalPocketIn)
                        {
                            StadiumOutside = true;
                        }

                        if (ChallengeMaster.BallManager[i].SelectPoketIn)
                        {
                            SelectPoketInBallNum++;
                        }
                    }
                }
                Debug.Log("DedBall" + DeadRedBallCnt + "指定ポケットイン"+ SelectPoketInBallNum);
                //実行→判定
                JudgementState = 1;

                break;

            case 1:
                

                // An illegal pocket fails the shot at once; the rule check does not run.
                if (StadiumOutside)
                {
                    ChallengeProduction.TouchManager.SetActive(false);//タッチ判定を停止
                    ChallengeProduction.GameState = 6;
                    Debug.Log("全て落とせなかった（ゲームオーバー）");
                    JudgementState = 2;
                    break;
                }

                // Answer stays false unless the rule's condition is met; a false Answer that does
                // not lead to a reshot ends in failure below.
                bool Answer = false;
                switch (JudgeType)
                {
                    //ルール00の判定内容
                    case 0:
                        Debug.Log("ルール00:決められた個数以上赤玉を入れろの判定中");

                        Debug.Log(RedBallSpecifiedNumber + "個以上落とす" + DeadRedBallCnt + "個落とした");
                        // Rule 0 example: 2 required, MaxShotNumber 3. While ShotNumber is below 3
                        // and fewer than 2 are down, ReShot runs. Once ShotNumber reaches 3 with
                        // only 1 down, Answer stays false and the challenge fails.
                        if (DeadRedBallCnt >= RedBallSpecifiedNumber)
                        {
                            Answer = true;   
                        }
                        
                        if(MaxShotNumber> ChallengeMaster.BallTouchManager.ShotNumber && DeadRedBallCnt < RedBallSpecifiedNumber)
                        {
                            ReShot();
                            return;
                        }
                        break;

                    //ルール01の判定内容
                    case 1:
                        Debug.Log("ルール01:決められた個数赤玉を入れろの判定中");
                        Debug.Log(RedBallSpecifiedNumber + "個だけ落とす" + DeadRedBallCnt + "個落とした");
                        // Rule 1 needs an exact count: with 2 required, potting 3 is neither equal
                        // to the target nor below it, so the challenge fails without a reshot.
                        if (DeadRedBallCnt == RedBallSpecifiedNumber)
                        {
                            Answer = true;
                        }

                        if (MaxShotNumber > ChallengeMaster.BallTouchManager.ShotNumber && DeadRedBallCnt < RedBallSpecifiedNumber)
                        {
                                    ReShot();
                                    return;
                        }
                        break;
                    //ルール04の判定内容
                    case 4:
                        Debug.Log("ルール04:決められたポケットに赤玉を入れろの判定中");



                        // Rule 4 credits nothing unless every legally potted red went into the
                        // selected pocket; e.g. 2 potted with 1 in that pocket leaves Answer false
                        // and skips the reshot check, so the challenge fails.
                        if (DeadRedBallCnt== SelectPoketInBallNum)
                        {

                            if (SelectPoketInBallNum == RedBallSpecifiedNumber)
                            {
                                Answer = true;
                            }
                            if (MaxShotNumber > ChallengeMaster.BallTouchManager.ShotNumber && SelectPoketInBallNum < RedBallSpecifiedNumber)
                            {

                                ReShot();
                                return;
                            }
                        }
                        break;


                    //ルール05の判定内容
                    case 5:
                        Debug.Log("ルール05:決められた順にポケットに赤玉を入れろの判定中");

                        //判定！

                        int CC = 0;
                        //最適なのはリストの順番に玉が落ちた時
                        for (int i = 0; i < DedBallOrderBall.Count; i++)
                        {
                            if (DedBallOrder[i] == DedBallOrderBall[i])
                            {
                                CC++;
                            }
                            else
                            {

                                CC = -1;
                                Debug.Log("違う玉が先に落ちました");
                            }
                        }

                        //順番が正しい場合
                        if (CC == DedBallOrder.Count)
                        {

                            Answer = true;
                        }

                        
                        if(CC !=-1)
                        {
                            // Temp is how many ordered balls remain: 0 hides the order effect, 1
                            // anchors the next expected ball, and 2 or more anchor the next two.
                            // E.g. an order of 3 with 1 potted gives CC 1 and Temp 2, anchoring
                            // DedBallOrder[1] and DedBallOrder[2].
                            int Temp = DedBallOrder.Count - CC;

                            switch (Temp)
                            {
                                case 0:
                                    OrderEffect.ActiveChenge(false);
                                    break;
                                case 1:

                                    OrderEffect.SetAnchor(0, DedBallOrder[CC]);

                                    OrderEffect.CheckOut(1);
                                    break;
                                default:
                                    OrderEffect.SetAnchor(0, DedBallOrder[CC]);
                                    OrderEffect.SetAnchor(1, DedBallOrder[CC+1]);
                                    break;

                            }
                            if (MaxShotNumber > ChallengeMaster.BallTouchManager.ShotNumber && CC < DedBallOrder.Count)
                            {
                                ReShot();
                                return;
                            }

                        }

                        break;

                }

                //クリア処理
                if (Answer)
                {
                    ChallengeProduction.TouchManager.SetActive(false);//タッチ判定を停止
                    ChallengeProduction.GameState = 5;

                    // selectedStage is 1-based, so stage 1 sets stageClearFlag[0]; the flag is
                    // saved before the next-button decision is made.
                    int SelectedStage = SaveLoad.data.tempData.selectedStage - 1;
                    SaveLoad.data.stageData.stageClearFlag[SelectedStage] = true;
                    SaveLoad.Save();
                    // Next plays the following stage if there is one and its area (nine stages each) is released.
                    int NextArrayNum = SaveLoad.data.tempData.selectedArrayNum + 1;
                    // E.g. selectedArrayNum 8 gives NextArrayNum 9, which needs
                    // areaReleaseFlag[1]. The && stops areaReleaseFlag from being indexed when
                    // NextArrayNum is past the last stage, and in that case Next stays off.
                    SaveLoad.data.tempData.nextButton = NextArrayNum < SaveLoad.data.stageData.stageClearFlag.Length && SaveLoad.data.stageData.areaReleaseFlag[NextArrayNum / 9];
                    Debug.Log("全て落とせた(クリア)");
                }
                else
                {
                    ChallengeProduction.TouchManager.SetActive(false);//タッチ判定を停止
                    ChallengeProduction.GameState = 6;
                    Debug.Log("全て落とせなかった（ゲームオーバー）");


                }

                JudgementState = 2;
                break;

            case 2:
                break;
        }

    }

    /// <summary>
    /// Prepares another shot in the same challenge. Clearing RealLaunchTiming and setting
    /// JudgmentStopFlg and ShotChanceFlg keep Judgement from running until the next real launch.
    /// The white ball is stopped and returned to its start only when PositionReset is set.
    /// </summary>
    public void ReShot()
    {
        Debug.Log("ChallengeRules:ReShot()");

        ChallengeMaster.BallTouchManager.RealLaunchTiming = false;


        if (PositionReset)
        {
            ChallengeMaster.BallObj[0].rigidbody.velocity = Vector3.zero;
            ChallengeMaster.BallObj[0].rigidbody.angularVelocity = Vector3.zero;

            ChallengeMaster.BallObj[0].transform.position = WhiteBallStartPos;
        }

        JudgementState = 0;                         //状態遷移テーブル用変数
        DeadRedBallCnt = 0;                         //落ちた赤球の数
        SelectPoketInBallNum = 0;                   //指定ポケットに入った赤球の数
        JudgmentStopFlg = true;
        ChallengeMaster.ShotChanceFlg = true;

    }


    /// <summary>
    /// Blocks further judging and reloads the challenge scene; the load call returns, so the
    /// PlayerPrefs write after it still runs.
    /// </summary>
    public void Reset()
    {

        Debug.Log("ChallengeRules:Reset()");
        ResetRun = true;
        


        Application.LoadLevel("challenge");

        PlayerPrefs.SetInt("DirectorSkip", 1);
        return; 

    }
}
