// Stand-in for exSpriteAnimation, a sprite-animation plugin: the scripts only look it up, so it
// holds nothing.
using UnityEngine;

public class exSpriteAnimation : MonoBehaviour {
}
