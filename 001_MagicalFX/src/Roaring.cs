/*
 * When the animator leaves this state, fetches AnimationStates through the object's Linker
 * component and calls RoarFinished on it.
 */
using UnityEngine;

public class Roaring : StateMachineBehaviour 
{
public AnimationStates AnimationStates;

	override public void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {

AnimationStates = animator.gameObject.GetComponent<Linker>().AnimationStates;

AnimationStates.RoarFinished();
		}

}
