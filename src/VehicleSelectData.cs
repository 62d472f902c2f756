using System;
using UnityEngine;

/// <summary>
/// The vehicles to choose from; the choice is saved under PlayerPrefs "vehicle-index".
/// </summary>
public class VehicleSelectData : ScriptableObject
{
    public Vehicle[] Vehicles;

    [Serializable]
    public class Vehicle
    {
        public GameObject Prefab;
    }
}
