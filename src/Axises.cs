/*
 * Serializable enum naming the three coordinate axes, in order X, Y, Z.
 */
using System;

[Serializable]
public enum Axises
{
	X,
	Y,
	Z
}
