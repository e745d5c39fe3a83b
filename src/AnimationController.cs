/*
 * An empty MonoBehaviour: a component with no fields or behaviour of its own.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour
{
}
