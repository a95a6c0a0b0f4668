namespace TORRATOR
{
    /// <summary>
    /// Order matters: MapRenderer indexes its character and color tables by this value.
    /// </summary>
    public enum TileType
    {
        Grass, Water, Mountain, Tree, House
    }
}
