using UnityEngine;

public class GameEnding : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void CloseEnding()
    {
        gameObject.SetActive(false);
    }
}
