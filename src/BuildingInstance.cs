/*
 * Runs one placed building's cooking. TryStartCooking takes a BakerySO, pays its ingredients out
 * of the shop's food stock and starts a looping shake. Each CookingProgress call counts the timer
 * down, and FinishCooking stops the tweens and hands the good to ShopScript.AddCookedGood.
 * GridManager shows and hides the GameObject in habJetztKeinBockMehr through OpenUI and CloseUI.
 */
using DG.Tweening;
using UnityEngine;

public class BuildingInstance : MonoBehaviour
{
    BuildingsSO buildingSO;
    BakerySO bakerySO;
    private bool isCooking;
    private int timer;
    public GameObject habJetztKeinBockMehr;

    void Start()
    {
        transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0.5f), 1, 10, 1);
    }

    public void TryStartCooking(BakerySO bakery)
    {
        if (isCooking)
        {
            Debug.Log("Cooking is already in progress");
            return;
        }
        if (!CanAfford(bakery))
        {
            Debug.Log("Not enough ingredients");
            return;
        }

        bakerySO = bakery;
        timer = bakery.bakingTime;
        isCooking = true;
        // Loops until FinishCooking kills this transform's tweens.
        transform.DOShakePosition(0.5f, 0.05f, 10, 90, false, true).SetLoops(-1, LoopType.Yoyo).SetId("CookingShake");
    }

    private void FinishCooking()
    {
        isCooking = false;
        transform.DOKill();
        GridManager.instance.shopscript.AddCookedGood(bakerySO, 1);

        Debug.Log("Finished cooking: " + bakerySO.buildingName);
        transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 0.5f, 10, 1);
    }

    public void CookingProgress()
    {
        if (!isCooking) return;

        // The decrement also runs while timer is 0. With bakingTime 2, the calls go 2→1, 1→0 and
        // 0→-1, and the fourth call finishes, so cooking takes bakingTime + 2 calls.
        if (timer >= 0)
        {
            timer--;
            return;
        }

        FinishCooking();
    }

    private bool CanAfford(BakerySO bakery)
    {
        foreach (var ingredient in bakery.ingredients)
        {
            if (GridManager.instance.shopscript.GetFoodAmount(ingredient.cropSO) < ingredient.amount)
                return false;
        }

        foreach (var ingredient in bakery.ingredients)
        {
            GridManager.instance.shopscript.AddHarvestedAmount(ingredient.cropSO, -ingredient.amount);
        }
        return true;
    }

    public void ChangeSprite(Sprite newSprite)
    {
        GetComponent<SpriteRenderer>().sprite = newSprite;
    }

    public void OpenUI()
    {
        habJetztKeinBockMehr.SetActive(true);
    }

    public void CloseUI()
    {
        habJetztKeinBockMehr.SetActive(false);
    }
}
