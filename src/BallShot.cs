/*
 * Launches and steers the shot ball's rigidbody. ShotInitialVelocity sets the launch velocity from
 * a direction and distance, and AxisRotation then adds spin torque. Both read the shot type from
 * BallControlUIMaster.MasterGyroType. Each frame, Update sets the shared wall friction and the
 * ball's physic material by shot type, and stores the ball's speed until it touches another ball.
 * OnCollisionEnter counts cushion hits and marks floor contact. On contact with a "Ball" object it
 * calls CollisionChangeParameter, which compares that stored speed with the speed after impact and
 * scales both balls' velocities.
 */
using UnityEngine;

public class BallShot : MonoBehaviour {

    public BallManager BallManager;
    private Vector3 VecLog;

    [SerializeField]
    private bool ShotBallHit;
    private int cnt;

    public GameMaster GameMaster;
    public BallControlUIMaster BallControlUIMaster;
    public float ballRightSpeed = 50f;
    private float ballBendStrength = 1f;
    private float ballDecreaseSpeed = 27f;
    /// <summary>
    /// Speed from the last Update before a ball contact. CollisionChangeParameter compares it with
    /// the speed after impact.
    /// </summary>
    private float ballVelocity;
    Vector3 ballVec = Vector3.zero;
    public ShotType shotType;
    public bool WallHit;

    /// <summary>
    /// ShotInitialVelocity and AxisRotation cast an integer from BallControlUIMaster.MasterGyroType
    /// to this enum, so reordering members changes which shot each integer selects.
    /// </summary>
    public enum ShotType
    {
        NORMAL_SHOT,
        R_CENTER_SHOT,
        L_CENTER_SHOT,
        PUSH_SHOT,
        BACK_SHOT,
        L_UP_SHOT,
        R_UP_SHOT,
        L_DOWN_SHOT,
        R_DOWN_SHOT,
        JUMP_SHOT
    }

    // Use this for initialization
    void Start () {
        // Starting false means a jump shot gets the downward velocity step in Update until it
        // touches a "Yuka" object.
        FloorHit = false;
        // Replaces any inspector value with the BallManager on this object. Update reads
        // BallManager.diff, so that component must be present.
        this.BallManager = GetComponent<BallManager>();

        // JumpScale writes this collider's radius every frame, so this object needs a
        // SphereCollider.
        myColider = GetComponent<SphereCollider>();
    
    }

    public Vector3 dir;

    public Camera BallCam;
    Vector3 ShotVecLog;

