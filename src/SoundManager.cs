/*
 * Plays the game's sounds from one object that survives scene loads. Each effect method checks the
 * shared isSoundEffectAvailable flag at call time and, if it is allowed, fires a one-shot clip on
 * one of three effect sources. The background-music methods check isSoundBackMusicAvailable and
 * loop a clip on a single music source. Most effects share cp_effect1, combo sounds use cp_effect3
 * alone, and tile-star sounds alternate between cp_effect1 and cp_effect2. Several methods reuse
 * the same clip.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	//sound
	public AudioSource cp_effect1;
	/// <summary>
	/// Used only by the even-numbered tile-star sounds and by the fallback for other counts.
	/// </summary>
	public AudioSource cp_effect2;
	/// <summary>
	/// Used only by effectCombo.
	/// </summary>
	public AudioSource cp_effect3;
	/// <summary>
	/// The single music source; starting a new track replaces its clip, so only one track plays at
	/// a time.
	/// </summary>
	public AudioSource cp_backMusic1;


	/// <summary>
	/// Button is shared by the click, popup, recon and toast effects.
	/// </summary>
	public AudioClip Button;
	public AudioClip Error;
	public AudioClip Base;
	public AudioClip Mission;
	public AudioClip Battle;
	public AudioClip Map_In;
	public AudioClip Turn;
	public AudioClip Conct_All;
	public AudioClip Conct_Part;
	public AudioClip Change;
	public AudioClip BatteryMan;
	public AudioClip In;
	public AudioClip Out;
	/// <summary>
	/// Hemmer serves effectBonkHammer, effectHammer and effectSword.
	/// </summary>
	public AudioClip Hemmer;
	public AudioClip Achoo;
	public AudioClip Needle;
	public AudioClip Atom;
	public AudioClip Medic;
	public AudioClip Bleed;
	public AudioClip Booster;
	public AudioClip Missile;
	public AudioClip GuidedMissile;
	public AudioClip Railgun;
	public AudioClip IonCannon;
	public AudioClip BeamGun;
	public AudioClip DragonBall;
	public AudioClip Fire;

	/// <summary>
	/// Victory and Failure are played by effectVictory and effectDefeat.
	/// </summary>
	public AudioClip Victory;
	public AudioClip Failure;

	public AudioClip Item;

	public AudioClip Combo1;
	public AudioClip Combo2;
	public AudioClip Combo3;
	public AudioClip Combo4;
	public AudioClip Combo5;

	public AudioClip TileConnectStar1;
	public AudioClip TileConnectStar2;
	public AudioClip TileConnectStar3;
	public AudioClip TileConnectStar4;
	public AudioClip TileConnectStar5;
	public AudioClip TileConnectStar6;
	
	//backMusic
	public AudioClip BackMusic_Main;
	public AudioClip BackMusic_Battle;
	public AudioClip BackMusic_Opening;

	// Use this for initialization
	void Start () {
		// Keeps this object, its sources and any playing music alive when a new scene loads, so
		// objects in later scenes, such as the store cards, can still find it by its SoundManager
		// tag.
		DontDestroyOnLoad(gameObject);
		
	}
	
	/// <summary>
	/// The store card classes call this when their profile button is pressed.
	/// </summary>
	public void  effectButtonClick()
	{
		// The flag is read on every call, so a change to the shared setting takes effect from the
		// next sound without notifying this class.
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Button);
	}

	public void effectPopupOpen()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot( Button );
	}
	
	public void effectBaseMenuButton()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot( Base );
	}

	public void effectMissionMenuButton()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Mission);
	}

	public void effectOptionsMenuButton()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot( Base );
	}
	
	public void effectTeamsMenuButton()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot( Base );
	}
	
	public void effectErrorButtonClick()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Error);
	}

	public void effectBattleButtonClick()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Battle);
	}

	public void effectReconButtonClick()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Button);
	}
	
	public void effectMapIn()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		// Only the request is gated by the flag; the clip plays 0.3 seconds later through Invoke,
		// even if sound effects were switched off in between.
		Invoke("_effectMapIn",0.3f);
	}
	
	/// <summary>
	/// Called by name from Invoke, so renaming it breaks the delayed map-in sound.
	/// </summary>
	private void _effectMapIn()
	{
		cp_effect1.PlayOneShot(Map_In);
	}
	
	
	public void effectToast()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Button);
	}
	
	public void effectButtonSelectDroneTeamEdit()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Item);
	}
	

	
	public void effecTileRotate()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Conct_Part);
	}
	
	
	public void effecConctAll()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Conct_All); 
	}
	
	public void effectTileChange()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Change);
	}
	
	
	public void effectBatteryman()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(BatteryMan);
	}
	
	public void effectDroneAppear()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(In);
	}
	
	public void effectDroneDeath()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Out);
	}
	
	public void effectBonkHammer()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Hemmer);
	}
	
	public void effectAchoo()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Achoo);
	}
	
	public void effectNeedle()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Needle);
		 
	}
	
	public void effectAtomicBang()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Atom);
	}
	
	public void effectMedicHealing()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Medic);
	}
	
	public void effectReceiveAttack()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Bleed);
	}
	
	public void effectBoosterApply()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Booster);
	}
	
	public void effectMissile()
	{
		
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Missile);
	}
	
	public void effectGuidedMissile()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(GuidedMissile);
	}
	
	public void effectLightning()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Achoo);
	}
	
	public void effectRailgun()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Railgun);
	}
	
	public void effectHammer()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Hemmer);
	}
	
	public void effectIonCannon()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(IonCannon); 
	}
	
	public void effectBeamGun()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(BeamGun); 
	}


	public void effectDarkEnergyl()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(DragonBall); 
	}
	
	public void effectRedEnergyl()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Fire); 
	}
	
	public void effectSword()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Hemmer); 
	}
	

	
	public void effectDefeat()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Failure); 
	}
	
	
	public void effectVictory()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Victory); 
	}
	
	
	public void effectGetItem()
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		cp_effect1.PlayOneShot(Item); 
	}
	
	/// <summary>
	/// comboCount values 1 to 4 pick Combo1 to Combo4; any other value, including 0, negatives and
	/// counts above 4, plays Combo5. Example: 7 falls through to Combo5.
	/// </summary>
	public void effectCombo(int comboCount)
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		
		
		if(comboCount == 1) cp_effect3.PlayOneShot(Combo1);
		else if(comboCount == 2) cp_effect3.PlayOneShot(Combo2);
		else if(comboCount == 3) cp_effect3.PlayOneShot(Combo3);
		else if(comboCount == 4) cp_effect3.PlayOneShot(Combo4);
		else cp_effect3.PlayOneShot(Combo5);
	}
	
	/// <summary>
	/// Odd counts 1, 3 and 5 play on cp_effect1 and even counts 2 and 4 play on cp_effect2, so
	/// consecutive star sounds land on different sources. Any other value plays TileConnectStar6 on
	/// cp_effect2. Example: _count 4 plays TileConnectStar4 on cp_effect2.
	/// </summary>
	public void effectTileConnectStarEffect(int _count)
	{
		if ( MyShared.shared().isSoundEffectAvailable == false )
		{
			return;
		}
		if(_count == 1) cp_effect1.PlayOneShot(TileConnectStar1);
		else if(_count == 2) cp_effect2.PlayOneShot(TileConnectStar2);
		else if(_count == 3) cp_effect1.PlayOneShot(TileConnectStar3);
		else if(_count == 4) cp_effect2.PlayOneShot(TileConnectStar4);
		else if(_count == 5) cp_effect1.PlayOneShot(TileConnectStar5);
		else cp_effect2.PlayOneShot(TileConnectStar6);
	}


	//_background music###############################################
	public void backMusicMainPlay()
	{
		// Gated by the separate background-music flag, not the effect flag; when it is off, the
		// music source keeps whatever state it already had.
		if ( MyShared.shared().isSoundBackMusicAvailable == false )
		{
			return;
		}
		cp_backMusic1.clip = BackMusic_Main;
		cp_backMusic1.loop = true;
		// Play restarts from the beginning even when the same clip is already playing.
		cp_backMusic1.Play();
	}

	//_background music###############################################
	public void backMusicOpeningPlay()
	{
		if ( MyShared.shared().isSoundBackMusicAvailable == false )
		{
			return;
		}
		cp_backMusic1.clip = BackMusic_Opening;
		cp_backMusic1.loop = true;
		cp_backMusic1.Play();
	}
	
	public void backMusicBattlePlay()
	{
		if ( MyShared.shared().isSoundBackMusicAvailable == false )
		{
			return;
		}
		cp_backMusic1.clip = BackMusic_Battle;
		cp_backMusic1.loop = true;
		cp_backMusic1.Play();
	}
	
	
	/// <summary>
	/// Not gated by any flag, so music can always be stopped, including after background music has
	/// been turned off.
	/// </summary>
	public void backMusicStop()
	{
		cp_backMusic1.Stop();
	}
}
