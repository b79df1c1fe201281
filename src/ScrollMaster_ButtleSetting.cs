/*
 * Scrolls a row of pages horizontally to the one picked with the left and right buttons, tracking
 * the choice in the index ScrollLen_LogData. Start restores the index from PlayerPrefs under
 * SaveName and jumps to ScrollPos at that index. Each Update eases toward that position, dims and
 * disables whichever button would go past an end, and can enlarge the selected sprite and enable
 * only its button. The button methods change the index by one and save it when Save is set.
 */
using UnityEngine;

/// <summary>
/// スクロールマスター_バトル設定
/// </summary>
public class ScrollMaster_ButtleSetting : MonoBehaviour
{

	//バトルスタートセット
	public float ScrollSpeed = 0.4f; 	//スローにしたい
	public float MaxSize = 1.5f;
	public float MinSize = 0.85f;
	public string SaveName  = string.Empty;


	private bool ProcessingEnd;
	public int ScrollLen_LogData;//現在左何番目か
	public tk2dButton Play_LeftButton;
	public tk2dButton Play_RightButton;

	/// <summary>
	/// Holds the target local X for each index. The index must stay within 0 to Length − 1.
	/// </summary>
	public Vector3[] ScrollPos ;

	public bool SpriteSizeChange;
	public tk2dSprite[] Sprites;
	public bool Save;
	public bool ButtonOff;



	void Start ()
	{
		// If nothing is stored under SaveName, the index starts at 0.
		ScrollLen_LogData = PlayerPrefs.GetInt (SaveName ,0);

		transform.localPosition = new Vector3 (ScrollPos [ScrollLen_LogData].x , transform.localPosition.y , transform.localPosition.z);

	}

	void Update ()
	{
		// The right button stays usable while a next entry exists; with 5 positions, that is for
		// indexes 0 to 3.
		if (ScrollLen_LogData <= ScrollPos.Length - 2) {
			Play_RightButton.enabled = true;
			Play_RightButton.gameObject.GetComponent<tk2dSprite> ().color = new Color (255, 255, 255, 1);
		} else {
			Play_RightButton.enabled = false;
			Play_RightButton.gameObject.GetComponent<tk2dSprite> ().color = new Color (255, 255, 255, 0.3f);		
		}


		if (ScrollLen_LogData > 0) {
			Play_LeftButton.enabled = true;
			Play_LeftButton.gameObject.GetComponent<tk2dSprite> ().color = new Color (255, 255, 255, 1);
		} else {
			Play_LeftButton.enabled = false;
			Play_LeftButton.gameObject.GetComponent<tk2dSprite> ().color = new Color (255, 255, 255, 0.3f);		
		}

		// Lerp moves ScrollSpeed of the remaining gap each frame. From 0 toward 100 at 0.4, x runs
		// 40, 64, 78.4 and so on.
		transform.localPosition = new Vector3(Mathf.Lerp(transform.localPosition.x ,ScrollPos[ScrollLen_LogData].x , ScrollSpeed) ,transform.localPosition.y , transform.localPosition.z );

		// Sprites share indexes with ScrollPos: the selected sprite gets MaxSize and the rest get
		// MinSize. If an exception is thrown, it is logged and the sprites not yet reached keep
		// their old scale.
		if (SpriteSizeChange) {
			try {
				for (int i = Sprites.Length - 1; i >= 0; i--) {
					if (i == ScrollLen_LogData) {
						Sprites [i].scale = new Vector3 (MaxSize, MaxSize, MaxSize);

				
					} else {
						Sprites [i].scale = new Vector3 (MinSize, MinSize, MinSize);
					}
				}
			} catch {
				Debug.LogWarning (gameObject.name + "のサイス変更スプライト内でエラー発生!!");
			}
		}



		if (ButtonOff) {
		
			for (int i = Sprites.Length - 1; i >= 0; i--) {
				// The try is per sprite, so a sprite without a tk2dButton logs a message and the
				// loop goes on.
				try {
					if (i != ScrollLen_LogData) {
						if (Sprites [i].gameObject.GetComponent<tk2dButton> ().enabled) {
							Sprites [i].gameObject.GetComponent<tk2dButton> ().enabled = false;
						}
					}
					if (i == ScrollLen_LogData) {
						Sprites [i].gameObject.GetComponent<tk2dButton> ().enabled = true;
					}
				} catch {
					Debug.Log ("Sprites [" + i + "]:オブジェクト内にtk2d系列のボタンがありませんでした");
				}
			}
		
		}

	}

	/// <summary>
	/// These methods do not bound the index; only the end checks in Update, which disable the
	/// buttons, keep it in range.
	/// </summary>
	public void LeftButton ()
	{
		
		ProcessingEnd = false;
		 SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_ok");
		ScrollLen_LogData = ScrollLen_LogData - 1;
		if (Save) {
			if (SaveName != string.Empty) {
				PlayerPrefs.SetInt (SaveName, ScrollLen_LogData);
			} else {
				Debug.LogWarning ("SaveNameがありません。再設定して下さい");
			}
		}
	}

	public void RightButton ()
	{
		ProcessingEnd = false;
		 SingletonMonoBehaviour<AudioManager>.Instance.PlaySE ("se_ok");
		ScrollLen_LogData = ScrollLen_LogData + 1;
		if (Save) {
			if (SaveName != string.Empty) {
				PlayerPrefs.SetInt (SaveName, ScrollLen_LogData);
			} else {
				Debug.LogWarning ("SaveNameがありません。再設定して下さい");
			}
		}
	
	}





	/// <summary>
	/// Does the same as LeftButton but without the sound.
	/// </summary>
	public void LeftButton_Reset ()
	{
		
		ProcessingEnd = false;
		ScrollLen_LogData = ScrollLen_LogData - 1;
		if (Save) {
			if (SaveName != string.Empty) {
				PlayerPrefs.SetInt (SaveName, ScrollLen_LogData);
			} else {
				Debug.LogWarning ("SaveNameがありません。再設定して下さい");
			}
		}
	}






}
