using UnityEngine;
///使用場所：ゲーム内のどこか。

//iPhone
#if UNITY_IPHONE
using FlurryPluginWrapperN;
#endif

public class DummyHit : MonoBehaviour {

    public bool InstallationOkFlg = false;

    public bool AICollider = false;

    public bool EightBallSet = false;

    public bool StartActive = false;
    public GameMaster GameMaster;

    GameObject[] ball = new GameObject[15];



    // Use this for initialization
    void Start () {

        if (EightBallSet == false)
        {
            ball = new GameObject[15];


            for (int i = 14; i >= 0; i--)
            {
                ball[i] = GameMaster.BallObj[i + 1];

            }
        }
        else
        {
            ball = new GameObject[16];


            for (int i = 15; i >= 0; i--)
            {
                ball[i] = GameMaster.BallObj[i];

            }
        }

        this.gameObject.SetActive(StartActive);
    }

    // Update is called once per frame
    /// 
    /// このスクリプトは配置するときにボールとの距離が適切かどうか
    /// を計算する。 
    /// 
    /// 
    /// 配置OKかどうかは　InstallationOkFlgに入る。
    void Update()
    {
        bool InstallationJudgment = false;

       
        
        //ＡＩ配置制限ライン

        if(AICollider == true)
        {
            if (transform.position.x < 313f && transform.position.x > -313f
                && transform.position.z < 646f && transform.position.z > -646f)
            {

                InstallationJudgment = false;

            }
            else
            {
                InstallationJudgment = true;
            }
        }


        for (int i = 0; i <= ball.Length - 1; i++)
        {
            float distance = Vector3.Distance(transform.position, ball[i].transform.position);

            if (((transform.position.x - ball[i].transform.position.x) * (transform.position.x - ball[i].transform.position.x)
                + (transform.position.y - ball[i].transform.position.y) * (transform.position.y - ball[i].transform.position.y)
                + (transform.position.z - ball[i].transform.position.z) * (transform.position.z - ball[i].transform.position.z))
                <= (ball[i].GetComponent<SphereCollider>().radius + GetComponent<SphereCollider>().radius)
                * (ball[i].GetComponent<SphereCollider>().radius + GetComponent<SphereCollider>().radius))
            {
                InstallationJudgment = true;

                Debug.Log("ボール同士がHit");
            }
        }

        if (InstallationJudgment)
        {
            InstallationOkFlg = false;
        }
        else
        {
            InstallationOkFlg = true;
        }
    }
}
