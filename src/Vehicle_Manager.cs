using UnityEngine;

/// <summary>
/// Shows the model of the selected vehicle and applies what follows from it: name offset, path
/// type and the fuel or energy bar.
/// </summary>
public class Vehicle_Manager : MonoBehaviour
{
    public static Vehicle_Manager instance;
    public static int currentVehicleIndex;

    // One model per shop cell, in the sorted ch_Items order.
    public GameObject[] vehicleModels;

    void Awake()
    {
        instance = this;
    }

    public void Select_Click(int index)
    {
        for (int i = 0; i < vehicleModels.Length; i++)
        {
            vehicleModels[i].SetActive(i == index);
        }

        currentVehicleIndex = index;

        Name_Manager.instance.SetNameOffset();

        Path_Manager.instance.ChangePathType(Characters_cls.instance.ch_Items[index].path_Type);

        // A person runs on energy; every other vehicle burns fuel.
        if (Characters_cls.instance.ch_Items[index].char_type == Character_Item.CHARTYPE.PERSON)
        {
            FuelToggle.instance._fuelmode = FuelToggle.FUELMODE.ENERGY;
        }
        else
        {
            FuelToggle.instance._fuelmode = FuelToggle.FUELMODE.FUEL;
        }

        FuelToggle.instance.Update_GUI();
    }
}
