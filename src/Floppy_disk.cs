using UnityEngine;

/// <summary>
/// Destroys the parent of the animated object, so the Animator must sit on a child.
/// </summary>
public class Floppy_disk : StateMachineBehaviour
{
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator anim, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Destroy(anim.gameObject.transform.parent.gameObject);
    }
}
