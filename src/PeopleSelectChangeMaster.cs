using UnityEngine;

/// <summary>
/// The player-count selector's state on the title; ChangeEnd is set once the game is started.
/// </summary>
public class PeopleSelectChangeMaster : MonoBehaviour {
	public bool ChangeEnd;
}
