/*
 * Animator state behaviour that loads the "inicio" scene as soon as its state is entered. Leaving
 * the state does nothing.
 */
using UnityEngine;

public class ir_a_inicio : StateMachineBehaviour {

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Application.LoadLevel("inicio");
    }
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }
}
