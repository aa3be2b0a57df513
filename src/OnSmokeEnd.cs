/*
 * Deactivates the animated object when its attached animator state exits, hiding the effect once
 * that state ends.
 */
using UnityEngine;

public class OnSmokeEnd : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.gameObject.SetActive(false);
    }
}
