/*
 * Animator state behaviour with no overrides, so it adds no callbacks to its states.
 */
using UnityEngine;

public class wifi : StateMachineBehaviour {
    
}
