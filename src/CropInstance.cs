/*
 * Tracks one planted crop on a grid cell, which is set up when placed and aged by each time tick
 * until it can be harvested.
 */
using UnityEngine;

public class CropInstance : MonoBehaviour
{
    public Crops crops;
    public int plantedTime;

    SpriteRenderer renderer;
    public bool farmAble;

    public Vector2Int thisPosition;

    public GameObject grownEffect;

    private void Awake()
    {
        renderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Needs the renderer cached in Awake; shows the first growth sprite as a square of side
    /// cellSize.
    /// </summary>
    public void UpdateItem(Crops crop, int cellSize, Vector2Int position)
    {
        crops = crop;
        thisPosition = position;
        renderer.sprite = crops.growthSprites[0];
        renderer.size = new Vector2(cellSize, cellSize);
    }

    /// <summary>
    /// With doubleSpeed, growLength 5 becomes farmable on the third call (2, 4, 6).
    /// </summary>
    public void TimePassed(bool doubleSpeed)
    {
        if (doubleSpeed)
        {
            plantedTime += 2;
        }
        else
        {
            plantedTime ++;
        }

        if (plantedTime >= crops.growLength)
        {
            farmAble = true;
            Instantiate(grownEffect, transform);
        }
    }
}
