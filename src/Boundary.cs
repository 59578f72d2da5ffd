/*
 * Holds a rectangle's min and max corners as Vector2 values, starting at zero.
 */
using UnityEngine;

public class Boundary {
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}
