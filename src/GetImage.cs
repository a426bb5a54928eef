/*
 * Image request entry point that only logs a not-implemented error here.
 */
using UnityEngine;

public class GetImage
{

	public static void GetImageFromUserAsync(string objectName, string callbackFuncName)
	{
		Debug.LogError("Not implemented in this platform");
	}
}
