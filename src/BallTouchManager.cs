using UnityEngine;
//iPhon
#if UNITY_IPHONE
using FlurryPluginWrapperN;
#endif
public class BallTouchManager : MonoBehaviour 
{
    Ray mRay;
    // 衝突点を返す受け取り変数
    RaycastHit mHitObj;
    // 衝突相手のゲームオブジェクトを返す受け取り変数
    Vector3[] mTouchPntPrev;			// タッチ位置（前回）
    Vector3[,] mTouchPnt;			// タッチ位置（現在）
    Vector3[]   mTouchDeltaPnt;		// タッチ位置の差分
    public GameObject HitObjectLog;
    public Camera myCamera;

    //タッチ状態の判定
    public int TouchState = 0;
   
    //初期位置
    public Vector2 StartPos;

    //スワイプした位置
    public Vector2 swaipPos;

    //テスト用ベクトル
    public Vector2 Vec;

    public bool TouchFlg = false;

    public BallShot Shot;

    //現時点でのスワイプの長さ
    public float Distance = 0f;
    //スワイプのMAX長さ
    public float MaxDistance = 150;

    //ショットしない時のスワイプMAX長さ
    public float NotShotMaxDistance = 100f;
    //ショットしない時のスワイプの長さ
    public float NotShotDistance = 0f;

    public GameMaster GameMaster;
    public ChallengeMaster ChallengeMaster;

    public LayerMask Mask;

    public float Rad;

    //補正前の最低Distance;
    public float MinDistance;

    public GameObject ArrowIcon;
    public GameObject LineManager;

    public bool TouchDownFlg = false;
    public bool UITouch = false;

    public int ShotNumber = 0;

    public bool RealLaunchTiming;

    void Start () {
        
    }

    bool missTouch;

    public GuidManager GuidManager;
    float ShotRangeDistance;
    float ShotDistancePercentage;

    public void SeVolumeSet()
    {
        audio.volume = 1 * ShotDistancePercentage * PlayerPrefs.GetFloat("SeVolume", 1f);
    }

    bool ShotBool;
    float WaitTimer;
    float WaitTime = 0.05f;
	// Update is called once per frame
	void Update ()
    {
       
        ShotRangeDistance = Distance - MinDistance;
        ShotDistancePercentage = Mathf.Clamp01((ShotRangeDistance / MaxDistance));

		// 以下はマウス入力用のコード
		// マウスのボタンを押したら
		if( Input.GetMouseButtonDown(0) )
		{		
            TouchDownFlg = true;
			// マウスの位置を変数に纏めておく	
			Ray Ray = UnityEngine.Camera.main.ScreenPointToRay( Input.mousePosition );				

			// rayが衝突したらhitObjにぶつかった GameObjectを格納。
			if( Physics.Raycast( Ray, out mHitObj, Mathf.Infinity, Mask ))
			{  
				if( mHitObj.transform.gameObject.tag == "UI" )
				{
                    UITouch = true;
					TouchState = 0;
                    TouchFlg = false;
                   
                    ArrowIcon.renderer.enabled = false;
                    LineManager.SetActive(false);
                    
				}
                else if( TouchFlg == false )
                {
                    TouchState += 1;
                    TouchFlg = true;
                }
			}
		}

        	//マウスのボタンを押してる間
        if (Input.GetMouseButton(0))
        {
            if ( GameMaster != null && !GameMaster.ShotFlg)
            {
                missTouch = true;
				return;
            }

            if ( ChallengeMaster != null && !ChallengeMaster.ShotFlg)
            {
                missTouch = true;
				return;
            }

            if (missTouch == true)
            {
                return;
            }


            
            if (UITouch == false)
            {
                switch (TouchState)
                {
                    case 1:
                      
                        //開始位置
                        StartPos = Input.mousePosition;
                        TouchState += 1;
                        break;

                    case 2:
                        //マウスの位置を保持
                        swaipPos = Input.mousePosition;

                        //進む位置　＝　現在地と初期位置の向きで移動する
                        Vec = (swaipPos - StartPos).normalized;

                        //狙いたい方向に行くために-1を掛ける
                        Vec = Vec * -1f;

                        NotShotDistance = Vector2.Distance(swaipPos, StartPos);

                        if (NotShotDistance >= NotShotMaxDistance)
                        {
                            LineManager.SetActive(true);
                            Distance =  Vector2.Distance(swaipPos, StartPos) - NotShotMaxDistance;
                            float MM = Distance + 10.5f;
                            Distance = Mathf.Min(MM, MaxDistance);
                            //Distance数値制限
                            //↑の式で計算して出た数値を　MaxDistance以内で制限をかける→Distanceに入れる


                        }
                        else
                        {
                            Distance = 0f;
                            LineManager.SetActive(false);
                        }
                        
                        Rad = Mathf.Atan2(swaipPos.x - StartPos.x, swaipPos.y - StartPos.y) * Mathf.Rad2Deg;
                        break;
                }
            }
        }
        //マウスのボタンを離したら
        else if( Input.GetMouseButtonUp(0) && ShotBool == false)
        {
            if ( missTouch == true)
            {
                missTouch = false;
				return;
            }
            ShotBool = true;

        }

        if(ShotBool)
        {
           
            WaitTimer += Time.deltaTime;
            if (WaitTimer >= WaitTime)
            {
               

                if (UITouch == false && RealLaunchTiming == false && NotShotDistance >= NotShotMaxDistance)
                {
                    Debug.Log("ショット開始");
                    RealLaunchTiming = true;
                    TouchDownFlg = false;

                    Shot.ShotInitialVelocity(Vec, Distance - (MinDistance * 0.8f));
                    Shot.AxisRotation(Distance - (MinDistance * 0.8f));

                    SeVolumeSet();
                    audio.PlayOneShot(audio.clip);

              
                    ShotNumber++;
                   
                    ArrowIcon.renderer.enabled = false;
                    
                    LineManager.SetActive(false);

                    if (ChallengeMaster != null)
                    {
                        ChallengeMaster.ShotFlg = false;
                    }

                }
                NotShotDistance = 0;
                UITouch = false;
                TouchFlg = false;
                TouchState = 0;
                WaitTimer = 0;
                ShotBool = false;
            }
        }
    }
}
