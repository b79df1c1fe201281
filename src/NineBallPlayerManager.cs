/*
 * Holds counters for up to four players: FoulCount and RackCount indexed from 0, and a one-based
 * CurrentPlayer set to 1 on Start. Every Update case is empty.
 */
using UnityEngine;

public class NineBallPlayerManager : MonoBehaviour {
	/* ナインボールプレイヤーマネージャー
	 * プレイヤーの人数の管理、現在のプレイヤー
	 * フォールカウンターと、ラック獲得カウンター.
	 */
	
	public int PlayerNumberPeople;
	public int ThisRack;
	public int CurrentPlayer;
	public int[] FoulCount = new int[4];
	public int[] RackCount = new int[4];
	
	void Start () {
		CurrentPlayer = 1;
	}
	
	void Update () {
		switch (this.CurrentPlayer){
		case 1://プレイヤー１のターン.
			break;
		case 2://プレイヤー２のターン.
			break;
		case 3://プレイヤー３のターン.
			break;
		case 4://プレイヤー４のターン.
			break;
		}		
	}
}
