/*
 * Animator state behaviour type with no callbacks overridden, so it adds no behaviour.
 */
using UnityEngine;

public class ShakeSpeed : StateMachineBehaviour
{
}
