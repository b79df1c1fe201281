using UnityEngine;

public class EightBallButtonTiming : MonoBehaviour {

	public tk2dButton BreakingBallButton;
	public tk2dButton Pausebutton;
	public EightBallRules Rules;
	public BallControlUIMaster BallControlUI;
	public GameMaster GM;
	public BallTouchManager BallTouchManager;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Buttons and ball touch are only live in GameState 1, the judging state; in every other
		// state shot, pause and ball touch stay off.
		if(Rules.GameState == 1){
			if(BallControlUI.WindowPosState == 0 && Rules.ProductionFlg == false){
				Pausebutton.enabled = true;
				BallTouchManager.enabled = true;
			}else{
				Pausebutton.enabled = false;
				BallTouchManager.enabled = false;
			}
			// The shot button needs both a shot to be allowed and no animation running, so a shot
			// cannot start mid-animation.
			if(GM.ShotFlg == true && Rules.ProductionFlg == false){
				BreakingBallButton.enabled = true;		
			}else{
				BreakingBallButton.enabled = false;
			}
		}else{
			Pausebutton.enabled = false;
			BreakingBallButton.enabled = false;
			BallTouchManager.enabled = false;
		}
	}
}
