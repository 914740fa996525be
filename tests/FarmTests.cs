/*
 * Plays the farm scene to check the field's controls and economy: camera movement and zoom limits,
 * the shop key, toolbar selection, tool point costs, crop growth by night and watering, harvest
 * timing and halving, and windmill building and baking. The asserted numbers follow from a start
 * of 10 points and 50 coins, which each test's first taps and purchases draw on.
 */
using UnityEngine;
using Xunit;

public class FarmTests : Play
{
    [Fact]
    public void CameraStopsAtItsBoundAndZoomIsClamped()
    {
        Load(2);
        Transform rig = Find<CamMove>().transform;
        Camera cam = Find<Camera>();
        Do("hold D 0.5");
        Assert.InRange(rig.position.x, 9.5f, 10.5f);
        Do("hold D 5");
        // After five more seconds the rig rests at x = 12.5, its bound, to two decimal places.
        Assert.Equal(12.5f, rig.position.x, 2);
        Do("scroll 20");
        Assert.Equal(3, cam.orthographicSize);
        // Scrolling in is clamped to 3 first; then -2 raises the size by 1, half a unit per notch,
        // so -40 would add 20 and is clamped to 10.
        Do("scroll -2");
        Assert.Equal(4, cam.orthographicSize);
        Do("scroll -40");
        Assert.Equal(10, cam.orthographicSize);
    }

    [Fact]
    public void PressingEShowsTheShopkeeperAndTheShop()
    {
        Load(2);
        Do("press E");
        Assert.True(Shown("Shopkeeper"));
        Assert.True(Shown("CropShop"));
        Assert.True(Find<Tutorial>().pressedE);
    }

    [Fact]
    public void ToolbarOpensPanelsAndSelectsTools()
    {
        Load(2);
        PlayerToolBar toolbar = Find<PlayerToolBar>();
        Do("click Tools", "click Harvest");
        Assert.True(Shown("ToolsPanel"));
        Assert.Equal(ToolType.Harvest, toolbar.activeToolType);
        Do("click CloseTools", "click Seeds", "click OatSeed");
        Assert.False(Shown("ToolsPanel"));
        Assert.Equal((ToolType.Seed, "Oat"), (toolbar.activeToolType, toolbar.seed.name));
        Do("click Buildings", "click BuildWindmill");
        Assert.Equal((ToolType.Building, "Windmill"), (toolbar.activeToolType, toolbar.building.name));
    }

    [Fact]
    public void ToolsChangeTheTileForItsPointsAndExactlyEnoughIsEnough()
    {
        Load(2);
        Do("click Tools", "click Hoe", "tap 1 1", "tap 1 1");
        // A hoe tap costs 3 of the 10 points; the second tap on the already tilled tile takes
        // none, leaving 7.
        Assert.Equal((TileState.Tilled_DryDirt, "7"), (Tile(1, 1), Text("Points")));
        Do("click Water", "tap 1 1");
        Assert.Equal((TileState.Tilled_WetDirt, "6"), (Tile(1, 1), Text("Points")));
        Do("click Seeds", "click WheatSeed", "tap 1 1");
        // With no seeds bought, the tap plants nothing.
        Assert.Null(Find<CropInstance>());
        Do("click Shop", "type WheatAmount 2", "click BuyWheat", "click CloseShop", "tap 1 1");
        Assert.Equal(("4", "1"), (Text("Points"), Text("WheatSeeds")));
        Assert.Equal("wheat0", CropAt(1, 1).GetComponent<SpriteRenderer>().sprite.name);

        Do("click Hoe", "tap 2 1", "tap 3 1");
        // Tilling (2,1) leaves 1 point, too few for another hoe tap, so (3,1) stays grass.
        Assert.Equal((TileState.Tilled_Grass, "1"), (Tile(3, 1), Text("Points")));
        Do("click WheatSeed", "tap 2 1");
        // The seed still goes into (2,1) and uses the last point and the last seed, so a cost
        // equal to the points left is allowed.
        Assert.Equal(("0", "0"), (Text("Points"), Text("WheatSeeds")));
    }

