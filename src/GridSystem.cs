/*
 * Owns the farm grid. Initialize builds a TileState layout and one tile object per cell. Crops and
 * buildings are kept in itemGrid by cell. Spawning, harvesting and removal check the tile state
 * and the shop's seeds or money first, and set tutorial flags as they go. PlantGrowth advances
 * crops on wet tiles and building cooking, then dries every occupied wet cell, so crops need
 * watering each turn. Initialize must run before any other method, since the arrays and dictionary
 * are created there.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class GridSystem : MonoBehaviour
{
    public GridSO grid;
    public GameObject tileParentContainer;
    public GameObject cropParentContainer;
    public GameObject buildingParentContainer;
    private int cellSize;

    private TileState[,] layout;
    private Dictionary<Vector2Int, GameObject> itemGrid;
    private GameObject[,] tiles;

    public bool doubleSpeed;
    public bool halfHarvest;

    public Tutorial _tutorial;

    private void Start()
    {
        _tutorial = FindFirstObjectByType<Tutorial>();
    }


    /// <summary>
    /// Every cell starts as Tilled_Grass. The tiles array keeps each tile object so ChangeTile can
    /// later swap its sprite.
    /// </summary>
    public void Initialize(GridSO gridSO, GameObject tilePrefab)
    {
        grid = gridSO;
        cellSize = gridSO.cellSize;
        itemGrid = new Dictionary<Vector2Int, GameObject>();

        layout = new TileState[grid.width, grid.height];
        tiles = new GameObject[grid.width, grid.height];   
        for (int x = 0; x < grid.width; x++)
        {
            for (int y = 0; y < grid.height; y++)
            {
                layout[x, y] = TileState.Tilled_Grass;
                Vector2 cellPos = UIConverter.GridToWorld(new Vector2Int(x,y), cellSize);
                GameObject tilePrefabInstance = Instantiate(tilePrefab, new Vector3(cellPos.x, cellPos.y, 3f), Quaternion.identity); //z depends on the camera distance -0.5
                tilePrefabInstance.transform.SetParent(tileParentContainer.transform);
                tilePrefabInstance.GetComponent<TileInstance>().currentTilePos = new Vector2Int(x,y);
                tiles[x, y] = tilePrefabInstance;
            }
        }

    }

    /// <summary>
    /// Negative coordinates, or ones greater than width or height, return Empty without reading
    /// layout.
    /// </summary>
    public TileState GetCurrentTileState(Vector2Int position)
    {
        if(position.x < 0 || position.y < 0 || position.x > grid.width || position.y > grid.height)
        {
            return TileState.Empty;
        }
        return layout[position.x, position.y];
    }

    /// <summary>
    /// Updates both the stored state and the tile's sprite. Reaching DryDirt sets the firstSoil
    /// flag, and reaching WetDirt sets waterPlant.
    /// </summary>
    public void ChangeTile(Vector2Int position, TiledSO tileSO, TileState tileState)
    {
        if (position.x < 0 || position.y < 0 || position.x > grid.width || position.y > grid.height) return;
        layout[position.x, position.y] = tileState;

        //Update the Sprite that is stored in the Tile container
        tiles[position.x, position.y].GetComponent<TileInstance>().UpdateTile(tileSO, cellSize);

        if(tileState == TileState.Tilled_DryDirt)
        {
            _tutorial.firstSoil = true;
            return;
        }
        if(tileState == TileState.Tilled_WetDirt)
        {
            _tutorial.waterPlant = true;
        }
    }

    /// <summary>
    /// The seed is taken from the shop only after the cell and bounds checks pass. If RemoveSeed
    /// fails, nothing is spawned.
    /// </summary>
    public void SpawnItem(Vector2Int position, Crops cropsSO, GameObject itemPrefab)
    {
     
        if (itemGrid.ContainsKey(position))
        {
            Debug.Log("Cant change Item");
            return;
        }
     
        if (position.x < 0 || position.y < 0 || position.x > grid.width || position.y > grid.height) return;
        Vector2 cellPos = UIConverter.GridToWorld(position, cellSize);       
        if (!GridManager.instance.shopscript.RemoveSeed(cropsSO, 1)) return;

        GameObject crop = Instantiate(itemPrefab, new Vector3(cellPos.x, cellPos.y, 2), Quaternion.identity); //z-1 because 3D
        CropInstance cropInstance = crop.GetComponent<CropInstance>();
        // The crop starts at zero scale and grows to full size over two seconds.
        crop.transform.localScale = Vector3.zero;

        crop.transform.DOScale(1, 2).SetEase(Ease.OutBack);
        crop.transform.SetParent(cropParentContainer.transform);
        cropInstance.UpdateItem(cropsSO, cellSize, position);
        _tutorial.firstPlant = true;


        itemGrid.Add(position, crop);
    }

    /// <summary>
    /// Harvest is refused on Occupied (building) cells and on wet cells, so only crops on dry soil
    /// can be picked.
    /// </summary>
    public void RemoveItem(Vector2Int position)
    {
        if (layout[position.x, position.y] == TileState.Occupied || layout[position.x, position.y] == TileState.Tilled_WetDirt) return;
        if (!itemGrid.ContainsKey(position) || itemGrid[position] == null) return;
        GameObject objectToDelete = itemGrid[position];
        CropInstance cropInstance = objectToDelete.GetComponent<CropInstance>();
        if (cropInstance == null || !cropInstance.farmAble) return;

        // The yield (2, or 1 with halfHarvest), the Destroy and the itemGrid removal wait for the
        // one-second shrink, so the cell stays taken until then; farmAble is cleared at once so a
        // second click in that second is refused.
        cropInstance.farmAble = false;
        cropInstance.transform.DOScale(0, 1).SetEase(Ease.OutBack).OnComplete(() => {
            Debug.Log("Harvested: " + objectToDelete);
            GridManager.instance.shopscript.AddHarvestedAmount(cropInstance.crops, halfHarvest ? 1 : 2);
            _tutorial.harvestedPlant = true;
            Destroy(objectToDelete);
                itemGrid.Remove(position);
            }); // This callback runs after the animation
        
    }

    /// <summary>
    /// Money is checked, then deducted, before the building is created. Any failed check returns
    /// with nothing charged.
    /// </summary>
    public void SpawnBuilding(Vector2Int position, BuildingsSO buildingsSO)
    {

        if (itemGrid.ContainsKey(position))
        {
            Debug.Log("Cant change Building");
            return;
        }

        if (position.x < 0 || position.y < 0 || position.x > grid.width || position.y > grid.height) return;
        if (GetCurrentTileState(position) == TileState.Occupied) return;
        if (GridManager.instance.shopscript.GetMoney() < buildingsSO.costToBuild) return;
        GridManager.instance.shopscript.AddMoney(-buildingsSO.costToBuild);
        Vector2 cellPos = UIConverter.GridToWorld(position, cellSize);

        GameObject building = Instantiate(buildingsSO.prefab, new Vector3(cellPos.x, cellPos.y, 2), Quaternion.identity); //z-1 because 3D

        building.GetComponentInChildren<BuildingInstance>().ChangeSprite(buildingsSO.buildingSprites[0]);
        building.transform.SetParent(buildingParentContainer.transform);
        itemGrid.Add(position, building);

        // ChangeState marks the cell Occupied without changing the tile sprite or tutorial flags.
        ChangeState(position, TileState.Occupied);
        _tutorial.clickbuilding = true;
    }

    /// <summary>
    /// Restores the cell to grass using tilesSO[0] through ChangeTile, which also refreshes the
    /// sprite.
    /// </summary>
    public void RemoveBuilding(Vector2Int position)
    {
        if (layout[position.x, position.y] != TileState.Occupied) return;
        if (itemGrid[position] == null) return;
        Destroy(itemGrid[position]);
        itemGrid.Remove(position);
        ChangeTile(position, GridManager.instance.tilesSO[0], TileState.Tilled_Grass);
    }

    public void PlantGrowth()
    {
        // An item may carry a CropInstance, a BuildingInstance, or neither, and each is checked on
        // its own.
        foreach (GameObject item in itemGrid.Values)
        {
            CropInstance cropInstance = item.GetComponent<CropInstance>();

            if (cropInstance != null && GetCurrentTileState(cropInstance.thisPosition) == TileState.Tilled_WetDirt)
            {
                var maxGrowth = cropInstance.crops.growthSprites.Length - 1;
                // Growth stops once plantedTime reaches Length - 1, but a doubled step can pass it
                // (2 to 4 with 4 sprites), so the sprite shown stops at the last one.
                if (cropInstance.plantedTime >= maxGrowth) continue;
                cropInstance.TimePassed(doubleSpeed);
                cropInstance.GetComponent<SpriteRenderer>().sprite = cropInstance.crops.growthSprites[Mathf.Min(cropInstance.plantedTime, maxGrowth)];
            }

            BuildingInstance buildingInstance = item.GetComponent<BuildingInstance>();

            if (buildingInstance != null)
            {
                buildingInstance.CookingProgress();
            }
        }

        // Drying runs after growth, so a tile watered this turn still counts as wet for the growth
        // above.
        DryAll();
    }

    /// <summary>
    /// Only cells holding an item are dried. Bare wet tiles stay wet.
    /// </summary>
    public void DryAll()
    {
        foreach (var position in itemGrid.Keys)
        {
           if (layout[position.x,position.y] == TileState.Tilled_WetDirt)
            {
                ChangeTile(position, GridManager.instance.tilesSO[1], TileState.Tilled_DryDirt); //DryDirt Sprite

            }
        }
    }
    /// <summary>
    /// Scans the whole grid and wets every dry tile, whether or not something is planted on it.
    /// </summary>
    public void WaterAll()
    {
        for ( int x = 0; x < grid.width; x++)
        {
            for(int y = 0; y < grid.height; y++)
            {
                if (layout[x,y] == TileState.Tilled_DryDirt)
                {
                    ChangeTile(new Vector2Int(x,y), GridManager.instance.tilesSO[2], TileState.Tilled_WetDirt); //WetDirt Sprite
                }
            }
        }
    }

    public void ChangeState(Vector2Int position, TileState newState)
    {
        layout[position.x, position.y] = newState;
    }
    /// <summary>
    /// Uses the dictionary indexer, which throws KeyNotFoundException when no item is stored at
    /// that cell.
    /// </summary>
    public GameObject GetItemAt(Vector2Int position)
    {
        return itemGrid[position];
    }
}
