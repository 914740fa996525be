/*
 * An asset holding a tile name and the floor sprite that TileInstance.UpdateTile displays.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "TiledSO", menuName = "Scriptable Objects/TiledSO")]
public class TiledSO : ScriptableObject
{
    public string tileName;
    public Sprite floorSprite;
}
