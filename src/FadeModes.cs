/*
 * Serializable enum for fade direction, with FadeIn as zero and FadeOut as one.
 */
using System;

[Serializable]
public enum FadeModes
{
	FadeIn = 0,
	FadeOut = 1
}
