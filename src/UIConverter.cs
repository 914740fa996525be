/*
 * Converts between world positions and grid cells of a given size. WorldToGrid floors, so (2.9,
 * -0.1) with size 1 gives (2, -1). GridToWorld multiplies by cellSize and accepts Vector2Int
 * callers through implicit conversion.
 */
using UnityEngine;

public static class UIConverter
{
    public static Vector2Int WorldToGrid(Vector2 pos, int cellSize)
    {
        int x = Mathf.FloorToInt(pos.x / cellSize);
        int y = Mathf.FloorToInt(pos.y / cellSize);

        return new Vector2Int(x, y);
    }

    public static Vector2 GridToWorld(Vector2 pos, int cellSize)
    {
        float x = pos.x * cellSize;
        float y = pos.y * cellSize;

        return new Vector2(x, y);
    }

    

}
