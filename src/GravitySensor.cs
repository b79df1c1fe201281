/*
 * Tracks a ball's height each frame: keeps its rigidbody awake in a middle band, clears
 * BallManager.LifeFlg once it falls below DeadPos, then plays the pocket sound once when it drops
 * into a fixed lower box.
 */
using UnityEngine;

public class GravitySensor : MonoBehaviour {
	public int HitCunt;										//何個オブジェクトと当たったのか.
	public RaycastHit[] GroundHit = new RaycastHit[5];		//何かしらと当たった数だけこの配列に格納.
	public float DeadPos = -114;							//ボールの消える高さ.
	private BallManager manager;							//ボールマネージャー.
	public float tespos_Y = 35f;
	
	private bool SEShotAuthority;							//消えたときにサウンドを出す権利フラグ
	
	void Start () {
		manager = this.GetComponent<BallManager>();
	}

	void Update () {
		// Wakes the body only for local y between DeadPos+10 and tespos_Y; with the defaults, y =
		// -100 wakes it (-110 > -114) but y = -105 does not.
		if (this.transform.localPosition.y < tespos_Y)
		{
			if (this.transform.localPosition.y + -10 > DeadPos){
				this.rigidbody.WakeUp();
			}
		}
		
		if (this.transform.position.y < DeadPos)
		{
			if (manager.LifeFlg == true)
			{
				manager.LifeFlg = false;
				this.SEShotAuthority = true;
			}
		}
		
		if (SEShotAuthority == true)
		{
					if (this.transform.position.y < -318f)
					{
						if (this.transform.position.x > -437)
						{
							if (this.transform.position.x < 437)
							{
								if (this.transform.position.z > -773f)
								{
									if (this.transform.position.z < 773f)
									{
										AudioManager.Instance.PlaySE("pocketIn");
										SEShotAuthority = false;
									}
								}
							}
						}
					}
		}

		HitCunt = 0;
	}
}
