/*
 * Stores the active tool and, for Seed and Building, the chosen Crops or BuildingsSO asset for
 * other code to read. OpenPanel and ClosePanel show or hide a given object.
 */
using UnityEngine;

public class PlayerToolBar : MonoBehaviour
{
    public ToolType activeToolType;
    public Crops seed;
    public BuildingsSO building;

    public void SelectNone()
    {
        // Choosing a different tool leaves seed and building at their last values, so readers
        // should check activeToolType before using them.
        activeToolType = ToolType.None;
        Debug.Log("Selected: Deselected");
    }

    public void SelectHoe()
    {
        activeToolType = ToolType.Hoe;
        Debug.Log("Selected: Hoe");
    }

    public void SelectWater()
    {
        activeToolType = ToolType.Water;
        Debug.Log("Watering soil");
    }

    public void SelectHarvest()
    {
        activeToolType = ToolType.Harvest;
        Debug.Log("Harvesting");
    }

    /// <summary>
    /// Passing null throws when seedData.name is logged, but only after both fields have been set.
    /// </summary>
    public void SelectSeed(Crops seedData)
    {
        activeToolType = ToolType.Seed;
        seed = seedData;
        Debug.Log("Selected: " + seedData.name);
    }
    
    public void SelectBuilding(BuildingsSO buildingsSO)
    {
        activeToolType = ToolType.Building;
        building = buildingsSO;
        Debug.Log("Selected: " + buildingsSO.name);
    }

    public void OpenPanel(GameObject panel)
    {
        panel.SetActive(true);
    }

    public void ClosePanel(GameObject panel)
    {
        panel.SetActive(false);
    }
}
