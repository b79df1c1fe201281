/*
 * A stage button: StageGo plays the tap sound and passes StageNo, its own object, its tk2dSprite
 * and Area_No to ChallengeSelectManager.StageButtonDown.
 */
using UnityEngine;

public class ThisStageNoSet : MonoBehaviour {
	public int StageNo;
	
	public tk2dSprite starSprite;
	public ChallengeSelectManager challengeSelectManager;
	public int Area_No;

	void Start () {
		
	}
	private void StageGo ()
	{
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( "se_ok" );
		
		tk2dSprite _sprite = this.gameObject.GetComponent<tk2dSprite>();
		challengeSelectManager.StageButtonDown(StageNo, this.gameObject, _sprite, Area_No);
	}
}
