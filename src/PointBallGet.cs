/*
 * Holds the balls pocketed by one player, or by an object named "Hole", and keeps point in step
 * with them. For a player, GetPoint appends to GetBall and raises point, DownPoint removes the
 * first ball as a foul penalty, and a negative point is a debt. For a hole, point counts down as
 * balls arrive. OnePocketRules sets LiquidationTrigger to have held balls returned one per
 * settlement pass, after which Update turns the remaining count back into points one per frame.
 */
using UnityEngine;

public class PointBallGet : MonoBehaviour 
{
	public GameMaster GameMaster;
	
	public int point,cnt;
	
	public bool BallGroundOKFlg;
	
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
		else if(GetBallLength > 0  && gameObject.name != "Hole")
		{
			// Gives back one point per frame for balls still held after a settlement. Example:
			// with point -1 and three balls, one ball is returned, point reaches 0, GetBallLength
			// falls from 3 to 2, and two frames later point is 2.
			point++;
			GetBallLength--;
			
		}
		
		if(point < 0 && GetBall[0] != null)
			BallRelocation = true;
	}
	
	void OnTriggerExit(Collider HitObj)
	{
		GetPoint(HitObj.gameObject);
	}
	
	#region 得点減少
	
	public void DownPoint()
	{
		
		if(gameObject.name != "Hole")
		{
		
			// With fewer than three players, point drops even from zero, so a foul with no balls
			// creates a debt; with three or more, it drops only when a ball was removed.
			if(GameMaster.PlayerNumberPeople < 3)
			{
				if(point > 0)
				{
					// Drops GetBall[0] by shifting the rest down, e.g. point 3 holding A,B,C
					// leaves B,C.
					while(cnt != point-1)
					{
						GetBallLog[cnt] = GetBall[cnt+1].gameObject;
						cnt++;
						
					}
					GetBall = new GameObject[15];
				
					for(int i=cnt;i>0;i--)
					{
						Debug.Log(i);
					
						GetBall[i-1] = GetBallLog[i-1].gameObject;
						cnt--;
					}
					
					
					GetBallLog = new GameObject[15];
				}
				point--;
			}
			//ナインが３人以上の場合以下処理に切り替える
			else
			{
				if(point > 0)
				{
					while(cnt != point-1)
					{
						GetBallLog[cnt] = GetBall[cnt+1].gameObject;
						cnt++;
						
					}
					GetBall = new GameObject[15];
				
					for(int i=cnt;i>0;i--)
					{
						Debug.Log(i);
					
						GetBall[i-1] = GetBallLog[i-1].gameObject;
						cnt--;
					}
					
					
					GetBallLog = new GameObject[15];
					point--;
				}
			}
		}
		
	}
	#endregion
	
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
			
			// The decrement in the ending branch leaves GetBallLength as the count of balls still
			// held after the one just returned; for a player, Update turns that count back into
			// points.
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
				
				if(gameObject.name != "Hole")
				{
				// While in debt, a newly pocketed ball fills the first free slot and leaves point
				// unchanged; settlement hands the balls back from slot 0.
				if(point < 0)
				{
					int z = 0;
					while(GetBall[z] != null) z++;
					
					GetBall[z] = HitObj.gameObject;
				}
				else
				{
					GetBall[point] = HitObj.gameObject;
					point++;
				}
				}
				else
				{
					// A hole indexes by the number of balls taken so far, since its point counts
					// down from 0.
					int z = point*-1;
					
					GetBall[z] = HitObj.gameObject;
					
					point--;
				}
			}
	}
	
	#endregion
	
	//１ラックが終了したときにリセットする変数
	public void VariableReset()
	{
		
		// Clears per-rack state; OnePocketRules calls this on all four player collectors after a
		// rack is won.
		GetBall = new GameObject[15];
		GetBallLog = new GameObject[15];
		point = 0;
		cnt = 0;
		BallGroundOKFlg = false;
		BallRelocation = false;
		RepaymentImpossible = false;
		BallSetCompletion = false;
		SetAwake = false;
		GetBallLength = 0;
		LiquidationTrigger = false;
	}
}
