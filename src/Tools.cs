/*
 * Data for a tool: a speed value and its sprite.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Tools", menuName = "Scriptable Objects/Tools")]
public class Tools : ScriptableObject
{
    public int speed;
    public Sprite sprite;
}
