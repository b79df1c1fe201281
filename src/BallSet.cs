/*
 * Moves a placement marker past balls on the table until it finds a free spot, then reports or
 * fills that spot. While its trigger overlaps a Ball, the marker jumps MoveSpeed beyond that ball
 * along the current route: up in Z, or right or left in X. Hitting a Wall sends it to
 * OnePocketStartPosObj[8], and Update then rotates the route from Up to Right to Left and back.
 * Once 0.06 seconds pass with no contact, normal mode sets OnePocketRules.BallGroundOKFlg.
 * Repayment mode, entered through RepaymentPlayerDate, instead drops the stored ball onto the spot
 * and marks its point collider complete.
 */
using UnityEngine;

public class BallSet : MonoBehaviour
{
    /// <summary>
    /// These are the values for BallRoute. Normal and Repayment below are a separate set for
    /// InstallationMode, so Up and Normal both being 0 does not clash.
    /// </summary>
    private const int Up = 0;
    private const int Right = 1;
    private const int Left = 2;
    private const int Normal = 0;
    private const int Repayment = 1;
    public OnePocketRules OnePocketRules;   //章育て用のルールスクリプト
    /// <summary>
    /// The gap, in world units along the route's axis, placed between a touched ball and the
    /// marker.
    /// </summary>
    public int MoveSpeed = 42;              //折り返しポイント
    /// <summary>
    /// Seconds since the marker last overlapped something; it resets to 0 on every frame that
    /// ObjectContact is true.
    /// </summary>
    public float ElapsedFrame;  //経過時間
    public int BallRoute;//球がどのルートを通るか
    public bool ObjectContact;//触れたか
    public int InstallationMode;//設置するのが通常か補充か
    public GameObject PointColliderDate;//接触点のゲームオブジェクトを格納する
    private GameObject LogBall;//格納する球情報

    /// <summary>
    /// Set when a wall sends the marker to the reset point. Update clears it after advancing the
    /// route once.
    /// </summary>
    private bool DirectionSwitching;

    void OnTriggerStay(Collider HitObj)
    {

        // Example: on the Up route, touching a ball at z 100 moves the marker to z 142 and keeps
        // its x and y. If that spot is also taken, the next overlap pushes it on again.
        switch (BallRoute)
        {
            case Up:
                if (HitObj.gameObject.tag == "Ball")
                {
                    ObjectContact = true;
                    transform.position = new Vector3(transform.position.x,
                                                 transform.position.y,
                                                 HitObj.gameObject.transform.position.z + MoveSpeed);
                }
                break;

            case Right:
                if (HitObj.gameObject.tag == "Ball")
                {
                    ObjectContact = true;
                    transform.position = new Vector3(HitObj.gameObject.transform.position.x + MoveSpeed,
                                                 transform.position.y,
                                                 transform.position.z);
                }
                break;

            case Left:
                if (HitObj.gameObject.tag == "Ball")
                {
                    ObjectContact = true;
                    transform.position = new Vector3(HitObj.gameObject.transform.position.x - MoveSpeed,
                                                 transform.position.y,
                                                 transform.position.z);

                }
                break;
        }//折り返しはチームの数だけつくる

    }
    /// <summary>
    /// Wall entry always sends the marker to the same reset point whatever the route; the route
    /// itself advances in Update.
    /// </summary>
    void OnTriggerEnter(Collider HitObj)
    {
        if (HitObj.gameObject.tag == "Wall")
            {
            ObjectContact = true;
            transform.position = this.OnePocketRules.OnePocketStartPosObj[8].transform.position;
            DirectionSwitching = true;
        }
    }

    void OnTriggerExit(Collider HitObj)
    {
        // Any exit clears contact, even if the marker still overlaps another collider; the next
        // OnTriggerStay sets it again.
        ObjectContact = false;
    }

