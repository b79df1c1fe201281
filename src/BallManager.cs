/*
 * Tracks one ball's physical state on the table and the flags the rules read after a shot. Update
 * decides when the ball has stopped: once stopTime has passed, it damps slow balls and then puts
 * them to sleep, setting StopBall. Collisions wake it and reset that timer. The collision
 * callbacks turn the Y-freezing constraint on and off by floor, frame and edge tags, play hit
 * sounds and, for the ball named first in GameMaster.LifeObj, record which ball it touched first
 * and any later wall contacts. Trigger callbacks mark pocket entry, and the read-only properties
 * combine those flags with LifeFlg.
 */
using UnityEngine;


public class BallManager : MonoBehaviour
{


    public bool StopBall = false;		//球が止まっているかどうか
    public bool LifeFlg = false;       //固定フラグ格納時:false稼動時:trueになる
    public bool pocketInFlg = false;   //ポケットインしたかどうか
    public bool holeOn = false;    

    public bool SelectPoketInFlag = false;

    public bool WhiteBallHitFlg = false;
    public bool WallHitFlg = false;
    public bool FastBallHit = false;
    public bool FastHit = false;
    public bool YoungNumberObjHit = false;

    public GameMaster GameMaster;

        /// <summary>
        /// Once stopTime has passed, a ball below this speed is either put to sleep or slowed
        /// toward rest.
        /// </summary>
        const float thresholdSpeed = 30f;   //球がとまったとする閾値
    /// <summary>
    /// Below this speed the ball is put to sleep and counted as stopped; between this and
    /// thresholdSpeed it is only slowed.
    /// </summary>
    const float thresholdMinSpeed = 16.5f;    //球がとまったとする閾値
    const float stopTime = 2f;
    public bool GravityNot = true;

    /// <summary>
    /// The speed that maps to full SE volume in SeVolumeSet.
    /// </summary>
    private const int SpeedRateValue = 1000;

    private Vector3 Prev;
    public Vector3 diff;
    public AudioClip BallSe;
    public AudioClip WallSe;

    public GameObject FastHitBall;

    /// <summary>
    /// Only a collision that wakes a sleeping body resets this. After the first stopTime seconds,
    /// the stop check therefore runs on every frame.
    /// </summary>
    private float stopCnt = 0;        //停止判定時間
    private bool hasStoped = false;     //停止したかどうか
    public RaycastHit TagHitRay;
    /// <summary>
    /// The name of the first Ball-tagged object this ball touched since it was enabled. It is
    /// written only when this ball is GameMaster.LifeObj[0].
    /// </summary>
    public string FirstHitBallName = string.Empty;

    /// <summary>
    /// Set in Start from whether a BallShot component is on the same object. It selects the
    /// constraint rules that apply only to the player ball.
    /// </summary>
    public bool ThisBallWhiteBall;
    private BallShot BallShot;
    private BallControlUIMaster BallControlUIMaster;
    #region Property

    /// <summary>
    /// True when the ball has entered a Hole trigger while LifeFlg is false.
    /// </summary>
    public bool legalPocketIn
    {
        get
        {
            return !LifeFlg && pocketInFlg;
        }
    }

    /// <summary>
    /// True for any ball with LifeFlg false that has not entered a Hole trigger, so it is not
    /// limited to pocketed balls.
    /// </summary>
    public bool illegalPocketIn
    {
        get
        {
            return !LifeFlg && !pocketInFlg;
        }
    }

    public bool SelectPoketIn
    {
        // ポケットインした、要求を満たす色だった
        get
        {
            return !LifeFlg && pocketInFlg && SelectPoketInFlag;
        }
    }

    /// <summary>
    /// A ball with LifeFlg false always counts as stopped; otherwise this reports StopBall.
    /// </summary>
    public bool StopFlag//
    {
        //まだアクティブ状態で停止している
        get
        {
            if (!LifeFlg)
            {
                return true;
            }
            else
            {
                return StopBall;
            }
        }
    }

    #endregion


    /// <summary>
    /// Clearing FastHit on enable lets the next collision with a Ball be recorded again as the
    /// first hit.
    /// </summary>
    void OnEnable()
    {
        FastHit = false;
    }

    // Use this for initialization
    void Start ()
    {
        // Only the ball carrying BallShot looks up BallControlUIMaster. If the lookup throws, the
        // field stays null and only a warning is logged.
        if (gameObject.GetComponent<BallShot>() == null)
        {
            ThisBallWhiteBall = false;
        }
        else
        {
            ThisBallWhiteBall = true;
            try
            {
                BallControlUIMaster = GameObject.Find("BallControlWindowMaster").GetComponent<BallControlUIMaster>();
            }
            catch
            {
                Debug.LogWarning("BallControlUIMasterのキャッシュが取得できませんでした。");
            }
        }

    }
	
