/*
 * Keeps an aim arrow hovering Correction_Y above the shot ball each frame, turns it to the touch
 * manager's angle and stretches its Y scale from the touch drag distance.
 */
using UnityEngine;

public class ArrowRote : MonoBehaviour {

    public GameObject ShotBall;     //ショット対象ボール
    public Camera Cam;              //現在メインで映すカメラ
    public BallTouchManager TouchManager;                     //タッチ処理
    public float ArrowScaleLog_Y;   //const矢印のサイズ
    public GameObject ArrowStick;   //矢印オブジェクト
    public float ArrowPosition_Y_Threshold = 2;//Y軸補正しきい値

    public float Correction_Y = 5; //高さを補正する数値

    void Start()
    {
        // The starting Y scale is kept as the base length, because Update overwrites the scale
        // every frame.
        ArrowScaleLog_Y = transform.localScale.y;
    }

    /// <summary>
    /// The Y scale is the base plus (Distance − MinDistance) × −1. For example, base 1, Distance 3
    /// and MinDistance 1 give a Y scale of −1.
    /// </summary>
    public void Update()
    {
        //ボールかRSVの理想位置につける
        transform.position = new Vector3(ShotBall.transform.position.x, ShotBall.transform.position.y + Correction_Y, ShotBall.transform.position.z);
        //入力された角度を渡す
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, TouchManager.Rad, transform.eulerAngles.z);
        //入力された距離を渡す
        transform.localScale = new Vector3(transform.localScale.x, ArrowScaleLog_Y + ((TouchManager.Distance - TouchManager.MinDistance) * -1), transform.localScale.z);
    }




}
