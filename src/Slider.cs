/*
 * Drives a volume slider: an anchor dragged in X between two end transforms sets a Percentage from
 * 0 to 1. Start restores the anchor from the saved distance. Update recomputes Percentage from the
 * anchor's X offset and sends it to AudioManager each frame, as BGM volume when SaveName contains
 * "Bgm" and as SE volume otherwise. Dragging moves or clamps the anchor, and releasing the mouse
 * saves both the percentage and the anchor distance.
 */
using UnityEngine;

public class Slider : MonoBehaviour
{
    private const int S_MinPos = 0; //スライドバーの配列(0の数字が最小値なのでこう定義)
    private const int S_MaxPos = 1; //スライドバーの配列(1の数字が最大値なのでこう定義)

    /// <summary>
    /// Only indices 0 and 1, the left and right ends, are read here.
    /// </summary>
    public Transform[] SliderObjPos = new Transform[3]; //SliderObjPos[0]= 左の端、SliderObjPos[1]= 右の端

    public float MaxDistance;       //スライドバーの最大値までの距離
    private float AnchorDistance;   //アンカーの長さ
    public float Percentage;       //最大到達率

    public bool SeSlider;


    private bool MousePosUpdate;    //マウスの位置が最大値と最小値の間にあればtrueで移動

    public string SaveName; //ボリュームの値を保存するのに必要な名前
    public string AnchorDistanceName;   //アンカーの長さを保存するのに必要な名前

    public int AnchorPosAdjustmentType; //アンカーの位置調整

    /// <summary>
    /// With no saved distance, the anchor starts at the right end, which matches the default
    /// Percentage of 1. The saved distance is added to the left end's X only.
    /// </summary>
    public void Start()
    {
        //前回保存した値を取得する
        Percentage =  PlayerPrefs.GetFloat(SaveName , 1);//最大を初期値に
        //スライダーの長さを取得する
        MaxDistance = Vector3.Distance(SliderObjPos[S_MinPos].position, SliderObjPos[S_MaxPos].position);
        //現在値が保存されていたら取得
        transform.position = new Vector3(SliderObjPos[S_MinPos].position.x + PlayerPrefs.GetFloat(AnchorDistanceName ,MaxDistance) ,
                                         transform.position.y  , 
                                         transform.position.z  );
    }

    void Update()
    {
       // Only X counts here. With the ends at x −2 and 2 and the anchor at 1, MaxDistance is 4,
       // AnchorDistance is 3 and Percentage is 0.75. The distances are unsigned, so Clamp01 only
       // caps the ratio at 1.
       MaxDistance = Vector2.Distance(new Vector2(SliderObjPos[S_MinPos].position.x, 0), new Vector2(SliderObjPos[S_MaxPos].position.x, 0));
       AnchorDistance = Vector2.Distance(new Vector2(SliderObjPos[S_MinPos].position.x, 0), new Vector2(transform.position.x, 0));
        Percentage = Mathf.Clamp01(AnchorDistance / MaxDistance);

        // This runs every frame, not only while dragging, so the volume always follows the anchor.
        if (SaveName.Contains("Bgm"))
        {
            SingletonMonoBehaviour<AudioManager>.Instance.OnBgmValueChage(Percentage);
        }
        else
        {
            SingletonMonoBehaviour<AudioManager>.Instance.OnSEValueChange(Percentage);
        }

        Debug.Log("per" + Percentage);
    }

    void OnMouseDrag()
    {
        //マウスの位置を取得しそのスクリーン座標をworld座標に変換
        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The mouse world point is tested against the ends' X only. Inside that range, the anchor
        // takes the mouse X and keeps its own Y and Z.
        if (SliderObjPos[S_MinPos].position.x <= pos.x &&
            SliderObjPos[S_MaxPos].position.x >= pos.x)
        {
            MousePosUpdate = true;
        }
        else
        {
            MousePosUpdate = false;
        }

        //左にスライドバーの最大値を超えたら戻す
        if (MousePosUpdate)
        {
            pos.z = transform.position.z;
            pos.y = transform.position.y;
            transform.position = pos;
        }
        else if (SliderObjPos[S_MinPos].position.x >= pos.x)
        {
            // AnchorPosAdjustmentType chooses how the snapped anchor is placed. Type 0 takes the
            // end's Y and keeps its own Z, type 1 keeps its own Y and takes the end's Z, and any
            // other value leaves the anchor unmoved. The Percentage set here is recomputed in the
            // next Update.
            switch (AnchorPosAdjustmentType)
            {
                case 0:

                    transform.position = new Vector3(SliderObjPos[S_MinPos].position.x,
                                                     SliderObjPos[S_MinPos].position.y,
                                                     transform.position.z);
                    Percentage = 0;     //ここで0になる
                    break;

                case 1:

                    transform.position = new Vector3(SliderObjPos[S_MinPos].position.x,
                                                     transform.position.y,
                                                     SliderObjPos[S_MinPos].position.z);
                    Percentage = 0;     //ここで0になる
                    break;

            }

        }
        else if (SliderObjPos[S_MaxPos].position.x <= pos.x)
        {
            switch (AnchorPosAdjustmentType)
            {
                case 0:
             
                    transform.position = new Vector3(SliderObjPos[S_MaxPos].position.x,
                                                     SliderObjPos[S_MinPos].position.y,
                                                     transform.position.z);
                    Percentage = 1;     //ここで1になる
                    break;

                case 1:
           
                    transform.position = new Vector3(SliderObjPos[S_MaxPos].position.x,
                                                     transform.position.y,
                                                     SliderObjPos[S_MinPos].position.z);
                    Percentage = 1;     //ここで1になる
                    break;

            }
        }
        

    }

    void OnMouseUp()
    {
        // The confirm sound plays only for the SE slider.
        if (SeSlider)
        {
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("se_ok");
        }

        //離した時に今の値を保存する
        PlayerPrefs.SetFloat(SaveName, Percentage);
        // Start adds this saved AnchorDistance to the left end's X on the next launch.
        PlayerPrefs.SetFloat(AnchorDistanceName, AnchorDistance);

    }

}
