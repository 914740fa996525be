/*
 * Exposes the list of crop assets through a static instance that Awake sets.
 */
using System.Collections.Generic;
using UnityEngine;

public class CropsManager : MonoBehaviour
{
    public static CropsManager instance;
    public List<Crops> crops;

    private void Awake()
    {
        if (instance != null) 
            Destroy(gameObject);
        instance = this;
    }

}
