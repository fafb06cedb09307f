/*
 * The properties a tween can drive: position, rotation or alpha.
 */
using UnityEngine;

public enum TweenType
{
	TweenPosition,
	TweenRotation,
	TweenAlpha
}
