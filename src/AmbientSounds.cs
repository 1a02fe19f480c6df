/*
 * Plays an ambient sound from a randomly chosen placed animal every 15 seconds. Init collects the
 * codes of items tagged "animal" whose data capability has an AmbientSound value, then counts how
 * many of each are placed on grid 1. Update counts down the play delay and the 30-second refresh,
 * and picks an animal by drawing a number against the running totals that the refresh builds.
 * Update does nothing until Init has run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Commons.Utils;
using Commons.Injector;
using Commons.Models.Settings;
using Commons.Models.Items;
using Commons.Models.Definitions;
using Commons.Models.Capabilities;
using Commons.Managers.Sounds;
using Commons.Services.Grids;

public class AmbientSounds : MonoBehaviour
{
	const float TimeDelay				= 15f;
	const float UpadetingInfoTime		= 30f;
	static System.Random random;

	List<int> animalCodes;
	RangeDictionary<int, int> placedAnimals = null;
	int AnimalsQuantity;

	float currentTimeDelay;
	float currentUpadetingInfoTime;
	bool updatingInfo;

	public AmbientSounds(){
		random = new System.Random();
	}

	SoundManager SoundManager
	{
		get
		{
			return Context.Instance.GetObject<SoundManager>("soundManager");
		}
	}

	IGridService GridService
	{
		get
		{
			return Context.Instance.GetObject<GridService>("gridService");
		}
	}

	ItemSettings ItemSettings
	{
		get
		{
			return SettingsModel.Instance.GetSettings<ItemSettings>();
		}
	}
		


	public void Init()
	{
		animalCodes = new List<int>();
		currentTimeDelay = TimeDelay;
		currentUpadetingInfoTime = UpadetingInfoTime;

		foreach(var itemDef in ItemSettings.GetItemsByTag("animal")) 
		{
			var capability = itemDef.GetCapability<DataViewableDefinition>();
			
			if(capability.GetValueOf(ItemProperties.AmbientSound) != null){
				animalCodes.Add(itemDef.Code);
			}
		}

		UpdatePlacedAnimals();
	}

	void UpdatePlacedAnimals()
	{
		updatingInfo = true;
		try
		{
			// Keys are running totals of placed items, in animalCodes order: 3 cows then 2 pigs
			// give keys 3 and 5, each mapped to its animal's code.
			placedAnimals = new RangeDictionary<int, int>();
			AnimalsQuantity = 0;	
	

			foreach(var code in animalCodes)
			{
				var grid = GridService.GetGrid(1);
				if(grid == null) continue;
				
				var items = grid.GetItemsByCode(code);
				
				if(items != null && items.Count > 0){
					AnimalsQuantity += items.Count;
					placedAnimals.Add(AnimalsQuantity, code);
				}
			}
		}
		finally
		{
			updatingInfo = false;
		}
	}


	void Update(){
		if(animalCodes != null && !updatingInfo){

			var updateTime = Time.deltaTime;

			if(currentTimeDelay > 0){
				currentTimeDelay -= updateTime;
			}else if(AnimalsQuantity > 0){ // play a random animal sound

				// Next's upper bound is exclusive, so the draw runs from 1 to AnimalsQuantity.
				// With keys 3 and 5 it is one of 1 to 5, looked up against those keys.
				var nextAnimalIndex = random.Next(1, AnimalsQuantity + 1);
				var animalCode = placedAnimals.Get(nextAnimalIndex);
				var itemDef = ItemSettings.GetItemDefinition(animalCode);

				var capability = itemDef.GetCapability<DataViewableDefinition>();
				var sound = capability.GetIntValueOf(ItemProperties.AmbientSound);

				this.SoundManager.PlayNow(sound);

				currentTimeDelay = TimeDelay;
			}

			if(currentUpadetingInfoTime > 0){
				currentUpadetingInfoTime -= updateTime;
			}else{
				UpdatePlacedAnimals();

				currentUpadetingInfoTime = UpadetingInfoTime;
			}

		}
	}

}
