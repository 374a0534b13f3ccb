/*
 * A pop-up that shows and hides by switching its own GameObject on and off; closing first raises
 * WhenCloseTutorialStore for listeners, then hides it.
 */
using UnityEngine;

public class TutorialStore : MonoBehaviour
{
			public event System.Action WhenCloseTutorialStore;

			void Start()
			{
					
			}
	
			void Update()
			{
	
			}
	
			public void Show ()
			{
					this.gameObject.SetActive (true);
			}
	
			public void Hide ()
			{
					this.gameObject.SetActive (false);
			}

			public void PushedCloseButton ()
			{
					if (this.WhenCloseTutorialStore != null) {
							this.WhenCloseTutorialStore ();
					}
					Hide ();
			}
}
