/*
 * Freezes the physics and scripts under this object while pausing is true, and restores them when
 * it turns false. Update compares pausing with prevPausing, so Pause and Resume each run once per
 * change, not every frame. Pause records each active child Rigidbody's velocities and puts it to
 * sleep. It then disables the enabled scripts outside ignored objects. Resume gives back those
 * same bodies and scripts, using the arrays Pause filled.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// While pausing, the rigid bodies under this object are stopped and its other scripts are
/// disabled; when pausing ends, the velocities and scripts come back.
/// </summary>
public class Pausable : MonoBehaviour {
	public bool pausing;
	public GameObject[] ignoreGameObjects;						//止めないオブジェクト
	private bool prevPausing;
	private Rigidbody[] pausedBodies;
	private Vector3[] savedVelocity;
	private Vector3[] savedAngularVelocity;
	private List<MonoBehaviour> pausedScripts = new List<MonoBehaviour>();

	void Update () {
		if (prevPausing != pausing) {
			if (pausing) {
				Pause();
			} else {
				Resume();
			}
			prevPausing = pausing;
		}
	}

	void Pause () {
		pausedBodies = gameObject.GetComponentsInChildren<Rigidbody>(false);
		savedVelocity = new Vector3[pausedBodies.Length];
		savedAngularVelocity = new Vector3[pausedBodies.Length];
		for (int i = 0; i < pausedBodies.Length; i++) {
			savedVelocity[i] = pausedBodies[i].velocity;
			savedAngularVelocity[i] = pausedBodies[i].angularVelocity;
			pausedBodies[i].Sleep();
		}
		pausedScripts.Clear();
		foreach (MonoBehaviour script in gameObject.GetComponentsInChildren<MonoBehaviour>(false)) {
			// Skipping this component keeps Update watching pausing. Skipping already disabled
			// scripts stops Resume from enabling them. ignoreGameObjects shields scripts only, not
			// rigid bodies.
			if (script != this && script.enabled && !Ignored(script.transform)) {
				script.enabled = false;
				pausedScripts.Add(script);
			}
		}
	}

	void Resume () {
		// prevPausing starts false, so a Pause always runs before this and the arrays are never
		// null here.
		for (int i = 0; i < pausedBodies.Length; i++) {
			pausedBodies[i].WakeUp();
			pausedBodies[i].velocity = savedVelocity[i];
			pausedBodies[i].angularVelocity = savedAngularVelocity[i];
		}
		foreach (MonoBehaviour script in pausedScripts) {
			script.enabled = true;
		}
		pausedScripts.Clear();
	}

	bool Ignored (Transform target) {
		// Walks from the script's object up through every parent, so an ignored object also
		// shields its whole subtree.
		for (Transform t = target; t != null; t = t.parent) {
			foreach (GameObject ignore in ignoreGameObjects) {
				if (ignore == t.gameObject) {
					return true;
				}
			}
		}
		return false;
	}
}
