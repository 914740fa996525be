/*
 * Recipe asset for a building: the crops and counts it consumes and the bakingTime that
 * BuildingInstance counts down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Ingredient
{
    public Crops cropSO;
    public int amount;
}

[CreateAssetMenu(fileName = "BakerySO", menuName = "Scriptable Objects/BakerySO")]
public class BakerySO : ScriptableObject
{
    public string buildingName;
    public int worth;

    public List<Ingredient> ingredients;
    public int bakingTime;
}
