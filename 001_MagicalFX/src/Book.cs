using UnityEngine;

/// <summary>
/// The in-game book that AnimationStates opens and closes.
/// </summary>
public class Book : MonoBehaviour {
}
