/*
 * Shows one of two object sets according to _fuelmode: FUEL activates FuelObjects and hides
 * EnergyObjets, and ENERGY does the reverse. Changing _fuelmode does nothing on screen until
 * Update_GUI is called, usually through the static instance set in Awake.
 */
using UnityEngine;
using DoozyUI;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;


public class FuelToggle:MonoBehaviour
{

	public static FuelToggle instance;

	public enum FUELMODE{
	
		FUEL, ENERGY
	}

	public FUELMODE _fuelmode;

	public GameObject[] FuelObjects;
	public GameObject[] EnergyObjets;

	void Awake(){

		instance = this;
	}

	public void Update_GUI(){

		if (_fuelmode == FUELMODE.FUEL) {

			for (int i = 0; i < FuelObjects.Length; i++) {

				FuelObjects [i].SetActive (true);
			}

			for (int i = 0; i < EnergyObjets.Length; i++) {

				EnergyObjets [i].SetActive (false);
			}

		} else if (_fuelmode == FUELMODE.ENERGY) {

			for (int i = 0; i < FuelObjects.Length; i++) {

				FuelObjects [i].SetActive (false);
			}
			for (int i = 0; i < EnergyObjets.Length; i++) {

				EnergyObjets [i].SetActive (true);
			}
		}
	}
}
