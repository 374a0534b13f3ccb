using UnityEngine;

public class ButtonOfMissionList : MonoBehaviour {

	public int missionNumber = 1;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
