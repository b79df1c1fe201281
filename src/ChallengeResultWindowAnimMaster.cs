/*
 * Plays the mission result window's intro. Awake hides or enlarges the texts, star and wing and
 * parks the buttons off-screen. Start picks the clear or failure coroutine from ButtonCheck, so
 * ButtonCheck must hold its value before Start runs. Each coroutine fires iTween colour, scale,
 * move and rotate tweens on a timed schedule, fading elements in and sliding the buttons to their
 * resting positions. Start also switches the ad placements for the result screen, and OnDestroy
 * hides the native ad again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChallengeResultWindowAnimMaster : MonoBehaviour
{
    public Pausable Pausable;

    /// <summary>
    /// Only 1 counts as a clear in Start; any other value, including the 2 that ChallengeProduction
    /// sets for failure, plays the failure sequence.
    /// </summary>
    [Header("成功したかどうか")]
    [SerializeField]public int ButtonCheck;

    public GameObject buttonMission;
    public GameObject buttonNext;
    public GameObject buttonLine;
    public GameObject buttonTwitter;
    public GameObject buttonRetry;
    public GameObject buttonTitle;

    public GameObject textMissionClear; // MISSION CLEAR
    public GameObject textMissionFailure; // MISSION FAILURE

    public GameObject textClear;
    public GameObject textFailure;

    public GameObject imgStar;
    public GameObject imgStarFrame;
    public GameObject imgStarWing;
    public GameObject effectStardust;

    void Awake()
    {
        Pausable.gameObject.SetActive(false);
        // Star and result texts start fully transparent at five times their size, so the
        // coroutines can fade them in while scaling them down to 1.
        imgStar.GetComponent<tk2dSprite>().color = new Vector4(1.0f, 1.0f, 1.0f, 0.0f);
        imgStar.transform.localScale = new Vector3(5, 5, 1);

        textClear.GetComponent<tk2dSprite>().color = new Vector4(1.0f, 1.0f, 1.0f, 0.0f);
        textClear.transform.localScale = new Vector3(5, 5, 1);

        textFailure.GetComponent<tk2dSprite>().color = new Vector4(1.0f, 1.0f, 1.0f, 0.0f);
        textFailure.transform.localScale = new Vector3(5, 5, 1);

        // The wing starts at zero scale at y 517; clearAnimation grows it to full size while
        // lifting it to y 546.
        imgStarWing.GetComponent<tk2dSprite>().color = new Vector4(1.0f, 1.0f, 1.0f, 0.0f);
        imgStarWing.transform.localScale = new Vector3(0, 0, 1);
        imgStarWing.transform.localPosition = new Vector3(0, 517, -20);

        effectStardust.SetActive(false);

        textMissionClear.GetComponent<tk2dSprite>().color = new Vector4(1.0f, 1.0f, 1.0f, 0.0f);
        textMissionFailure.GetComponent<tk2dSprite>().color = new Vector4(1.0f, 1.0f, 1.0f, 0.0f);


        // Buttons start off-screen: Next and Retry share the right-hand spot at x 750, and only
        // the one for the outcome slides in to x 288; the rest slide in from the left.
        buttonNext.transform.localPosition = new Vector3(750, 80, -10);
        buttonRetry.transform.localPosition = new Vector3(750, 80, -10);
        buttonMission.transform.localPosition = new Vector3(-650, 80, -10);
        buttonLine.transform.localPosition = new Vector3(-680, 240, -10);
        buttonTwitter.transform.localPosition = new Vector3(-650, 240, -10);
        buttonTitle.transform.localPosition = new Vector3(-900, 80, -10);
    }

    void Start()
    {
        //aimobile AdManager -->
        try
        {
            // For the result screen, an interstitial and the rectangle ad are shown and the bottom
            // banner is hidden; the try/catch lets the scene run without an ad manager instance.
            AdManager.Instance.ShowInterstitial(0);
            AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
            AdManager.Instance.ShowRectangle(true);
        }
        catch
        {
            Debug.Log("このシーンから再生しているのでアイモバイルマネージャーがありません");
        }

        // Coroutines are started by name string, so renaming clearAnimation or failureAnimation
        // breaks these calls without any compile error.
        if (ButtonCheck == 1)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("MissionClear");
            StartCoroutine("clearAnimation");
            Debug.Log("成功");
            AdManager.Instance.ShowReviewDialog();
        }
        else
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("MissionFailure");
            StartCoroutine("failureAnimation");
            Debug.Log("失敗");
        }
        //aimobile AdManager -->
        AdManager.Instance.ShowNativeAd(0, true);
    }

    //aimobile AdManager -->
    void OnDestroy()
    {
        // Hides the native ad that the end of Start showed, once this window is destroyed.
        AdManager.Instance.ShowNativeAd(0, false);
    }

    void Update()
    {

    }

    /// <summary>
    /// Timeline: at 0 s the mission text (3 s fade) and the star; at 0.7 s the CLEAR text,
    /// stardust, wing and Next button; at 0.8 s buttonLine and buttonTwitter; at 0.9 s the mission
    /// and title buttons; at 1.0 s the CLEAR text's blue channel eases to 0.7 and returns to 1.0 at
    /// 1.6 s; the coroutine ends at 3.3 s.
    /// </summary>
    IEnumerator clearAnimation()
    { // 星＋ CLEAR
        iTween.ColorTo(textMissionClear, iTween.Hash("a", 1.0f, "time", 3.0f, "easetype", iTween.EaseType.easeOutBack));

        iTween.ColorTo(imgStar, iTween.Hash("a", 1.0f, "time", 1.5f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(imgStar, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 1.0f, "easetype", iTween.EaseType.easeOutExpo));
        yield return new WaitForSeconds(0.7f);

        iTween.ColorTo(textClear, iTween.Hash("a", 1.0f, "time", 1.0f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(textClear, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.3f, "easetype", iTween.EaseType.easeOutBounce));

        effectStardust.SetActive(true);

        iTween.ColorTo(imgStarWing, iTween.Hash("a", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(imgStarWing, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(imgStarWing, iTween.Hash("y", 546.0f, "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo));

        // NEXT>
        iTween.MoveTo(buttonNext, iTween.Hash("x", 288.0f, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
        //習得したら次ボタンを表示
        if (SaveLoad.data.tempData.nextButton == false)
        {
            // When the saved temp data marks no playable next stage, Next still slides in but is
            // disabled and tinted half grey.
            buttonNext.GetComponent<tk2dButton>().enabled = false;
            buttonNext.GetComponent<tk2dSprite>().color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        }
        yield return new WaitForSeconds(0.1f);

        // LINE & TWITTER
        iTween.MoveTo(buttonLine, iTween.Hash("x", -343.0f, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(buttonTwitter, iTween.Hash("x", -170.0f, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
        yield return new WaitForSeconds(0.1f);

        // MISSION & HOME
        iTween.MoveTo(buttonMission, iTween.Hash("x", 0.0f, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(buttonTitle, iTween.Hash("x", -288.0f, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
        yield return new WaitForSeconds(0.1f);


        // 明るさ
        iTween.ColorTo(textClear, iTween.Hash("b", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        yield return new WaitForSeconds(0.6f);

        iTween.ColorTo(textClear, iTween.Hash("b", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        yield return new WaitForSeconds(1.7f);
    }

    /// <summary>
    /// Same schedule and 3.3 s length as clearAnimation, but without the star and wing; the failure
    /// text also tilts to -6 degrees around z, and Retry takes the slot Next uses on a clear.
    /// </summary>
    IEnumerator failureAnimation()
    {

        // MISSION FAILURE
        iTween.ColorTo(textMissionFailure, iTween.Hash("a", 1.0f, "time", 3.0f, "easetype", iTween.EaseType.easeOutBack));
        yield return new WaitForSeconds(0.7f);

        iTween.ColorTo(textFailure, iTween.Hash("a", 1.0f, "time", 1.0f, "easetype", iTween.EaseType.easeOutBack));
        iTween.ScaleTo(textFailure, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.3f, "easetype", iTween.EaseType.easeOutBounce));
        iTween.RotateTo(textFailure, iTween.Hash("z", -6.0f, "time", 0.8f, "easetype", iTween.EaseType.easeInOutBack));

        // RETRY
        iTween.MoveTo(buttonRetry, iTween.Hash("x", 288.0f, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
        yield return new WaitForSeconds(0.1f);


        // LINE & TWITTER
        iTween.MoveTo(buttonLine, iTween.Hash("x", -343.0f, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(buttonTwitter, iTween.Hash("x", -170.0f, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
        yield return new WaitForSeconds(0.1f);


        // MISSION & HOME
        iTween.MoveTo(buttonMission, iTween.Hash("x", 0.0f, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
        iTween.MoveTo(buttonTitle, iTween.Hash("x", -288.0f, "time", 0.3f, "easetype", iTween.EaseType.easeOutExpo));
        yield return new WaitForSeconds(0.1f);

        // 明るさ
        iTween.ColorTo(textFailure, iTween.Hash("b", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        yield return new WaitForSeconds(0.6f);

        iTween.ColorTo(textFailure, iTween.Hash("b", 1.0f, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        yield return new WaitForSeconds(1.7f);
    }
}
