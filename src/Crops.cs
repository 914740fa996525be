/*
 * Data for one crop type: growth length, sale worth and growth-stage sprites.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Crops", menuName = "Scriptable Objects/Crops")]
public class Crops :ScriptableObject
{
    public int growLength;
    public int worth;
    public Sprite[] growthSprites;
}
