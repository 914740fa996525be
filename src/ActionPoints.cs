using TMPro;
using UnityEngine;

/// <summary>
/// Points are spent through TrySpendPoints, which deducts them only when it returns true.
/// </summary>
public class ActionPoints : MonoBehaviour
{
    public int currentPoints;
    public int maxPoints;

    public TextMeshProUGUI pointsText;

    public void newDay()
    {
        currentPoints = maxPoints;
        pointsText.text = currentPoints.ToString();
    }

    /// <summary>
    /// Raises only the cap. The extra points become usable at the next newDay refill.
    /// </summary>
    public void IncreasePoints(int amount)
    {
        maxPoints = maxPoints + amount;
        pointsText.text = currentPoints.ToString();
    }

    public bool TrySpendPoints(int amount)
    {
        if(currentPoints >= amount)
        {
            currentPoints -= amount;
            pointsText.text = currentPoints.ToString();
            return true;
        }
        return false;
    }
}
