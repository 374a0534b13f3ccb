/*
 * A debug panel that destroys itself in Start unless DF.IsDebugMode is set. Otherwise its buttons
 * reload GameScene or run the automatic best-AP defense-team equip.
 */
using System.Xml.Serialization;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;
using UnityEngine;

public class TestPanel : MonoBehaviour
{
	public UILabel cp_testLabel;

	public GameManager	cp_gameManger;

	public WarFiled warfiled;


	public EffectManager cp_EffectManager;

	// Use this for initialization
	void Awake()
	{
		
	}

	void Start()
	{
		// The EffectManager lookup runs before the debug check, so an object with that tag must
		// exist even when the panel then destroys itself.
		cp_EffectManager = GameObject.FindWithTag("EffectManager").GetComponent<EffectManager>();

		if (DF.IsDebugMode == false)
		{
			Destroy(this.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update()
	{

	}







	public void PushedRestart()
	{
		// Reloads GameScene by name, which restarts the scene from its initial state.
		Application.LoadLevel("GameScene");
	}


	public void PushedTest1()
	{
		FileDataManager.DefenseTeamEdit_AutoEquipDrone_BestApDroneChoice(true);
	}
}
