/*
 * Each frame lights one ball sprite per shot left, MaxShotNumber minus ShotNumber: 6 − 2 = 4 shows
 * sprites 0–3 and hides 4 and 5.
 */
using UnityEngine;

public class BallNumberUI : MonoBehaviour {
	public ChallengeRules ChallengeRules = null;
	int Number = 0;	
	
	public GameObject[] BallSprite = new GameObject[6];
	
	void Update () {
		
		Number = ChallengeRules.MaxShotNumber - ChallengeRules.ChallengeMaster.BallTouchManager.ShotNumber;
		
		for(int i = 0; i < 6;i++)
		{
			if(i < Number)
			{
				BallSprite[i].SetActive(true);
			}else{
				BallSprite[i].SetActive(false);
			}
		}
	}
}
