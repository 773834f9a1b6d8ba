/*
 * Picks one vehicle model at random for an AI car and records whether that model is a car or a
 * person. Indices 36 and 37 are person models and 0 to 35 are cars, so the array needs at least 38
 * entries. In mixed mode each kind has a 50% chance. Otherwise the kind follows the player's
 * current character type.
 */
using UnityEngine;
using Sirenix.OdinInspector;

[ExecuteInEditMode]
public class AI_Vehicles : MonoBehaviour
{
    public GameObject[] vehicles;
    public Character_Item.CHARTYPE ai_Char_Type = Character_Item.CHARTYPE.CAR;
    int aiVehicleIndex = 0;
    [Button("Map Child Cars", ButtonSizes.Medium)]
    public void AssignInsepctor()
    {
        // This editor button fills the array from every child that has a Car_Trigger, including
        // inactive children.
        Car_Trigger[] cars = GetComponentsInChildren<Car_Trigger>(true);

        vehicles = new GameObject[cars.Length];

        for (int i = 0; i < cars.Length; i++)
        {
            vehicles[i] = cars[i].gameObject;
        }
    }
    public void Randomize_Vehicles(int index)
    {
        // Every model is switched off before one is switched on, so exactly one is left active.
        for (int i = 0; i < vehicles.Length; i++)
        {
            vehicles[i].SetActive(false);
        }
        if (Car.isMixedAI)
        {
            // The integer Random.Range excludes its upper bound, so this returns 0 or 1 and the
            // later ranges give 36 to 37 and 0 to 35.
            int mixedOutput = Random.Range(0, 2);
            if(mixedOutput == 1)
            {
                aiVehicleIndex = Random.Range(36, 38);
                ai_Char_Type = Character_Item.CHARTYPE.PERSON;
                
            }
            else
            {
                aiVehicleIndex = Random.Range(0, 36);
                ai_Char_Type = Character_Item.CHARTYPE.CAR;
            }
            vehicles[aiVehicleIndex].SetActive(true);
        }
        else  if (Characters_cls.instance.current_Ch_Item.char_type == Character_Item.CHARTYPE.PERSON)
        {
            aiVehicleIndex = Random.Range(36, 38);
            vehicles[aiVehicleIndex].SetActive(true);
            ai_Char_Type = Character_Item.CHARTYPE.PERSON;
        }
        else
        {
            aiVehicleIndex = Random.Range(0, 36);
            vehicles[aiVehicleIndex].SetActive(true);
            ai_Char_Type = Character_Item.CHARTYPE.CAR;
        }
    }
}
