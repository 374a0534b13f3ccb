/*
 * Moves the object along its local z axis at 0.8 units per second and destroys it two real-time
 * seconds after Start.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {
	private float startTime;

	// Use this for initialization
	void Start () {
		startTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.realtimeSinceStartup - startTime < 2) {
			transform.Translate(new Vector3(0,0,1) * 0.8F * Time.deltaTime);					 
		} else {
			Destroy(gameObject);						
		}
	}
}