	// Update is called once per frame
	void Update ()
    {
        //重力は常にかかっている状態
        RaycastHit groundHit;
        // If constraints are set but no collider lies within 25 units below, all constraints are
        // released so gravity can bring the ball down.
        if(rigidbody.constraints != RigidbodyConstraints.None && 
            !Physics.Raycast(transform.position, Vector3.down , out groundHit , 25f))//重力が切れていた時の邪道用
        {
            rigidbody.constraints = RigidbodyConstraints.None;
        }

        //プレイヤー自機ならば
        if (ThisBallWhiteBall)
        {
            // In normal shot mode the player ball is kept unconstrained on every frame.
            if (BallControlUIMaster.MasterGyroType == (int)BallShot.ShotType.NORMAL_SHOT && rigidbody.constraints != RigidbodyConstraints.None)
            {
                rigidbody.constraints = RigidbodyConstraints.None;
            }


        }

        //球の速度でSe音量を調整する
        SeVolumeSet(rigidbody.velocity.magnitude);

        int i = 0;
        if (i >= 1)
        {
            Prev = transform.position;
            i+=1;
        }
        else
        {
            // diff ends up as the unit direction moved since the previous frame, or the zero
            // vector if the ball did not move.
            diff = (transform.position - Prev).normalized;
            Prev = transform.position;
        }

        //やり方２
        if (rigidbody.velocity.magnitude > 100f)
        {
            // A fast ball is no longer counted as stopped, so the stop check below can run for it
            // again.
            StopBall = false;
        }




        stopCnt += Time.deltaTime;//ストップカウントを増やしていく

        // Example after stopTime: a ball at speed 25 drops to about 20.8, then 17.4, then 14.5
        // over three frames. On the next frame it is below 16.5, so it is put to sleep and marked
        // StopBall. A ball with holeOn skips the damping and leaves Update early.
        if (rigidbody.velocity.magnitude < thresholdSpeed && stopCnt > stopTime && !StopBall)  //停止判定
        {
            if (rigidbody.velocity.magnitude < thresholdMinSpeed)
            {
                rigidbody.Sleep();
                StopBall = true;
            }
            else
            {
                //イレギュラーオブジェクトと接触時に減速しない
                if (holeOn)
                {
                    return;
                }
                else
                {
                    //止まる寸前も減速させ続ける(跳ね返りを起こす力)
                    rigidbody.velocity /= 1.2f;

                }
            }

        }


    }

    void OnCollisionStay(Collision HitObj)
    {
        // For the player ball, touching anything other than the floor releases the Y freeze that
        // floor contact sets.
        if (HitObj.gameObject.tag != "Yuka" && ThisBallWhiteBall)
        {
            rigidbody.constraints = RigidbodyConstraints.None;
        }
    }



    //当たり判定の計算用に作用
    void OnCollisionExit(Collision HitObj)
    {
        // Leaving the floor drops the Y freeze. Hitting a WallEdge then forces a downward speed of
        // 1000 while keeping X and Z.
        if (HitObj.gameObject.tag == "Yuka")
        {
            rigidbody.constraints = RigidbodyConstraints.None;
        }

        //縁跳ね返り
        if (HitObj.gameObject.tag == "WallEdge")
        {
            rigidbody.velocity = new Vector3(rigidbody.velocity.x, Vector3.down.y * 1000, rigidbody.velocity.z);
            Debug.Log("縁に当たった");
        }
    }



