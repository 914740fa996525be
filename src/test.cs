using UnityEngine;

public class test : MonoBehaviour
{
    public Crops crops;
    /// <summary>
    /// Left empty, so Start has no effect.
    /// </summary>
    void Init()
    {
    }

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        Init();
    }
}
