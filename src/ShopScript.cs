/*
 * Keeps the player's coins and per-item stock and drives the shop panels. Each ShopItem holds two
 * counts. amount is seeds, bought with BuyItem and spent through RemoveSeed. amountFood is stored
 * food, added by AddHarvestedAmount and taken by SellItem, Remove and negative AddHarvestedAmount
 * calls. UI buttons find items by id, and game code finds them by cropSO or cookedSO. Each upgrade
 * purchase doubles its price and fires a UnityEvent, and every change to coins or a count also
 * rewrites its text field.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShopScript : MonoBehaviour
{
    public GameObject shopToggle;
    public Image cropShop;
    public Image upgradeShop;
    public Image sellShop;
    public TMP_Text coinsText;
    public int coins;
    /// <summary>
    /// Lookups use List.Find, which returns the first match, so any later entry with the same id or
    /// cropSO is never reached.
    /// </summary>
    public List<ShopItem> items;
    public List<Upgrades> upgrades;

    [System.Serializable]
    public class ShopItem
    {
        public string id;
        public int price;
        public int worth;
        public int amount;
        public int amountFood;
        public Crops cropSO;
        public BakerySO cookedSO;
        public TMP_InputField input;
        public TMP_InputField inputSell;
        public TMP_Text amountText;
        public TMP_Text amountFoodText;
        public TMP_Text finalPriceText;
        public TMP_Text finalPriceTextSell;
    }

    [System.Serializable]
    public class Upgrades
    {
        public string id;
        public int price;
        public int level;
        public int maxLevel;
        public TMP_Text priceText;
        public TMP_Text showLevelText;
        public UnityEvent upgrade = new UnityEvent();
    }

    public void BuyItem(string itemId)
    {
        ShopItem item = items.Find(i => i.id == itemId);
        if (item == null)
        {
            Debug.LogError("Item not found: " + itemId);
            return;
        }
        // Get the value from the input field
        int inputAmount;
        // Input that is empty, not a number, or not positive leaves everything unchanged.
        if (int.TryParse(item.input.text, out inputAmount) && inputAmount > 0)
        {
            // The product is computed as a long, so a large typed amount times price cannot wrap
            // before the compare. For example, 2,000,000,000 at price 2 gives 4,000,000,000, which
            // is above any int coin total and is refused.
            long finalPrice = (long)inputAmount * item.price;
            if (finalPrice <= coins)
            {
                coins -= (int)finalPrice;
                item.amount += inputAmount;
                item.amountText.text = item.amount.ToString();
                coinsText.text = coins.ToString();
            }
        }
    }

    public void SellItem(string itemId)
    {
        ShopItem item = items.Find(i => i.id == itemId);

        if (item == null)
        {
            return;
        }

        int inputAmountSell;

        if (int.TryParse(item.inputSell.text, out inputAmountSell) && inputAmountSell > 0)
        {
            if (inputAmountSell <= item.amountFood)
            {
                item.amountFood -= inputAmountSell;
                // Each unit sold pays the item's worth. A sale larger than amountFood is refused
                // entirely, not partly filled.
                coins += inputAmountSell * item.worth;
                item.amountFoodText.text = item.amountFood.ToString();
                coinsText.text = coins.ToString();
            }
        }
    }

    public void BuyUpgrade(string itemId)
    {
        Upgrades item = upgrades.Find(i => i.id == itemId);
        // Example: with price 10 and 25 coins, coins drop to 15, level rises by one and price
        // becomes 20. The event fires after the texts show the new price.
        if (item.price <= coins)
        {
            coins -= item.price;
            item.level += 1;
            item.price *= 2;
            item.showLevelText.text = "Level " + item.level.ToString();
            coinsText.text = coins.ToString();
            item.priceText.text = "$" + item.price.ToString();
            item.upgrade.Invoke();
            // At maxLevel the price is replaced by a fixed large value, and the texts show Max
            // Level with no price.
            if (item.level >= item.maxLevel)
            {
                item.price = 999999999;
                item.showLevelText.text = "Max Level";
                item.priceText.text = "";
            }
        }
    }

    public void UpdatePrice(string itemId)
    {
        ShopItem item = items.Find(i => i.id == itemId);
        if (item == null) return;

        // Previews BuyItem's total without spending anything, and shows $0 for any input BuyItem
        // would reject.
        if (int.TryParse(item.input.text, out int inputAmount) && inputAmount > 0)
        {
            long finalPrice = (long)inputAmount * item.price;
            item.finalPriceText.text = "$" + finalPrice.ToString();
        }
        else
        {
            item.finalPriceText.text = "$0";
        }
    }

    public void UpdatePrice2(string itemId)
    {
        ShopItem item = items.Find(i => i.id == itemId);
        if (item == null) return;

        // Same preview for selling, using worth and the sell input.
        if (int.TryParse(item.inputSell.text, out int inputAmountSell) && inputAmountSell > 0)
        {
            long finalPrice = (long)inputAmountSell * item.worth;
            item.finalPriceTextSell.text = "$" + finalPrice.ToString();
        }
        else
        {
            item.finalPriceTextSell.text = "$0";
        }
    }

    public void openShop(bool isOpen)
    {
        if (isOpen == false)
        {
            shopToggle.SetActive(false);
        }
        else
        {
            shopToggle.SetActive(true);
        }
    }

    /// <summary>
    /// Each tab shows its own panel and hides the other two; an unknown tab name leaves all three
    /// as they were.
    /// </summary>
    public void changeTab(string tab)
    {
        if (tab == "Crops")
        {
            cropShop.gameObject.SetActive(true);
            upgradeShop.gameObject.SetActive(false);
            sellShop.gameObject.SetActive(false);
        }
        if (tab == "Upgrades")
        {
            cropShop.gameObject.SetActive(false);
            upgradeShop.gameObject.SetActive(true);
            sellShop.gameObject.SetActive(false);
        }
        if (tab == "Sell")
        {
            cropShop.gameObject.SetActive(false);
            upgradeShop.gameObject.SetActive(false);
            sellShop.gameObject.SetActive(true);
        }
    }

    public bool AddHarvestedAmount(Crops harvestedCrop, int amount)
    {
        ShopItem item = items.Find(i => i.cropSO == harvestedCrop);

        // A negative amount is a withdrawal and goes through only when the whole amount is in
        // stock; positive amounts always add. For example, amountFood 3 with amount -5 returns
        // false and takes nothing. BuildingInstance.CanAfford calls this with negated ingredient
        // counts.
        if (amount < 0 && item.amountFood < Mathf.Abs(amount))
        { return false; }

        item.amountFood += amount;
        item.amountFoodText.text = item.amountFood.ToString();
        return true;
    }

    public bool RemoveSeed(Crops seedData, int amount)
    {
        ShopItem item = items.Find(i => i.cropSO == seedData);
        // Fails without any change when the crop has no entry or has fewer seeds than asked.
        if (item != null && item.amount >= amount)
        {
            item.amount -= amount;
            item.amountText.text = item.amount.ToString();
            return true;
        }
        return false;
    }

    public int GetAmount(Crops crops)
    {
        // Returns the seed count, not the food count, which GetFoodAmount gives; both return 0 for
        // an unknown crop.
        ShopItem item = items.Find(i => i.cropSO == crops);
        if (item != null)
        {
            return item.amount;
        }
        else
        {
            return 0;
        }
    }

    public bool AddCookedGood(BakerySO bakery, int amount)
    {
        ShopItem item = items.Find(i => i.cookedSO == bakery);
        if (item == null) return false;

        // A cooked good is never stored. It is sold at once for the ShopItem's worth, not
        // BakerySO.worth, and the method returns false with no money when no item has this
        // cookedSO.
        int moneyGained = amount * item.worth;
        AddMoney(moneyGained);
        Debug.Log($"Auto-sold {bakery.buildingName} for {moneyGained} coins!");
        return true;
    }

    public int GetMoney()
    {
        return coins;
    }

    public void AddMoney(int amount)
    {
        coins += amount;
        coinsText.text = coins.ToString();
    }

    public int GetFoodAmount(Crops crops)
    {
        ShopItem item = items.Find(i => i.cropSO == crops);
        if (item == null)
        {
            return 0;
        }
        else
        {
            return item.amountFood;
        }
    }

    public int Remove(string itemId, int required)
    {
        ShopItem item = items.Find(i => i.id == itemId);
        if (item == null)
        {
            return 0;
        }
        else
        {
            // Hands over up to required units and returns how many were taken. With amountFood 3
            // and required 5, it returns 3 and leaves 0, and Mission.addRessource adds that 3 to
            // the mission's progress.
            if (required <= item.amountFood)
            {
                item.amountFood -= required;
                item.amountFoodText.text = item.amountFood.ToString();
                return required;
            }
            else if (required > item.amountFood)
            {
                int available = item.amountFood;
                item.amountFood -= available;
                item.amountFoodText.text = item.amountFood.ToString();
                return available;
            }
            else
            {
                return 0;
            }
        }
    }
}
