/*
 * Shows the vehicle model the player picked. It enables the container child whose name matches the
 * chosen prefab and disables any other active child. If no child matches, it instantiates the
 * prefab under the container.
 */
using UnityEngine;

public class CarVisuals : MonoBehaviour
{
    [SerializeField]
    private Transform _visualsContainer;

    private void Start()
    {
        if (_visualsContainer == null)
        {
            _visualsContainer = transform;
        }

        VehicleSelectData data = Resources.Load<VehicleSelectData>("Vehicles");
        if (data == null)
        {
            // Without the Vehicles asset, the existing children are left exactly as they are.
            return;
        }

        int vehicleIndex = PlayerPrefs.GetInt("vehicle-index", 0);
        string vehicleName = data.Vehicles[vehicleIndex].Prefab.name;

        bool found = false;
        foreach (Transform curVisuals in _visualsContainer)
        {
            if (curVisuals.name.Equals(vehicleName))
            {
                curVisuals.gameObject.SetActive(true);
                found = true;
            }
            else if (curVisuals.gameObject.activeInHierarchy)
            {
                curVisuals.gameObject.SetActive(false);
            }
        }

        if (found)
        {
            return;
        }

        GameObject go = Instantiate(data.Vehicles[vehicleIndex].Prefab) as GameObject;
        go.transform.parent = _visualsContainer;
        // The copy takes the prefab's name to match the name lookup above. Its zero local position
        // and rotation seat it exactly on the container.
        go.name = vehicleName;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
    }
}
