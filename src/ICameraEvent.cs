/*
 * Three input callbacks, hover, touch and release, that an implementing object receives.
 */
using UnityEngine;

public interface ICameraEvent
{
	void OnHover();
	void OnTouch();
	void OnRelease();
}
