/*
 * Runs the challenge scene's presentation as a per-frame state machine on GameState. The steps
 * are: intro background and mode setup, a rule window opened and then closed by a tap, the start
 * animation, play, and then a fade into the result window for clear (5) or failure (6). Gameplay
 * components stay disabled from Start until state 4 switches them on, and states 5 and 6 are set
 * from outside this class by ChallengeRules. Each frame, ButtonActive first sets the three
 * UIButton entries from the state, the pause flag, the shot flag and the gyro window flags.
 * Sub-state ints (WindowAnimEnd, StartAnimState, ResultState, ResultFadeState) and one-shot bools
 * make each animation start once and then be polled until it completes.
 */
using UnityEngine;

public class ChallengeProduction : MonoBehaviour
{
    //ゲーム演出用処理
    public SettingChallengeMode SettingChallengeMode;

    /// <summary>
    /// Copied from the saved temp data on every frame of state 0; when true, state 1 jumps straight
    /// to play and clears the saved flag, so the skip applies to this entry only.
    /// </summary>
    private bool DirectorSkip;

    //ゲームのステート管理変数　0 最初　1 ウィンドウの演出 2 ウィンドウが表示された状態 3 ゲーム演出 4 ゲーム開始 5 クリア 6 失敗
    public int GameState;

    //ウィンドウ開きアニメ終了　0 終了していない　1 終了
    public int WindowAnimEnd;

    //スタートアニメ演出管理　0 初期化　1 スタートアニメ演出中
    public int StartAnimState;

    //スタートアニメ演出
    public MultipleAchAnim GameStertAnim;

    //タッチマネージャー
    public GameObject TouchManager;

    //ルール表示用UI
    public GameObject ChallengeRule;

    //ルールの拡大
    public ResizeAnimation ResizeAnimation;

    //リザルト演出管理　0 演出開始　1 演出終了
    public int ResultState;

    //フェイドアウト演出
    public ResultFade ResultFade;

    //フェイドアウト演出管理　0 演出開始　1 演出終了
    public int ResultFadeState;

    //クリア演出
    public WindowRoteReSize ResultWindowResize;
    public GameObject ClearText;
    public GameObject Failure;
    public GameObject Buck;

    public ChallengeMaster ChallengeMaster;

    public ChallengeRules ChallengeRules;

    public ArrowRote ArrowRote;
    public ButtonSpriteChange GyroControlButton_ButtonSpriteChange;
    public Splitemove GyroControlWindowMove_Splitemove;
    /// <summary>
    /// Indexed 0 to 2 by ButtonActive, so the array needs at least three entries; which on-screen
    /// button each index is depends on how the scene fills it.
    /// </summary>
    public tk2dButton[] UIButton;
    public bool ResetButtonOn;

    public ChallengeResultWindowAnimMaster ChallengeResultWindowAnimMaster;

    public GameObject ResultWindowUI;

    public Pausable pausable;

    public ResultFade MissionBg;
    /// <summary>
    /// One-shot guard so MissionBg.Initialization(1, 0.7f) runs only on the first frame of state 4.
    /// </summary>
    bool FadeBgRelease;
    [SerializeField]MeshRenderer biriyadoBall_00_JumpBallDamy_Renderer;

    /// <summary>
    /// Indexed in Start by the saved WhiteBallDesign number, so it needs one material for each
    /// design number that can be saved.
    /// </summary>
    [SerializeField]
    Material[] WhiteBallTextures;

