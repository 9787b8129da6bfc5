/*
 * Marks a water mine: PlayerMoving's "chong" case sets its Animator trigger "bum". Attaching it
 * adds no behaviour.
 */
using UnityEngine;

public class Bomwater : MonoBehaviour
{
}
