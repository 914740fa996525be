/*
 * Data for a placeable building: its name, sprites, build cost and the prefab to spawn.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "BuildingsSO", menuName = "Scriptable Objects/BuildingsSO")]
public class BuildingsSO : ScriptableObject
{
    public string buildingName;
    public Sprite[] buildingSprites;
    public int costToBuild;
    public GameObject prefab;
}
