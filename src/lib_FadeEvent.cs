/*
 * FadeEnd invokes fadeEnd; the empty default delegate allows calls with no subscribers.
 */
using UnityEngine;


public class lib_FadeEvent {
	public static event Funkce_FadeEnd fadeEnd = delegate {};

	static public void FadeEnd ()  {
		fadeEnd ();
	}
}
