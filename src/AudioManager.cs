using UnityEngine;

/// <summary>
/// The audio object that PlayerController looks up by its tag.
/// </summary>
public class AudioManager : MonoBehaviour {
}
