/*
 * Holds GUIText and BallShot references; Start and Update are empty.
 */
using UnityEngine;

public class HenkaDebug : MonoBehaviour {
	
	public GUIText Text;
	
	public BallShot testShot;
	
	void Start () {
	}
	
	void Update () {
	}
}
