/// <summary>
/// The tool selected in the PlayerToolBar; GridManager acts on a tile click by it.
/// </summary>
public enum ToolType
{
    None,
    Hoe,
    Water,
    Harvest,
    Seed,
    Building
}
