/*
 * Serializable pair of float bounds holding a minimum and a maximum.
 */
using System;

[Serializable]
public struct RangedFloat
{
	public float minValue;

	public float maxValue;
}
