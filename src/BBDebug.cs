/*
 * Writes a message only when DF.IsDebugMode is true: first to the Unity console, then, if a
 * GameObject tagged DevelopTestLayer exists, to its DevelopTestLayer component's message list.
 */
using UnityEngine;

public class BBDebug : MonoBehaviour 
{	
	// for DevelopDebug
	public static void Log(object message)
	{
		if(DF.IsDebugMode == true)
		{
			// default Debug.Log 
			Debug.Log(message);
			
			// debug view Debug.Log
			GameObject DevelopCamera = GameObject.FindGameObjectWithTag("DevelopTestLayer");
			if(DevelopCamera != null)
			{
				DevelopTestLayer devTestLayer = DevelopCamera.GetComponent<DevelopTestLayer>();
				devTestLayer.AddMessage(message.ToString());
			}			
		}
	}
}