    void Update () {

        // The six side-spin shots use SideRoteDynamicFriction on WallPhysicMaterial until two
        // cushion hits are counted, then NomalDynamicFriction. With the defaults, an R_UP_SHOT has
        // 0.5 friction after 0 or 1 hits and 0.05 after the second. The material is shared, so
        // every collider using it is affected.
        switch (shotType)
        {
            case ShotType.R_CENTER_SHOT:
            case ShotType.L_CENTER_SHOT:
            case ShotType.L_UP_SHOT:
            case ShotType.R_UP_SHOT:
            case ShotType.L_DOWN_SHOT:
            case ShotType.R_DOWN_SHOT:
                if (WallHitCnt >= 2)
                    WallPhysicMaterial.dynamicFriction = NomalDynamicFriction;
                else
                    WallPhysicMaterial.dynamicFriction = SideRoteDynamicFriction;
                    break;
            case ShotType.NORMAL_SHOT:
            case ShotType.PUSH_SHOT:
            case ShotType.BACK_SHOT:
            case ShotType.JUMP_SHOT:
                WallPhysicMaterial.dynamicFriction = NomalDynamicFriction;
                    break;

        }

        // While a jump shot has not touched the floor, each Update subtracts a fixed 50 from
        // vertical velocity. This step is per call and is not scaled by frame time.
        if (shotType == ShotType.JUMP_SHOT)
        {
            if (!FloorHit)
                rigidbody.velocity = new Vector3(rigidbody.velocity.x, rigidbody.velocity.y - 50, rigidbody.velocity.z);

            // Inside the open ranges x (-374, 374) and z (-712, 712), the jump ball uses
            // NormalBallMaterial. Outside any of these bounds, exact edge values included, it uses
            // JumpBallMaterial.
            if (transform.position.x > -374)
            {
                if (transform.position.x < 374)
                {
                    if (transform.position.z > -712)
                    {
                        if (transform.position.z < 712)
                        {
                            // Damps the velocity once per shot, on the first Update after floor
                            // contact. FloorHitRunOnce is reset only by ShotInitialVelocity for a
                            // jump shot. For example, (100, 0, -200) becomes (90, 0, -180).
                            if (!FloorHitRunOnce && FloorHit)
                            {
                                rigidbody.velocity = new Vector3(rigidbody.velocity.x * 0.9f, rigidbody.velocity.y * 0.9f, rigidbody.velocity.z * 0.9f);
                                FloorHitRunOnce = true;

                                Debug.Log("力は緩めた");
                            }
                            else
                            {
                              Debug.Log("力は緩めていない");
                            }

                            rigidbody.collider.material = NormalBallMaterial;
                        }
                        else
                        {
                            rigidbody.collider.material = JumpBallMaterial;
                        }
                    }
                    else
                    {
                        rigidbody.collider.material = JumpBallMaterial;
                    }
                }
                else
                {
                    rigidbody.collider.material = JumpBallMaterial;
                }
            }
            else
            {
                rigidbody.collider.material = JumpBallMaterial;
            }
        }
        else
        {
            // Every shot type except a jump shot always uses NormalBallMaterial.
            rigidbody.collider.material = NormalBallMaterial;
        }
        // Runs every frame for every shot type, not only jump shots.
        JumpScale();
        //衝突判定なければベロシティを取る
        if (!ShotBallHit)
        {
           // OnCollisionEnter runs in the physics step before the next Update. So at impact this
           // still holds the pre-contact speed, while rigidbody.velocity already holds the
           // post-contact one.
           ballVelocity = rigidbody.velocity.magnitude;
        }

        // A new shot chance re-arms speed tracking for the next contact.
        if (GameMaster != null)
        {
            if (GameMaster.ShotChanceFlg)
            {
                cnt = 0;
                ShotBallHit = false;
            }

        }

        // Without a GameMaster nothing else clears the flag, so it is reset every frame and
        // ballVelocity keeps updating.
        if (GameMaster == null)
        {
            ShotBallHit = false;
        }

        if (!ShotBallHit)
        {
            VecLog = BallManager.diff;
        }

        switch (shotType)
        {
            case ShotType.PUSH_SHOT:
            case ShotType.BACK_SHOT:
                break;

        }

    }

    /// <summary>
    /// NomalDynamicFriction and SideRoteDynamicFriction are the two values Update writes into
    /// WallPhysicMaterial.dynamicFriction.
    /// </summary>
    public float NomalDynamicFriction = 0.05f;
    public float SideRoteDynamicFriction = 0.5f;
    /// <summary>
    /// ショットの初速度を決める（一回目）
    /// </summary>
    /// <param name="Vec"></param>
    /// <param name="Distance"></param>
    /// 
    int WallHitCnt = 0;
    public PhysicMaterial WallPhysicMaterial;

