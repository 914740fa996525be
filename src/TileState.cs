/// <summary>
/// The logical state of one grid cell, kept in GridSystem's layout.
/// </summary>
public enum TileState
{
    Empty,
    Tilled_Grass,
    Tilled_DryDirt,
    Tilled_WetDirt,
    Occupied
}
