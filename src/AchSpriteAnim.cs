/*
 * Plays a one-shot fade. With State at 0 the sprite's alpha climbs, a sound plays once during a
 * TimeLimit-second hold, and the alpha falls. ProcessingCompletion then turns true and the object
 * deactivates itself in state 3. Initialization resets the counters to start it again.
 */
using UnityEngine;

public class AchSpriteAnim : MonoBehaviour {
	public tk2dSprite MySprite;
	public bool ProcessingCompletion;
	private float Ach;
	private float timer;//0.8秒でウェイトをはさむ
	public float TimeLimit = 0.8f;
	public float TransmissionRate = 0.15f;
	public AudioClip SE;
	public bool SeShot;

	public int State = 3;//最初に0にすると実行される。

	void Start () {
	
	}

	void Update () {
		switch (State) {
		case 0:
			MySprite.color = new Color (255, 255, 255, Ach);
			Ach += TransmissionRate;
			// Alpha moves per frame, not per second: at 0.15 it goes from 0 to 1.5 in 10 frames.
			if (Ach >= 1.5f) {
				State = 1;
			}
			break;
		case 1:
			timer = timer + Time.deltaTime;
			if (!SeShot) {
				audio.PlayOneShot (SE);
				SeShot = true;
			}
			if (timer >= TimeLimit) {
				State = 2;
			}
			break;
		case 2:
			MySprite.color = new Color (255, 255, 255, Ach);
			Ach -= TransmissionRate;
			if (Ach <= -1f) {
				ProcessingCompletion = true;
				State = 3;
			}
			break;
		case 3:
			gameObject.SetActive (false);
			break;
		}
	}
	public void Initialization(){
		SeShot = false;
		gameObject.SetActive (true);//一回だけ使わない使用のオブジェクトは、のちに再利用する性も考えられるので、SetActiveのflagを変更
		Ach = 0;//透過率リセット
		timer = 0;//タイマーリセット
		ProcessingCompletion = false;//準備完了
		State = 0;//状態リセット
	}
}
