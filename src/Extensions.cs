/*
 * Each returns a copy of the Color or Vector2 struct with one field replaced.
 */
using UnityEngine;

public static class Extensions
{
	public static Color SetA (this Color color, float a)
	{
		color.a = a;
		return color;
	}

	public static Vector2 SetX (this Vector2 vector, float x)
	{
		vector.x = x;
		return vector;
	}
}
