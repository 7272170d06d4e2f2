/*
 * Empty component marked to run in edit mode; it holds no fields or logic.
 */
using UnityEngine;

[ExecuteInEditMode]
public class StaticFlagsSetter : MonoBehaviour {
}
