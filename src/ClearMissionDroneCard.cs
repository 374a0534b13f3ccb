/*
 * Shows one drone's result card after a cleared mission. Awake caches the shared action manager
 * and the AtlasBoxManager found by tag, so SetClearDroneProfile has to run after Awake. That
 * method shows the card, asks the atlas manager for the profile image, and fills the exp bar with
 * the ratio of current exp to level-up exp. The label then shows the exp gained, "Upgrade" with a
 * playing effect, or "MAX" once the drone's rank cap is reached.
 */
using UnityEngine;

public class ClearMissionDroneCard : MonoBehaviour
{

	public UISprite cp_profileSprite;
	public UISlider cp_sliderExpBar;
	public UILabel cp_labelOfInfo;

	public tk2dSpriteAnimator cp_upgradeAvailableEffect;

	private BBActionManager cp_ActionManager;


	private AtlasBoxManager cp_atlasBoxManager;

	void Awake()
	{
		this.cp_ActionManager = BBActionManager.shared();


		// An object tagged "AtlasBoxManager" must exist in the scene when this card wakes.
		this.cp_atlasBoxManager = GameObject.FindWithTag("AtlasBoxManager").GetComponent<AtlasBoxManager>();

	}


	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}


	public void SetClearDroneProfile( DroneInfoData _droneInfo, int _getedExp)
	{
		this.gameObject.SetActive(true);        
		
		
		// The image is chosen from both the drone kind and its level, so the same kind shows a
		// different picture at each level.
		this.cp_atlasBoxManager.SetDroneProfileImage( _droneInfo.kindOfDrone, _droneInfo.droneLevel, this.cp_profileSprite );
		
		
		
		// For example, exp_now 30 and lvup_exp 120 give 0.25 and the label shows the gained exp,
		// while exp_now 120 gives 1.0 and takes the full-bar branch; any ratio above 1 also takes
		// that branch.
		float gapOfExpPoint =  (float)_droneInfo.exp_now / (float)_droneInfo.lvup_exp ; 
		this.cp_sliderExpBar.sliderValue = gapOfExpPoint;
		
		
		if( gapOfExpPoint >= 1.0f )
		{
			BBDebug.Log("경험치가 꽉~");
			
			// Base rank drones cap at level 3 and every other rank at level 4; at the cap the
			// label reads "MAX" and the effect is not started.
			if( _droneInfo.rank == GlobalConfig.DroneRankKindOf.Base )
			{ // 노멀타입
				
				if(_droneInfo.droneLevel == 3)
				{
					this.cp_labelOfInfo.text = "MAX";
				}
				else
				{
					this.cp_labelOfInfo.text = "Upgrade";
					this.cp_upgradeAvailableEffect.gameObject.SetActive(true);
					this.cp_upgradeAvailableEffect.Play();
				}
			}
			else
			{ // 스페셜 타입
				
				if(_droneInfo.droneLevel == 4)
				{
					this.cp_labelOfInfo.text = "MAX";
				}
				else
				{
					this.cp_labelOfInfo.text = "Upgrade";
					this.cp_upgradeAvailableEffect.gameObject.SetActive(true);
					this.cp_upgradeAvailableEffect.Play();
				}
			}
		}
		else
		{
			// For example, _getedExp 15 shows "Exp +15".
			this.cp_labelOfInfo.text = "Exp +" + _getedExp;
		}
	}
}
