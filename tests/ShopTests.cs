/*
 * Drives the shop panels of the farm scene: buying and selling wheat at the typed amount, the
 * price previews, the tab switches, and the hoe and energy upgrades with their effects on points.
 */
using Xunit;

public class ShopTests : Play
{
    [Fact]
    public void ShopBuysSellsAndPreviewsOnlyValidAmounts()
    {
        Load(2);
        Do("click Shop", "type WheatAmount 3");
        // Seeds cost 2 each, so 3 show $6 and the purchase takes coins from 50 to 44.
        Assert.Equal("$6", Text("WheatPrice"));
        Do("click BuyWheat");
        Assert.Equal(("44", "3"), (Text("Coins"), Text("WheatSeeds")));
        foreach (string amount in new[] { "", "abc", "-2" })
        {
            Do("type WheatAmount " + amount, "click BuyWheat");
            Assert.Equal("$0", Text("WheatPrice"));
        }
        // Thirty would cost 60, more than the 44 left, so nothing changes.
        Do("type WheatAmount 30", "click BuyWheat");
        Assert.Equal(("44", "3"), (Text("Coins"), Text("WheatSeeds")));

        Do("click SellTab", "type WheatSell 2");
        Assert.False(Shown("CropShop"));
        // Wheat sells at 5 each, so 2 show $10; with none in storage the first sale takes nothing.
        Assert.Equal("$10", Text("WheatSellPrice"));
        Do("click SellWheat");
        Assert.Equal("44", Text("Coins"));
        Find<ShopScript>().AddHarvestedAmount(Wheat, 2);
        Do("click SellWheat");
        Assert.Equal(("54", "0"), (Text("Coins"), Text("WheatFood")));

        Do("click UpgradesTab");
        Assert.True(Shown("UpgradeShop"));
        Assert.False(Shown("SellShop"));
        Do("click CloseShop");
        Assert.False(Shown("UpgradeShop"));
    }

    [Fact]
    public void UpgradesDoubleInPriceTakeEffectAndStopAtMaxLevel()
    {
        Load(2);
        Do("click Shop", "click UpgradesTab", "click UpgradeHoe");
        // The first level costs 10 and the next is shown at 20, double.
        Assert.Equal(("40", "$20", "Level 1"), (Text("Coins"), Text("HoeCost"), Text("HoeLevel")));
        Do("click UpgradeHoe", "click UpgradeHoe");
        // The third click finds the hoe at max level and takes nothing.
        Assert.Equal(("20", "", "Max Level"), (Text("Coins"), Text("HoeCost"), Text("HoeLevel")));
        Do("click CloseShop", "click Tools", "click Hoe", "tap 1 1");
        // A maxed hoe tap costs 1 point instead of 3.
        Assert.Equal("9", Text("Points"));

        Do("click Shop", "click UpgradeEnergy");
        // The energy upgrade costs 15 and only raises the points at the next night, to 12.
        Assert.Equal(("5", "9"), (Text("Coins"), Text("Points")));
        Night();
        Assert.Equal("12", Text("Points"));
    }
}