    //ゲーム演出開始用ボタン用変数
    public bool NextButttonInput;
    /// <summary>
    /// One-shot guard so MissionBg.Initialization(0, 0.0f) runs only on the first frame of state 0.
    /// </summary>
    bool MissionBgAchAnimSet;
    private void Start()
    {
        //新アイモバイル処理
        AdManager.Instance.RefreshNativeAd(0);
        // With a reservation pending, the next-step input stays locked until NativeLoadStart calls
        // GameStart back; otherwise this method leaves NextButttonInput as it is.
        if (NativeAdManager.mIsReservation == true)
        {
            AdManager.Instance.ShowNativeAd(1, true);
            Debug.Log("NativeLoadStart");
            AdManager.Instance.NativeLoadStart(GameStart);
            NextButttonInput = true;
        }
        else
        {
            AdManager.Instance.RefreshNativeAd(1);
        }

        // BGM再生処理
        if (PlayerPrefs.GetInt("challengeBGM_InitialSetting", 0) == 0)
        {
            // First run: plays track 0 and stores both the track number and the setup marker, so
            // every later load takes the rotation branch below.
            SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("Billiards9_BGM_Mission_" + 0.ToString(), true);
            PlayerPrefs.SetInt("challengeBGM_No", 0);
            PlayerPrefs.SetInt("challengeBGM_InitialSetting", 1);
        }
        else
        {
            int BgmNo = PlayerPrefs.GetInt("challengeBGM_No", 0);

            // Advances the stored track number and wraps after 2, so successive loads play 0, 1,
            // 2, 0 and so on; e.g. stored 2 plays track 0 and stores 0.
            if (BgmNo >= 2)
            {
                BgmNo = 0;
            }
            else
            {
                BgmNo++;
            }



            SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("Billiards9_BGM_Mission_" + BgmNo.ToString(), true);
            PlayerPrefs.SetInt("challengeBGM_No", BgmNo);

        }


        // The saved design number is used directly as the index into WhiteBallTextures to choose
        // the white ball's material.
        int WhiteBallDesignNum = PlayerPrefs.GetInt("WhiteBallDesign", 0);
        biriyadoBall_00_JumpBallDamy_Renderer.material = WhiteBallTextures[WhiteBallDesignNum];


        // Play-time components stay off through the intro states; state 4 in Update switches each
        // of them back on.
        ChallengeMaster.enabled = false;
        ChallengeRules.enabled = false;
        ArrowRote.enabled = false;
        TouchManager.SetActive(false);
        ChallengeRule.SetActive(false);

        // Wrapped in try/catch so the scene still starts when no ad manager instance is present;
        // the catch only logs and carries on.
        try
        {
            AdManager.Instance.ShowRectangle(false);
            AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
        }
        catch
        {
            Debug.Log("このシーンから再生してますのでアイモバイルマネージャーがありません");
        }

        
    }

