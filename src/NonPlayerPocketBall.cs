/*
 * Collects non-cue balls that leave its trigger into GetBall, recording them as an ever more
 * negative point, and later hands them back one at a time. Update sets BallRelocation while point
 * is negative and a ball is held. Once something sets LiquidationTrigger, MinusPointBallRelocation
 * runs every frame: it passes the first held ball to the BallSet on BallCollider, waits for
 * BallSetCompletion, then drops that ball from the list and raises point by one, repeating until
 * the debt or the list runs out.
 */
using UnityEngine;

public class NonPlayerPocketBall : MonoBehaviour 
{	
	public GameMaster GameMaster;
	
	public int point,cnt;
	public bool BallRelocation
	,RepaymentImpossible;
	
	public GameObject BallCollider;
	
	public bool BallSetCompletion,SetAwake;
	
	public int GetBallLength;
	
	private GameObject[] RelocationBallLog = new GameObject[15];
	
	public GameObject[] GetBall = new GameObject[15];
	public GameObject[] GetBallLog = new GameObject[15];
	
	private int RepaymentState;
	
	public bool LiquidationTrigger;
	
	public OnePocketRules OnePocketRules;
	
	public AudioClip TapSE;
	
	// Update is called once per frame
	void Update () 
	{
		
		if(LiquidationTrigger)
		{
			MinusPointBallRelocation();
		}
		
		if(point < 0 && GetBall[0] != null)
			BallRelocation = true;
	}
	
	void OnTriggerExit(Collider HitObj)
	{
		GetPoint(HitObj.gameObject);
	}
	
	#region 得点球清算用関数
	
	public void MinusPointBallRelocation()
	{
		Debug.Log("GetBallLength:"+GetBallLength);
		
		switch(RepaymentState)
		{
		case 0:
			
			if(SetAwake == false)
			{
				GetBallLength = 0;
				
				for(int z=GetBall.Length;z > 0; z--)
				{
					if(GetBall[z-1] != null)
					{
						GetBallLength++;
					}
				}

				RepaymentImpossible = false;
				BallCollider.SetActive(true);
				BallCollider.GetComponent<BallSet>().RepaymentPlayerDate(gameObject,GetBall[0]);
				SetAwake = true;
			}
			else if(BallSetCompletion)
			{
				audio.PlayOneShot(TapSE);
				RepaymentState++;
			}
			break;
			
			case 1:
			
			Debug.Log("cnt:"+cnt);
			// Shifts every ball down one slot through GetBallLog, dropping slot 0, the ball just
			// handed back; e.g. with A,B,C held, cnt stops at 2, GetBall becomes B,C and the copy
			// loop brings cnt back to 0.
			while(cnt != GetBallLength-1)
			{
				GetBallLog[cnt] = GetBall[cnt+1].gameObject;
				cnt++;
				
			}
			GetBall = new GameObject[15];
			
			for(int i=cnt;i>0;i--)
			{
				GetBall[i-1] = GetBallLog[i-1].gameObject;
				cnt--;
			}
			
			
			GetBallLog = new GameObject[15];
			
			point++;
			
			// Settlement ends when the debt is cleared or nothing is left to return; otherwise
			// state 0 re-arms for the next ball.
			if(GetBallLength == 0 || point >= 0 || GetBall[0] == null)
			{
				
				GetBallLength--;
				BallCollider.SetActive(false);
				BallCollider.transform.position = OnePocketRules.OnePocketStartPosObj[8].transform.position;
				
				BallCollider.GetComponent<BallSet>().ObjectContact = false;
				BallRelocation = false;
				SetAwake = false;
				BallSetCompletion = false;
				RepaymentImpossible = false;
				LiquidationTrigger = false;
				RepaymentState = 0;
			}
			else
			{
				BallSetCompletion = false;
				SetAwake = false;
				RepaymentState = 0;
			}
			break;
			
		}
		
	}
	
	#endregion
	
	
	
	#region 得点球獲得
	
	public void GetPoint(GameObject HitObj)
	{
			if(HitObj.gameObject.tag == "Ball" && GameMaster.BallObj[0].gameObject.name != HitObj.gameObject.name)
			{
				// The slot is the number of balls already taken: point 0 fills slot 0 and becomes
				// -1, then point -1 fills slot 1, and so on.
				int z = point*-1;
				GetBall[z] = HitObj.gameObject;
				point--;
			}
	}
	
	#endregion

}
