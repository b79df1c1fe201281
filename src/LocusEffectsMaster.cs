/*
 * Moves this trail-effect object onto the ball each frame while the ball is moving and alive;
 * otherwise it stays where it is.
 */
using UnityEngine;

public class LocusEffectsMaster : MonoBehaviour {
	
	private TrailRenderer MyTrailRenderer;					//軌跡のParticleがついている.
	public BallManager BallManager;							//ボール情報をくれ.
	
	void Start () {
		
		// If the lookup throws, a warning is logged and the object is deactivated.
		try{
		MyTrailRenderer = this.gameObject.GetComponent<TrailRenderer>();
		}catch{										//なかったらエラーを出して起動しない仕組み.
			Debug.LogWarning("ボール軌跡エフェクトマスターオブジェクト内にトレイルレンダラーが入ってません。機能を停止させます");
			this.gameObject.SetActive(false);
		}
		
	}
	
	void Update () {
		if ((this.BallManager.StopBall == false)&&(this.BallManager.LifeFlg == true)){
			transform.position = new Vector3(this.BallManager.gameObject.transform.position.x, this.BallManager.gameObject.transform.position.y, this.BallManager.gameObject.transform.position.z);
		}else{
			
		}
	}
}
