/*
 * An empty StateMachineBehaviour with no callbacks overridden.
 */
using UnityEngine;

public class Walker : StateMachineBehaviour {

    
}