    /// <summary>
    /// Sets the horizontal velocity to a per-type factor × Distance × Vec. The velocity is
    /// replaced, not added. For NORMAL_SHOT with Distance 100 and Vec (0, 1), z = 15.4 × 100 × 1.14
    /// = 1755.6. The default 10.5 factor applies only to types with no branch below, which leaves
    /// JUMP_SHOT.
    /// </summary>
    public void ShotInitialVelocity(Vector2 Vec, float Distance)
    {
        WallHitCnt = 0;
        shotType = (ShotType)BallControlUIMaster.MasterGyroType;
        
        ballVec = new Vector3(Vec.x, 0f, Vec.y).normalized;

        Vector3 VecDirFactor = new Vector3(10.5f * (Distance * 1f) * Vec.x, 0f, (10.5f * (Distance * 1f)) * Vec.y);

        if (shotType == ShotType.NORMAL_SHOT)
        {
            VecDirFactor = new Vector3(15.4f * (Distance * 1.14f) * Vec.x, 0f, (15.4f * (Distance * 1.14f)) * Vec.y);
            Debug.Log("ノーマル" + (12f * Distance));
        }
        else if (shotType == ShotType.PUSH_SHOT || shotType == ShotType.R_CENTER_SHOT || shotType == ShotType.L_CENTER_SHOT)
        {
            VecDirFactor = new Vector3(12.1f * Distance * 1.2f * Vec.x, 0f, (12.1f * Distance * 1.2f) * Vec.y);
           Debug.Log("前・右・左" + (11.457f * Distance));
        }
        else if (shotType == ShotType.L_UP_SHOT || shotType == ShotType.R_UP_SHOT)
        {
            VecDirFactor = new Vector3(11.9394f * Distance * 1.2f * Vec.x, 0f, (11.9394f * Distance * 1.2f) * Vec.y);
           Debug.Log("右前・左前" + (10.854f * Distance));
        }
        else if (shotType == ShotType.L_DOWN_SHOT || shotType == ShotType.R_DOWN_SHOT)
        {
            VecDirFactor = new Vector3(9.9495f * Distance * 1.2f * Vec.x, 0f, (9.9495f * Distance * 1.2f) * Vec.y);
           Debug.Log("右後・左後" + (9.045f * Distance));
        }
        else if (shotType == ShotType.BACK_SHOT)
        {
            VecDirFactor = new Vector3(9.2862f * Distance * 0.9f * Vec.x, 0f, (9.2862f * Distance * 0.9f) * Vec.y);
           Debug.Log("後" + (8.442f * Distance));
        }

        // A jump shot resets its per-shot flags and adds vertical speed. The factor is 13.5 ×
        // Distance when gravity y equals exactly -900, otherwise 40 × Distance, then clamped.
        // Distance 100 gives 1350 → 800 under -900 gravity, or 4000 → 850 otherwise. Distance 10
        // under -900 gives 135 → 200.
        if (shotType == ShotType.JUMP_SHOT)
        {
            FloorHitRunOnce = false;
            frameTouch = false;
            FloorHit = false;
            if (Physics.gravity.y == -900)
            {
                VecDirFactor.y = Distance * 13.5f;
            }
            else
            {
                VecDirFactor.y = Distance * 40f;
            }

            VecDirFactor.x /= 1f;
            VecDirFactor.z /= 1f;
            if (Physics.gravity.y == -900)
            {
                VecDirFactor.y = Mathf.Clamp(VecDirFactor.y, 200f, 800f);
            }
            else
            {
                VecDirFactor.y = Mathf.Clamp(VecDirFactor.y, 200f, 850f);
            }
        }
        
        // Wakes the body so a sleeping rigidbody takes the new velocity. StopBall is then cleared
        // on the BallManager.
        rigidbody.WakeUp();
        rigidbody.velocity = VecDirFactor;
        BallManager.StopBall = false;
    }

    bool FloorHitRunOnce = false;
    bool frameTouch = false;

    bool FloorHit;

    SphereCollider myColider;

    public PhysicMaterial NormalBallMaterial;
    public PhysicMaterial JumpBallMaterial;

    /// <summary>
    /// Floor and frame contacts are recorded only during a jump shot. Cushion and ball contacts are
    /// handled for every shot type.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        if (shotType == ShotType.JUMP_SHOT)
        {
            if (collision.gameObject.tag == "Frame_Corner" || collision.gameObject.tag == "Frame_Center" || collision.gameObject.tag == "Frame")
            {
                frameTouch = true;
            }
            else if (collision.gameObject.tag == "Yuka")
            {
                // Marking floor contact stops the per-frame downward push in Update and allows the
                // one-time damping there.
                FloorHit = true;
                
            }
        }

        if (collision.gameObject.tag == "Wall")
        {
            Debug.Log("クッションにHit");

            switch (shotType)
            {
                case ShotType.R_CENTER_SHOT:
                case ShotType.L_CENTER_SHOT:
                case ShotType.L_UP_SHOT:
                case ShotType.R_UP_SHOT:
                case ShotType.L_DOWN_SHOT:
                case ShotType.R_DOWN_SHOT:
                    // Capping at 2 matches the check in Update, which switches back to normal
                    // friction at 2.
                    if (WallHitCnt < 2)
                        WallHitCnt++;
                        break;
            }
        }

