/*
 * Turns left mouse button presses into gesture events sent through the static toucheState
 * delegate, skipping the call when nothing is subscribed. A press records position and time.
 * Holding past 0.5 s sends Hold on every frame, and a release within 0.5 s counts as a tap or a
 * swipe.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TouchController : MonoBehaviour {

	public static GameObject thisG;
	
	public static Action<TouchState> toucheState;
	
	private float m_LastX;
	private float m_LastY;
	
	private float m_TempTime;
	void Update()
	{
		if(Input.GetMouseButtonDown(0))
		{
			m_LastX = Input.mousePosition.x;
			m_LastY = Input.mousePosition.y;
			m_TempTime = Time.realtimeSinceStartup;
		}
		else if(Input.GetMouseButton(0) && (Time.realtimeSinceStartup - m_TempTime) > 0.5f)
		{
			if(toucheState != null)
			{
				toucheState(TouchState.Hold);
			}
		}
		else{
			// Releases after 0.5 s send nothing.
			if(Input.GetMouseButtonUp(0) && (Time.realtimeSinceStartup - m_TempTime) < 0.5f)
			{
				// Moving under 10 pixels on both axes is a tap; otherwise the larger axis picks
				// the swipe. For example, press at (100,100) and release at (160,110): dx 60 beats
				// dy 10, and dx is above -10, so SwipeRight.
				if(Mathf.Abs(Input.mousePosition.x - m_LastX) < 10 && Mathf.Abs(Input.mousePosition.y - m_LastY) < 10)
				{
					if(toucheState != null)
					{
						toucheState(TouchState.Tap);
					}
				}
				else{
					if(Mathf.Abs(Input.mousePosition.y - m_LastY) > Mathf.Abs(Input.mousePosition.x - m_LastX))
					{
						if(Input.mousePosition.y - m_LastY > 10)
						{
							if(toucheState != null)
							{
								toucheState(TouchState.SwipeUp);
							}
						}
						else if(Input.mousePosition.y - m_LastY < -10)
						{
							if(toucheState != null)
							{
								toucheState(TouchState.SwipeDown);
							}
						}
					}
					else{
						if(Mathf.Abs(Input.mousePosition.y - m_LastY) < Mathf.Abs(Input.mousePosition.x - m_LastX))
						{
							if(Input.mousePosition.x - m_LastX < -10)
							{
								if(toucheState != null)
								{
									toucheState(TouchState.SwipeLeft);
								}
							}
							else if(Input.mousePosition.x - m_LastX > -10)
							{
								if(toucheState!= null)
								{
									toucheState(TouchState.SwipeRight);
								}
							}
						}
					}
				}
			}
		}
	}
}
