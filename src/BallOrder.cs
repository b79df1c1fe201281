/*
 * Each frame, once the ball's BallManager reports a legal pocket-in, hands the ball to the rule's
 * DedBallSet and removes only this component, so the handoff happens once.
 */
using UnityEngine;


//ボールを穴に落とした時に破棄するクラス

//ルールオブジェクトを綴るのに必要なスクリプト

public class BallOrder : MonoBehaviour {

	
	//どのルールのスクリーを使用しているか
	public ChallengeRules Rule;
    private BallManager BallManagerSc;
        //ボールマネージャスクリプトの取得
	void Awake()
	{
		Init();
	}
	
	//ボールの状態取得初期化処理
	public void Init ()
	{
        Debug.Log("初期化に成功しました");
		BallManagerSc = this.GetComponent<BallManager>();
	}
	
	void Update ()
	{
		//ポケットインしたか。
		if(BallManagerSc.legalPocketIn == true)
		{
			Rule.DedBallSet(gameObject);

            Debug.Log("格納しました");

            Destroy(this);
            
        }
	}
}
