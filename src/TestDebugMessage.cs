/*
 * Holds only an inspector reference to a UILabel for message text.
 */
using UnityEngine;

public class TestDebugMessage : MonoBehaviour 
{
	public UILabel	cp_labelMessage;
}
