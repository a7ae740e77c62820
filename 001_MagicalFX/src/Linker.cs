using UnityEngine;

/// <summary>
/// Sits on an animal's animator object and names the AnimationStates its state behaviours report to.
/// </summary>
public class Linker : MonoBehaviour {

	public AnimationStates AnimationStates;
}
