/*
 * Fills a fixed set of cards with one page of owned drones, slicing the owned-drone list in steps
 * of eight by pageNumber. After Instantiate, InitBaseDroneCardPage fills the cards at once, and
 * Start fills them again with whatever pageNumber holds by then.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BaseDroneCardPage : MonoBehaviour
{
    public BaseDroneCard[] arrayOfBaseDroneCards;

	//-------------------------------------------------------------
	// Params..
	public int pageNumber = 1;

	//-------------------------------------------------------------
	// Intialize..
	#region Intialize
		
	void Start()
	{
        SettingBaseDroneCardAll();
    }

    void Update()
	{			
	}
			
	public void InitBaseDroneCardPage(int _pageNumber)
	{
		pageNumber = _pageNumber;
        SettingBaseDroneCardAll();
	}

    void SettingBaseDroneCardAll()
    {		     
		//---------------------------------------------------------
		List<DroneInfoData> haveDroneInfoAll = FileDataManager.GetHaveDroneInfoAll_FormDroneData();
		
		//----------------------------------------------------------------
		for (int i = 0; i < arrayOfBaseDroneCards.Length ; i++)
		{			
			// Page 2 maps card i to list index i + 8, so its first card shows the ninth drone;
			// indices past the list end pass null and the card blanks itself.
			int targetIndex = i + (8 * (pageNumber - 1));

			if (targetIndex < haveDroneInfoAll.Count)
			{
				DroneInfoData targetDroneInfo = haveDroneInfoAll[targetIndex];
				
				SettingBaseDroneCard( i, targetDroneInfo); // 개별적으로 처리..
			}
			else // 카드가 없을경우..
			{
				SettingBaseDroneCard( i, null); // 개별적으로 처리..
			}
			
		}
    }

	void SettingBaseDroneCard(int _index, DroneInfoData _droneDataInfo)
	{
		BaseDroneCard targetCard = arrayOfBaseDroneCards[_index];
			
		// Null entries in the card array are skipped, not initialised.
		if (targetCard != null)
		{
			targetCard.InitBaseDroneCard(_droneDataInfo);
		}         
	}
	#endregion

}
