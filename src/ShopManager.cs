/*
 * Flips or clears a given object's own active flag; its parents are left as they are.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour
{


    public void ChangeState(GameObject obj)
    {
        obj.SetActive(!obj.activeSelf);
    }

    public void Deactivate(GameObject obj)
    {
        obj.SetActive(false);
    }
}
