using UnityEngine;

/// <summary>
/// Placeholder for the select screen's text localisation; ChallengeSelectManager reads the
/// "Language" setting itself.
/// </summary>
public class TextLocalize : MonoBehaviour {
}
