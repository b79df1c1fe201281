/*
 * Shows this object's MeshRenderer on the ball at LifeObj[1] only when GameTypeNumber is 0, a shot
 * is allowed and that ball exists; otherwise the renderer is hidden.
 */
using UnityEngine;

public class MaercerPos : MonoBehaviour {
	public GameMaster GameMaster;
	public SpriteRenderer MaercerRenderer;
	private MeshRenderer Rend;
	void Start () {
		Rend = this.gameObject.GetComponent<MeshRenderer>();
	}
	
	void Update () {
		if ((this.GameMaster.LifeObj.Count > 1)&&(this.GameMaster.LifeObj[1] != null) && (this.GameMaster.GameTypeNumber == 0)&&(this.GameMaster.ShotFlg)){//2番目が存在していてナインボールでショット可能なら.
			Rend.enabled = true;
			transform.position = this.GameMaster.LifeObj[1].transform.position;													//2番目のボールの座標に飛ばす.
		}else{
			Rend.enabled = false;//レンダーを無効化.
		}
	}
}