    //aimobile AdManager：　ネイティブ広告をロードしたらボタンを押せる
    public void GameStart()
    {
        //ゲーム演出開始用ボタン用変数
        NextButttonInput = false;
    }
    private void Update()
    {
        // Buttons are set from GameState before the switch below can change it, so they follow a
        // state change one frame later.
        ButtonActive(GameState);
        switch (GameState)
        {
            case 0:
                {
                    // MissionBg is initialized only on the first frame of state 0; without the
                    // guard it would restart every frame.
                    if(!MissionBgAchAnimSet)
                    {
                        MissionBg.Initialization(0, 0.0f);
                        MissionBgAchAnimSet = true;
                    }

                    //タイムスキップするかどうかの判定
                    DirectorSkip = SaveLoad.data.tempData.productionSkip;

                    // SettingChallengeMode.Initialization is called on each frame of state 0 until
                    // it reports ProcessingCompletion.
                    if (!SettingChallengeMode.ProcessingCompletion)
                    {
                        SettingChallengeMode.Initialization();
                    }
                    // Leaving state 0 depends only on NextButttonInput, not on the mode setup
                    // above reporting completion.
                    if (!NextButttonInput)
                    {
                        GameState = 1;
                    }
                    break;
                }
            case 1:
                {
                    //タイムスキップ処理
                    if (DirectorSkip == true)
                    {
                        // Clearing the saved flag limits the skip to this entry; states 1 to 3 are
                        // bypassed, and state 4 switches on the play components by itself.
                        SaveLoad.data.tempData.productionSkip = false;
                        GameState = 4;
                    }
                    else
                    {
                        TouchManager.SetActive(false);
                        ChallengeRule.SetActive(false);
                        // ResizeState 1 asks ResizeAnimation to open the rule window; it is set
                        // every frame until AminEnd reports the animation finished.
                        ResizeAnimation.ResizeState = 1;
                        if (ResizeAnimation.AminEnd)
                        {
                            GameState = 2;
                        }
                    }


                    break;
                }
            case 2:
                {
                    TouchManager.SetActive(false);
                    ChallengeRule.SetActive(false);

                    switch (WindowAnimEnd)
                    {
                        case 0:
                            {
                                // AminEnd is still true from the opening animation; holding it
                                // false here lets case 1 detect the end of the closing animation
                                // rather than the old value.
                                ResizeAnimation.AminEnd = false;
                                // A release of mouse button 0 starts the closing animation
                                // (ResizeState 2) and moves on to wait for it.
                                if (Input.GetMouseButtonUp(0))
                                {
                                    ResizeAnimation.ResizeState = 2;
                                    WindowAnimEnd = 1;
                                }
                                break;
                            }
                        case 1:
                            {
                                if (ResizeAnimation.AminEnd)
                                {
                                    GameState = 3;
                                }
                                break;
                            }
                    }
                    break;

                }
            case 3:
                {
                    switch (StartAnimState)
                    {
                        case 0:
                            {
                                // The start animation is initialized once, then polled; touch
                                // input is switched on only after it reports completion.
                                GameStertAnim.Initialization();
                                StartAnimState = 1;
                                break;
                            }
                        case 1:
                            {
                                if (GameStertAnim.ProcessingCompletion)
                                {
                                    TouchManager.SetActive(true);
                                    GameState = 4;
                                }
                                break;
                            }
                    }
                    break;

                }
            case 4:
                {
                    if(!FadeBgRelease)
                    {
                        MissionBg.Initialization(1, 0.7f);
                        FadeBgRelease = true;
                    }

                    // Each play component is switched on only if it is off, so the first frame of
                    // state 4 starts them and later frames leave them running.
                    if (!ChallengeMaster.enabled)
                    {
                        ChallengeMaster.enabled = true;
                    }
                    if (!ChallengeRules.enabled)
                    {
                        ChallengeRules.enabled = true;
                    }
                    if (!ArrowRote.enabled)
                    {
                        ArrowRote.enabled = true;
                    }
                    if (!ChallengeRule.activeSelf)
                    {
                        ChallengeRule.SetActive(true);
                    }
                    // Touch input runs only while the gyro control button is off and its window
                    // has arrived (ArrivalFlg); e.g. with the gyro button on, TouchManager stays
                    // off whatever the window is doing.
                    if (!GyroControlButton_ButtonSpriteChange.ButtonOnFlg && GyroControlWindowMove_Splitemove.ArrivalFlg)
                    {
                        TouchManager.SetActive(true);
                    }
                    else
                    {
                        TouchManager.SetActive(false);
                    }
                        break;
                }
            case 5:
                {
                    // While the ball control UI window reports position state 1, MoveChange is
                    // called on it each frame of state 5.
                    if(SettingChallengeMode.BallControlUIMaster.WindowPosState == 1)
                    {
                        SettingChallengeMode.BallControlUIMaster.MoveChange();
                    }

                        ArrowRote.enabled = false;
                        TouchManager.SetActive(false);
                        // ResultState 0 runs the fade (start once, then poll
                        // ProcessingCompletion); ResultState 1 shows the result window and remains
                        // there.
                        switch (ResultState)
                        {
                            case 0:
                                {
                                    switch (ResultFadeState)
                                    {
                                        case 0:
                                            {
                                                ResultFade.Initialization(0, 0.0f);
                                                ResultFadeState = 1;
                                                break;
                                            }
                                        case 1:
                                            {
                                                if (ResultFade.ProcessingCompletion)
                                                {
                                                    ResultState = 1;
                                                
                                                }
                                                break;
                                            }
                                    }
                                    break;

                                }
                            case 1:
                                {
                                    // ButtonCheck 1 marks a clear;
                                    // ChallengeResultWindowAnimMaster.Start chooses its sequence
                                    // from this value, so it is assigned before the window is
                                    // activated.
                                    ChallengeResultWindowAnimMaster.ButtonCheck = 1;
                                    ResultWindowUI.SetActive(true);

                                    break;

                                }
                        }
                    
                    break;

                }
            case 6:
                {
                    // Same fade-then-window sequence as state 5, but ButtonCheck 2 selects the
                    // failure sequence, and the ball control window is not moved.
                    ArrowRote.enabled = false;
                    TouchManager.SetActive(false);
                    switch (ResultState)
                    {
                        case 0:
                            {
                                switch (ResultFadeState)
                                {
                                    case 0:
                                        {

                                            ResultFade.Initialization(0, 0.0f);
                                            ResultFadeState = 1;
                                            break;
                                        }
                                    case 1:
                                        {
                                            if (ResultFade.ProcessingCompletion)
                                            {
                                                ResultState = 1;
                                            }
                                            break;
                                        }
                                }
                                break;

                            }
                        case 1:
                            {
                                ChallengeResultWindowAnimMaster.ButtonCheck = 2;
                                ResultWindowUI.SetActive(true);
                                
                                break;

                            }
                    }
                    break;

                }

        }
    }
    /// <summary>
    /// Sets the enabled flag of UIButton[0], [1] and [2] for the given state; every state except 4
    /// disables all three, and state 4 also disables all three while paused.
    /// </summary>
    public void ButtonActive(int StateTemp)
    {
        switch (StateTemp)
        {
            case 0:
                {
                    UIButton[0].enabled = false;
                    UIButton[1].enabled = false;
                    UIButton[2].enabled = false;
                    break;
                }
            case 1:
                {
                    UIButton[0].enabled = false;
                    UIButton[1].enabled = false;
                    UIButton[2].enabled = false;
                    break;
                }
            case 2:
                {
                    UIButton[0].enabled = false;
                    UIButton[1].enabled = false;
                    UIButton[2].enabled = false;
                    break;
                }
            case 3:
                {
                    UIButton[0].enabled = false;
                    UIButton[1].enabled = false;
                    UIButton[2].enabled = false;
                    break;
                }
            case 4:
                {
                    if(!pausable.pausing)
                    {

                        // Unpaused play: button 0 is always on; button 1 is on only when the gyro
                        // button is off and its window has arrived; button 2 is on unless ShotFlg
                        // is set without that gyro condition. E.g. ShotFlg true with the gyro
                        // button on gives 0 on, 1 off, 2 off.
                        if (ChallengeMaster.ShotFlg)
                        {
                            if (!GyroControlButton_ButtonSpriteChange.ButtonOnFlg && GyroControlWindowMove_Splitemove.ArrivalFlg)
                            {
                                UIButton[0].enabled = true;
                                UIButton[2].enabled = true;
                            }
                            else
                            {
                                UIButton[0].enabled = true;
                                UIButton[2].enabled = false;
                            }

                        }
                        else
                        {
                            UIButton[0].enabled = true;
                            UIButton[2].enabled = true;
                        }

                        if (!GyroControlButton_ButtonSpriteChange.ButtonOnFlg && GyroControlWindowMove_Splitemove.ArrivalFlg)
                        {
                            UIButton[1].enabled = true;
                        }
                        else
                        {
                            UIButton[1].enabled = false;
                        }
                    }
                    else if (pausable.pausing)
                    {
                        UIButton[0].enabled = false;
                        UIButton[1].enabled = false;
                        UIButton[2].enabled = false;
                    }
                    break;
                }
            case 5:
                {
                    UIButton[0].enabled = false;
                    UIButton[1].enabled = false;
                    UIButton[2].enabled = false;
                    break;
                }
            case 6:
                {
                    UIButton[0].enabled = false;
                    UIButton[1].enabled = false;
                    UIButton[2].enabled = false;
                    break;
                }
        }
    }
}
