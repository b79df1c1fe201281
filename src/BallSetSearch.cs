/*
 * Searches for a free spot for a ball. It steps the DummyHit probe through the SetPos transforms
 * in order, waiting briefly at each until DummyHit.InstallationOkFlg turns true. It then stores
 * the spot in PosLog, or SetPos[0] if every spot failed, and raises SearchEnd for pollers such as
 * EightBallRules.
 */
using UnityEngine;
using System.Collections;

public class BallSetSearch : MonoBehaviour {
	
	[SerializeField]
	private Transform[] SetPos = new Transform[122];
	
	public bool SearchEnd;
	
	public DummyHit DummyHit;
	
	private int Len;
	
	private bool Error; 
	
	public Vector3 PosLog;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		SetPosSearch();
		if(Input.GetKeyDown("a")){
			StartCoroutine("SetPosSearch");
		}
	}
	
	public IEnumerator SetPosSearch () {
		// State is reset only when the probe is inactive, so starting the search again while it
		// runs continues from the current Len.
		if(!DummyHit.gameObject.activeInHierarchy){
			SearchEnd = false;
			Error = false;
			Len = 0;
			DummyHit.gameObject.transform.position = SetPos[0].position;
			PosLog = SetPos[0].position;
			DummyHit.InstallationOkFlg = false;
			DummyHit.gameObject.SetActive(true);
		}
		while(!DummyHit.InstallationOkFlg){
			DummyHit.gameObject.transform.position = SetPos[Len].position;
			yield return new WaitForSeconds(0.01f);
			if(!DummyHit.InstallationOkFlg){
				// Reaching the last index without success ends the loop with Error set, so Len
				// never runs past the array.
				if(Len == SetPos.Length-1){
					Error = true;
					break;
				}
				Len++;
			}
			yield return 0;
		}
		if(Error){
			PosLog = SetPos[0].position;
			DummyHit.gameObject.SetActive(false);
			SearchEnd = true;
		}else{
			PosLog = SetPos[Len].position;
			DummyHit.gameObject.SetActive(false);
			SearchEnd = true;
		}
		
	}
}
