using UnityEngine;

public class LoadingBlockingOBJ : MonoBehaviour 
{	
	//Public Var.
	public UILabel cp_labelOfMessage;
	
	//Private Var
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	// function SetMessage
	public void SetMessage(string message)
	{
		cp_labelOfMessage.text = message;
	}
}
