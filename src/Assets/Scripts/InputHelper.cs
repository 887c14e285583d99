/*
 * Copies the current touches into a new list that the caller owns.
 */
using System.Collections.Generic;
using UnityEngine;

public static class InputHelper
{
	
	
	private static TouchCreator lastFakeTouch;

	public static List<Touch> GetTouches ()
	{
		List<Touch> touches = new List<Touch> ();
		touches.AddRange (Input.touches);

		return touches;
	}

}