    void OnCollisionEnter(Collision HitObj)
    {
        //色つき
        if (HitObj.gameObject.tag == "Yuka")
        {
            // Floor contact freezes the Y position, so the ball moves only in X and Z while it
            // stays on the floor.
            rigidbody.constraints = RigidbodyConstraints.FreezePositionY;
        }

        //リム圏内当たった判定
        if (HitObj.gameObject.tag == "Frame_Corner")
        {
            // Corner frame hits keep 20% of horizontal speed and push the ball down at 1000. For
            // example, an X speed of 300 becomes 60.
            rigidbody.constraints = RigidbodyConstraints.None;
            rigidbody.velocity = new Vector3(rigidbody.velocity.x * 0.2f, Vector3.down.y * 1000, rigidbody.velocity.z * 0.2f);
        }

        //リム圏外当たった判定
        if (HitObj.gameObject.tag == "Frame_Center")
        {
            // Center frame hits keep only 0.5% of horizontal speed and also push the ball down at
            // 1000. For example, an X speed of 400 becomes 2.
            rigidbody.constraints = RigidbodyConstraints.None;
            rigidbody.velocity = new Vector3(rigidbody.velocity.x * (1 * 0.005f), Vector3.down.y * 1000, rigidbody.velocity.z * (1 * 0.005f));
        }

        if (HitObj.gameObject.tag == "Wakeup")
        {
            rigidbody.WakeUp();
        }

        if (HitObj.transform.gameObject.tag != "Ball"
            && HitObj.transform.gameObject.tag != "Wall" &&
           HitObj.gameObject.tag == "Frame")
        {
            
        }


        // Waking a sleeping ball also restarts the stop timer, so it gets a fresh stopTime before
        // it can be stopped again.
        if (rigidbody.IsSleeping())
        {

            rigidbody.WakeUp();
            stopCnt = 0;
        }


        // Only the faster of the two bodies plays a sound; neither plays at equal speed. Walls and
        // frames sound only if they carry a rigidbody, and only while this ball's LifeFlg is true.
        if (HitObj.rigidbody != null)
        {
            if (rigidbody.velocity.magnitude > HitObj.rigidbody.velocity.magnitude)
            {
                if (HitObj.transform.tag == "Ball" && LifeFlg)
                {
                    audio.PlayOneShot(BallSe);
                }
                else if (HitObj.transform.tag == "Wall" || HitObj.transform.tag == "Frame")
                {
                    if (LifeFlg)
                    {
                        audio.PlayOneShot(WallSe);
                    }
                }
            }
        }

        // Each contact while holeOn is set divides horizontal speed by 1.5, for example 90 to 60,
        // and leaves Y untouched.
        if (holeOn)
        {
            Vector3 velocity = rigidbody.velocity;
            rigidbody.velocity = new Vector3(velocity.x / 1.5f, velocity.y, velocity.z / 1.5f);
        }

        // Balls without a GameMaster stop here and never set the hit flags below.
        if (GameMaster == null)
        {
            return;
        }

        //プレイヤーステートが最初の球を指定しているなら
            if (GameMaster.LifeObj[0].gameObject.name == transform.gameObject.name)
            {
                // Frameまでに、誰に当たったかチェック
                if (HitObj.transform.tag == "Ball" && !FastHit)//ラスト球を示すステートに当たり、Fasthit判定が出ていないなら
                {
                    // Only the ball whose name matches LifeObj[0] tracks first contact. The first
                    // Ball it touches after being enabled is recorded, and YoungNumberObjHit tells
                    // whether that ball was LifeObj[1]. Matching is done by object name.
                    FirstHitBallName = HitObj.gameObject.name;

                    if (HitObj.gameObject.name == GameMaster.LifeObj[1].gameObject.name)
                    {
                        YoungNumberObjHit = true;
                    }
                    else
                    {
                        YoungNumberObjHit = false;
                    }

                    FastHit = true;
                }


                //ファーストヒットが次のステート球に当たったならwallHitFlgを判定させる
                if (HitObj.transform.tag == "Wall" && YoungNumberObjHit && FastHit)
                {
                    // A wall counts for this ball only after its first hit was LifeObj[1].
                    if (FastHit == true)//当てた球がステート球の前なら
                    {
                        WallHitFlg = true;
                    }
                }
            }
            else
            //プレイヤーステートが最初の球を指定してないなら
            {
                // Every other ball sets WallHitFlg on any Wall contact, with no first-hit
                // condition.
                if (HitObj.transform.tag == "Wall")
                {
                    WallHitFlg = true;
                }
            }
    }


    // Cushion用のトリガー．ポケットにはいったとき
    //Casher用のトリガー．球が何にヒットしたか
    void OnTriggerEnter(Collider col)
    {
        // A Hole trigger sets pocketInFlg and a SelectHole trigger sets SelectPoketInFlag. Nothing
        // in this class clears either flag.
        if (col.tag == "Hole")
        {
            //主にビリヤード系で使うトリガー
            pocketInFlg = true;
        }
        //当たったブロックのタグが「SELECT-HOLE」だったら
        if (col.tag == "SelectHole")
        {
            SelectPoketInFlag = true;
        }
    }

  
    public void SeVolumeSet(float MySpeed)
    {
        // Volume scales linearly with speed and with the SeVolume setting, which defaults to 1.
        // For example, speed 500 at full setting gives 0.5, and speed 250 with a setting of 0.4
        // gives 0.1.
        float speedRate = MySpeed / SpeedRateValue;
        audio.volume = 1 * speedRate * PlayerPrefs.GetFloat("SeVolume", 1);
    }


  
}