    void Update()
    {

        if (ObjectContact)
            ElapsedFrame = 0.00f;
        else
        {
            ElapsedFrame += Time.deltaTime;
        }

        // The route changes only while the marker sits on the reset point (Unity's approximate
        // Vector3 equality): Up goes to Right, Right to Left, and Left back to Up.
        if (transform.position == OnePocketRules.OnePocketStartPosObj[8].transform.position && DirectionSwitching)//壁に当たっている時だけ
        {
            switch (BallRoute)
            {
                case Up:
                    BallRoute = 1;
                    DirectionSwitching = false;
                    break;
                case Right:
                    BallRoute = 2;

                    DirectionSwitching = false;
                    break;

                case Left:
                    BallRoute = 0;

                    DirectionSwitching = false;
                    break;

            }
        }

        // At 60 frames per second this takes about four contact-free frames (4 × 0.0167 ≈ 0.067).
        if (ElapsedFrame >= 0.06f)
        {

            switch (InstallationMode)
            {
                case Normal:
                    // Normal mode resets the route to Up for the next search and tells the rules
                    // that the spot is clear.
                    BallRoute = 0;
                    ElapsedFrame = 0;
                    OnePocketRules.BallGroundOKFlg = true;

                    break;

                case Repayment:

                    //球がないとき(流し込んだ時だけ)
                    if (!PointColliderDate.GetComponent<PointBallGet>().BallSetCompletion)
                    {
                        switch (BallRoute)
                        {
                            //上から入れる
                            case Up:
                                // LogBall is set only by RepaymentPlayerDate, which is also what
                                // switches to this mode. The ball is marked stopped and live, has
                                // its velocity zeroed, is moved onto the marker and is given the
                                // fixed orientation (270, 180, 0).
                                ElapsedFrame = 0;
                                ObjectContact = true;
                                LogBall.GetComponent<BallManager>().StopBall = true;
                                LogBall.GetComponent<BallManager>().LifeFlg = true;
                                LogBall.rigidbody.velocity = new Vector3(0, 0, 0);
                                LogBall.transform.position = transform.position;
                                LogBall.transform.rotation = Quaternion.Euler(270, 180, 0);
                                PointColliderDate.GetComponent<PointBallGet>().BallSetCompletion = true;
                                break;

                            //右から入れる
                            case Right:
                                // Assigning the position to itself leaves the marker where it is.
                                transform.position = new Vector3(transform.position.x,
                                                             transform.position.y,
                                                             transform.position.z);
                                ElapsedFrame = 0;
                                ObjectContact = true;
                                LogBall.GetComponent<BallManager>().StopBall = true;
                                LogBall.GetComponent<BallManager>().LifeFlg = true;
                                LogBall.rigidbody.velocity = new Vector3(0, 0, 0);
                                LogBall.transform.position = transform.position;
                                LogBall.transform.rotation = Quaternion.Euler(270, 180, 0);
                                PointColliderDate.GetComponent<PointBallGet>().BallSetCompletion = true;
                                break;

                            //左から入れる
                            case Left:
                                transform.position = new Vector3(transform.position.x,
                                                             transform.position.y,
                                                             transform.position.z);
                                ElapsedFrame = 0;
                                ObjectContact = true;
                                LogBall.GetComponent<BallManager>().StopBall = true;
                                LogBall.GetComponent<BallManager>().LifeFlg = true;
                                LogBall.rigidbody.velocity = new Vector3(0, 0, 0);
                                LogBall.transform.position = transform.position;
                                LogBall.transform.rotation = Quaternion.Euler(270, 180, 0);
                                PointColliderDate.GetComponent<PointBallGet>().BallSetCompletion = true;
                                break;

                        }
                    }

                    break;
            }
        }

    }



    /// <summary>
    /// Switches to repayment mode and stores the point collider and the ball that the repayment
    /// branch uses; nothing in this class switches back to Normal.
    /// </summary>
    public void RepaymentPlayerDate(GameObject PointCollider , GameObject Ball)
    {
        InstallationMode = Repayment;
        PointColliderDate = PointCollider;
        LogBall = Ball;
    }

}
