/*
 * Turns tile clicks into farm actions. OnTileClicked reads the active tool from playerToolBar and
 * the tile state from gridSystem, then spends action points, plays a sound and changes the tile or
 * spawns a crop or building. The empty tool instead opens a clicked building's menu. Start builds
 * the grid from gridSO and lays grass everywhere. Other scripts reach shopscript through instance.
 */
using UnityEngine;

public class GridManager : MonoBehaviour
{
    public static GridManager instance;
    public GridSystem gridSystem;
    public GridSO gridSO;
    /// <summary>
    /// Holds the last building whose menu was opened, so the next tile click can close it.
    /// </summary>
    private BuildingInstance buildingInstance;
    public TileInstance tileInstance;
    public System.Collections.Generic.List<TiledSO> tilesSO;
    public CropInstance crops;
    public Crops cropsSO;
    public GameObject tile;
    public GameObject crop;
    public PlayerToolBar playerToolBar;
    public ShopScript shopscript;
    /// <summary>
    /// These action point costs are passed to TrySpendPoints. ReduceCost lowers waterCost and
    /// hoeCost by one per call.
    /// </summary>
    public int hoeCost = 3;
    public int plantCost = 1;
    public int waterCost = 1;
    public int harvestCost = 2;
    public int buildingCost = 4;
    private ActionPoints _actionPoints;
    private Tutorial _tutorial;

    private void Awake()
    {
        if (instance != null)
            Destroy(gameObject);
        instance = this;
    }

    void Start()
    {
        // ChangeAllTiles reads the grid size from gridSystem.grid, so it runs after Initialize.
        // tilesSO[0] is paired with Tilled_Grass here, as tilesSO[1] and tilesSO[2] are paired
        // with dry and wet dirt below.
        gridSystem.Initialize(gridSO, tile);
        ChangeAllTiles(gridSystem, tilesSO[0], TileState.Tilled_Grass);
        _tutorial = FindFirstObjectByType<Tutorial>();
        _actionPoints = FindFirstObjectByType<ActionPoints>();
    }

    public void OnTileClicked(Vector2Int position)
    {
        // Any open building menu is closed first, whatever the tool, so this path leaves at most
        // one menu open.
        if (buildingInstance!=null)
        {
           buildingInstance.CloseUI();
        }

        TileState tileState = gridSystem.GetCurrentTileState(position);
        if (playerToolBar.activeToolType == ToolType.Hoe)
        {
            // TrySpendPoints sits after the state check, so invalid tiles are never checked for points.
            if (tileState == TileState.Tilled_Grass && _actionPoints.TrySpendPoints(hoeCost))                        //hoe to change the soil and grass to dry dirt
            {
                AudioManager.instance.PlaySound(AudioManager.instance.hoeSound);
                gridSystem.ChangeTile(position, tilesSO[1], TileState.Tilled_DryDirt);
            }
        }
        else if (playerToolBar.activeToolType == ToolType.Harvest)                      //harvest tool
        {
            // Harvesting spends no points and checks no tile state here; RemoveItem decides what
            // is removed.
            gridSystem.RemoveItem(position);
        }
        else if (playerToolBar.activeToolType == ToolType.Water)
        {
            if (tileState == TileState.Tilled_DryDirt && _actionPoints.TrySpendPoints(waterCost))                    //water the dry dirt
            {
                AudioManager.instance.PlaySound(AudioManager.instance.waterSound);
                gridSystem.ChangeTile(position, tilesSO[2], TileState.Tilled_WetDirt);
            }
        }
        else if (playerToolBar.activeToolType == ToolType.Seed)
        {
            if ((tileState == TileState.Tilled_DryDirt || tileState == TileState.Tilled_WetDirt) && _actionPoints.TrySpendPoints(plantCost))   //only dry and wetDirt allowed for planting
            {
                AudioManager.instance.PlaySound(AudioManager.instance.plantSound);
                gridSystem.SpawnItem(position, playerToolBar.seed, crop);
            }
        }
        else if (playerToolBar.activeToolType == ToolType.Building)
        {
            // Every state except Occupied is accepted, so buildings can go on grass as well as on
            // dirt.
            if (tileState != TileState.Occupied && _actionPoints.TrySpendPoints(buildingCost))
            {
                gridSystem.SpawnBuilding(position, playerToolBar.building);
            }
        }
        else if (playerToolBar.activeToolType == ToolType.None)
        {
            if (gridSystem.GetCurrentTileState(position) == TileState.Occupied)
            {
                GameObject placedObject = gridSystem.GetItemAt(position);
                BuildingInstance b = placedObject.GetComponent<BuildingInstance>();
                // The result is stored even when the object has no BuildingInstance, so
                // buildingInstance can become null and the next click then closes nothing.
                buildingInstance = b;
                if (b != null)
                {
                    b.OpenUI();
                    Debug.Log("Opened menu for: " + b.name);
                }
            }
        }
    }

    void ChangeAllTiles(GridSystem gridSystem, TiledSO tileSO, TileState tileState)     //Changes all tiles to std tile, grass
    {
        int gridWidth = gridSystem.grid.width;
        int gridHeight = gridSystem.grid.height;
        for (int x = 0; x < gridWidth; x++)
        {
            for (int y = 0; y < gridHeight; y++)
            {
                gridSystem.ChangeTile(new Vector2Int(x, y), tileSO, tileState);
            }
        }
    }

    void ChangeSpecialTile(Vector2Int position, TiledSO tiled, Crops cropsSO, GameObject cropPrefab, TileState tileState)    //changes a specific Tile to any type of tile
    {
        gridSystem.ChangeTile(position, tiled, tileState);
        gridSystem.SpawnItem(position, cropsSO, cropPrefab);
    }

    public void ReduceCost(string name)
    {
        // Only the names Water and Hoe are handled; any other name changes nothing.
        if (name == "Water")
        {
            waterCost--;
        }
        else if (name == "Hoe")
        {
            hoeCost--;
        }
    }
}
