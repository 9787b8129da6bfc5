/*
 * Empty component set to run in edit mode, holding no logic.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Title : MonoBehaviour {


}
