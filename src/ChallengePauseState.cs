/*
 * Escape toggles pause, and reaching GameState 5 or 6 forces it off. PauseOn acts only in state 4:
 * it sets Pausable.pausing, calls ResultFade.Initialization(0, 0) and shows the help window.
 * PauseOff clears the flag, calls it with a 0.5 s time and hides the window.
 */
using UnityEngine;

public class ChallengePauseState : MonoBehaviour {
	public ResultFade ResultFade;
	
	public Pausable Pausable;
	
	public GameObject HelpWindow;
	
	public ChallengeProduction cp;
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){// MENU = Escape Key
			if(Pausable.pausing == false){
				PauseOn();	
			} else {
				PauseOff();
			}
		}
		
		if(cp.GameState == 5 || cp.GameState == 6) {
			if(Pausable.pausing) {
				PauseOff();
			}
		}
	}
	
	public void PauseOn() {
		if(cp.GameState != 4){ return; } // すでにポーズがうごいていたら(GameStateに問題があった場合)もう一度ARROWを表示させない
		
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( "se_ok" );
		Pausable.pausing = true;
		ResultFade.Initialization(0,0f);
		HelpWindow.SetActive(true);
	}

	public void PauseOff() {
		SingletonMonoBehaviour<AudioManager>.Instance.PlaySE( "se_ok" );
		Pausable.pausing = false;
		ResultFade.Initialization(1,0.5f);
		HelpWindow.SetActive(false);
	}
}
