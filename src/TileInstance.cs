/*
 * One grid tile. A click passes its stored grid position to GridManager, and UpdateTile swaps its
 * sprite to the asset's floorSprite and sizes it to cellSize.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TileInstance : MonoBehaviour, IPointerClickHandler
{
    public TiledSO tiledData;
    public Vector2Int currentTilePos;

    public void OnPointerClick(PointerEventData eventData)
    {
        Debug.Log("Tile Object Clicked at: " + currentTilePos);
        GridManager.instance.OnTileClicked(currentTilePos);
    }

    public void UpdateTile(TiledSO tile, int cellSize)
    {
        tiledData = tile;
      var spriteRender = GetComponent<SpriteRenderer>();

        spriteRender.sprite = tiledData.floorSprite;
        // SpriteRenderer.size only changes the drawn size when the draw mode is sliced or tiled.
        spriteRender.size = new Vector2(cellSize, cellSize);
    }
}
