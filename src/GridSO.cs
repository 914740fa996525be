/*
 * Grid height, width and cell size, which GridManager passes to GridSystem.Initialize.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GridSO", menuName = "Scriptable Objects/GridSO")]
public class GridSO : ScriptableObject {
    public int height;
    public int width;
    public int cellSize;
}
