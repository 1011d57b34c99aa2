namespace BelveRo.Enums
{
    /// <summary>
    /// Product types; the values are the ProductTypeID of the database and the middle part of a
    /// texture's file name.
    /// </summary>
    public enum FlooringType
    {
        NONE = 0,
        Carpet,
        Hardwood,
        Laminate,
        Tile,
        Vinyl
    }
}