    [Fact]
    public void WetCropsGrowEachNightAndTheHarvestGoesToStorage()
    {
        Load(2);
        Do("click Shop", "type WheatAmount 2", "click BuyWheat", "click CloseShop");
        Do("click Tools", "click Hoe", "tap 1 1", "tap 2 2", "click Water", "tap 1 1", "click Seeds", "click WheatSeed", "tap 1 1", "tap 2 2");
        Night();
        // Only the watered crop at (1,1) advances on the first night.
        Assert.Equal((1, 0), (CropAt(1, 1).plantedTime, CropAt(2, 2).plantedTime));
        for (int night = 0; night < 3; night++)
        {
            Do("click Water", "tap 1 1", "tap 2 2");
            Night();
        }
        Assert.True(CropAt(1, 1).farmAble && CropAt(2, 2).farmAble);
        // The last night is in summer: the second crop's doubled step from 2 passes its last sprite.
        Assert.Equal(("Day: 5", "wheat3"), (Text("Day"), CropAt(2, 2).GetComponent<SpriteRenderer>().sprite.name));

        // Tapping the empty (5,5) must be accepted without an exception; the harvest from (1,1)
        // reaches storage only after a delay of up to 1.1 s.
        Do("click Harvest", "tap 5 5", "tap 1 1");
        Assert.Equal("0", Text("WheatFood"));
        Do("wait 1.1");
        Assert.Equal("2", Text("WheatFood"));
        // Halving takes effect on the next harvest: 2 becomes 1, so storage goes from 2 to 3.
        Find<GridSystem>().halfHarvest = true;
        Do("tap 2 2", "wait 1.1");
        Assert.Equal("3", Text("WheatFood"));
    }

    [Fact]
    public void WindmillCostsCoinsAndPointsAndOpensItsMenu()
    {
        Load(2);
        Do("click Buildings", "click BuildWindmill", "tap 4 4", "tap 5 5");
        Assert.Equal((TileState.Occupied, TileState.Tilled_Grass), (Tile(4, 4), Tile(5, 5)));
        // Coins fall once, from 50 to 20, and (5,5) stays grass, so only the first tap builds.
        Assert.Equal("20", Text("Coins"));
        Do("click Tools", "click None", "tap 4 4");
        Assert.True(Shown("WindmillMenu"));
        Do("tap 1 1");
        Assert.False(Shown("WindmillMenu"));
        Find<GridSystem>().RemoveBuilding(new Vector2Int(4, 4));
        Assert.Equal(TileState.Tilled_Grass, Tile(4, 4));
    }

    [Fact]
    public void BakingTakesTheWheatAndPaysAfterItsNights()
    {
        Load(2);
        ShopScript shop = Find<ShopScript>();
        shop.AddHarvestedAmount(Wheat, 2);
        Do("click Buildings", "click BuildWindmill", "tap 4 4", "click Tools", "click None", "tap 4 4", "click BakeBread");
        // Two wheat is not enough for a batch; with a third, the batch takes all three.
        Assert.Equal("2", Text("WheatFood"));
        shop.AddHarvestedAmount(Wheat, 1);
        Do("click BakeBread");
        Assert.Equal("0", Text("WheatFood"));
        Night();
        Night();
        Assert.Equal(("Day: 3", "20"), (Text("Day"), Text("Coins")));
        // The 25 coins arrive on the third night, not the second.
        Night();
        Assert.Equal("45", Text("Coins"));
        // The shake stops with the batch.
        Vector3 shaken = Find<BuildingInstance>().transform.localPosition;
        Do("wait 0.3");
        Assert.Equal(shaken, Find<BuildingInstance>().transform.localPosition);
    }
}
