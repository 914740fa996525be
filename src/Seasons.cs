/*
 * Empty asset type for seasons; it holds no data.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Seasons", menuName = "Scriptable Objects/Seasons")]
public class Seasons : ScriptableObject
{
 
}
