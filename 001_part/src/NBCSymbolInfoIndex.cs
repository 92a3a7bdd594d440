/// <summary>
/// Six symbol info fields: coordinates, size and hotspot at 0 to 5; Max is 6.
/// </summary>
public enum NBCSymbolInfoIndex
{
    CoordLeft,
    CoordBottom,
    Width,
    Height,
    HotspotX,
    HotspotY,
    
    Max
};