        if (collision.gameObject.tag == "Ball")
        {
            Debug.Log("ボールと接触");
            // Removes this ball's vertical velocity before CollisionChangeParameter scales what
            // remains.
            rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0f, rigidbody.velocity.z);
            CollisionChangeParameter(collision.gameObject);
        }
    }


    /// <summary>
    /// ショットの軸回転を決める(2回目)
    /// </summary>
    /// <param name="Distance"></param>
    public void AxisRotation(float Distance)
    {
        // Applies spin as a camera-space axis turned into world space by BallCam, times force ×
        // Distance. ForceMode.Acceleration makes the mass irrelevant. For example, a PUSH_SHOT
        // with Distance 100 gives 36.9 × 100 = 3690 about the camera's right axis. In the
        // "challenge" scene, the six side shots use 53 and PUSH_SHOT uses 35.
        float force = 40f;
        shotType = (ShotType)BallControlUIMaster.MasterGyroType;
        switch (shotType) 
        {
            case ShotType.R_CENTER_SHOT:
                Debug.Log("右設定");
                // Normalizing (0, -0.5, 0) gives (0, -1, 0), the opposite axis of L_CENTER_SHOT's
                // (0, 1, 0), so the two spin in opposite directions.
                ShotVecLog = BallCam.transform.TransformDirection(new Vector3(0, -0.5f, 0).normalized);
                force = 65.26f;

                if (Application.loadedLevelName == "challenge")
                {
                    force = 53f;
                }
                break;
            case ShotType.R_UP_SHOT:
                ShotVecLog = BallCam.transform.TransformDirection(new Vector3(0.5f, -1, 0).normalized);
                force = 65.26f;
                if (Application.loadedLevelName == "challenge")
                {
                    force = 53f;
                }
                break;
            case ShotType.R_DOWN_SHOT:
                ShotVecLog = BallCam.transform.TransformDirection(new Vector3(-1, -0.5f, 0).normalized);
                force = 80f;
                if (Application.loadedLevelName == "challenge")
                {
                    force = 53f;
                }
                break;
            case ShotType.L_CENTER_SHOT:
                ShotVecLog = BallCam.transform.TransformDirection(new Vector3(0, 1, 0).normalized);
                force = 65.26f;
                if (Application.loadedLevelName == "challenge")
                {
                    force = 53f;
                }
                break;
            case ShotType.L_UP_SHOT:
                ShotVecLog = BallCam.transform.TransformDirection(new Vector3(0.5f, 1, 0).normalized);
                force = 65.26f;
                if (Application.loadedLevelName == "challenge")
                {
                    force = 53f;
                }
                break;
            case ShotType.L_DOWN_SHOT:
                ShotVecLog = BallCam.transform.TransformDirection(new Vector3(-1, 0.5f, 0).normalized);
                force = 80;
                if (Application.loadedLevelName == "challenge")
                {
                    force = 53f;
                }
                break;
                
            case ShotType.BACK_SHOT:
                Debug.Log("後ろ設定");     
                // BACK_SHOT and JUMP_SHOT spin about the camera's left axis, while PUSH_SHOT uses
                // its right axis, giving opposite rotation.
                ShotVecLog = BallCam.transform.TransformDirection(Vector3.left);
                Debug.Log("後ろを引いた時の生のDistance:" + Distance);
                force = 100f;
                if (Application.loadedLevelName == "challenge")
                {
                    force = 100f;
                }
                break;

            case ShotType.PUSH_SHOT:
                Debug.Log("前設定");
                ShotVecLog = BallCam.transform.TransformDirection(new Vector3(Vector3.right.x * 1, Vector3.right.y * 1, Vector3.right.z * 1));
                force = 36.9f;
                if(Application.loadedLevelName == "challenge")
                {
                    force = 35f;
                }
                break;

            case ShotType.JUMP_SHOT:
                Debug.Log("ジャンプ設定");
                ShotVecLog = BallCam.transform.TransformDirection(Vector3.left);
                force = 30f;
                break;

           case ShotType.NORMAL_SHOT:
                // Transforming a zero vector gives zero, so NORMAL_SHOT adds no torque whatever
                // the force is.
                ShotVecLog = BallCam.transform.TransformDirection(Vector3.zero);
                force = 40f;
                break;
        }

        rigidbody.AddTorque(ShotVecLog * force * Distance, ForceMode.Acceleration);
    }

    /// <summary>
    /// 衝突時のパラメーターを変更する
    /// </summary>
    public void CollisionChangeParameter(GameObject HitObj)
    {
       
        // The struck ball keeps its horizontal velocity, and its vertical velocity is set to -100.
        HitObj.rigidbody.velocity = new Vector3(HitObj.rigidbody.velocity.x, -100, HitObj.rigidbody.velocity.z);
        
        // The drop a is the stored pre-contact speed minus the current speed. If a exceeds half
        // the stored speed, a strong per-type factor applies; otherwise the factor is 0.9. For
        // NORMAL_SHOT, 1000 before and 400 after gives a = 600 > 500, so the speed becomes 400 ×
        // 0.1 = 40. With 600 after, a = 400, so the speed becomes 540. Every case sets
        // ShotBallHit.
        switch (shotType)
        {
            case ShotType.NORMAL_SHOT:
                ShotBallHit = true;
                float a = ballVelocity - rigidbody.velocity.magnitude;

                if (a > ballVelocity / 2f)
                {
                    rigidbody.velocity = rigidbody.velocity * 0.1f;
                    Debug.Log("バック発動");
                }
                else
                {
                    Debug.Log("バック不発");
                    rigidbody.velocity = rigidbody.velocity * 0.9f;
                }
                break;

            case ShotType.R_CENTER_SHOT:
            case ShotType.L_CENTER_SHOT:
                ShotBallHit = true;
                a = ballVelocity - rigidbody.velocity.magnitude;

                if (a > ballVelocity / 2f)
                {
                    rigidbody.velocity = rigidbody.velocity * 0.6f;
                    Debug.Log("バック発動");
                }
                else
                {
                    Debug.Log("バック不発");
                    rigidbody.velocity = rigidbody.velocity * 0.9f;
                }
                break;

            case ShotType.L_UP_SHOT:
            case ShotType.R_UP_SHOT:
                ShotBallHit = true;

                a = ballVelocity - rigidbody.velocity.magnitude;

                if (a > ballVelocity / 2f)
                {
                    rigidbody.velocity = rigidbody.velocity * 0.125f;
                    Debug.Log("バック発動");
                }
                else
                {
                    Debug.Log("バック不発");
                    rigidbody.velocity = rigidbody.velocity * 0.9f;
                }
                break;

            case ShotType.L_DOWN_SHOT:
            case ShotType.R_DOWN_SHOT:
                ShotBallHit = true;
                a = ballVelocity - rigidbody.velocity.magnitude;

                if (a > ballVelocity / 2f)
                {
                    rigidbody.velocity = rigidbody.velocity * 0.5f;
                    Debug.Log("バック発動");
                }
                else
                {
                    Debug.Log("バック不発");
                }
                // For the two down shots, 0.9 applies after the branch whatever the drop. A large
                // drop therefore scales by 0.5 × 0.9 = 0.45 overall.
                rigidbody.velocity = rigidbody.velocity * 0.9f;
                break;

            case ShotType.JUMP_SHOT:
                ShotBallHit = true;
                a = ballVelocity - rigidbody.velocity.magnitude;
                if (a > ballVelocity / 2f)
                {
                   
                    // Scaling by 0.0005 leaves almost no speed. For example, 400 becomes 0.2.
                    rigidbody.velocity = rigidbody.velocity * 0.0005f;

                    Debug.Log("ジャンプバック発動");
                }
                else
                {
                    Debug.Log("バック不発");
                    rigidbody.velocity = rigidbody.velocity * 0.9f;
                }
                break;

            case ShotType.BACK_SHOT:
                ShotBallHit = true;

                a = ballVelocity - rigidbody.velocity.magnitude;
                if (a > ballVelocity / 2f)
                {
                    rigidbody.velocity = rigidbody.velocity * 0.8f;
                    Debug.Log("バック発動");
                }
                else
                {
                    Debug.Log("バック不発");
                    rigidbody.velocity = rigidbody.velocity * 0.9f;
                }
                break;

            case ShotType.PUSH_SHOT:
                ShotBallHit = true;

                a = ballVelocity - rigidbody.velocity.magnitude;

                if (a > ballVelocity / 2f)
                {
                    rigidbody.velocity = rigidbody.velocity * 0.1f;
                    Debug.Log("バック発動");
                }
                else
                {
                    Debug.Log("バック不発");
                    rigidbody.velocity = rigidbody.velocity * 0.9f;
                }
                break;
        }
    }

    public void JumpScale()
    {
        // Sets the radius to 25 on every call, and Update calls it every frame.
        myColider.radius = 25;
    }
}
