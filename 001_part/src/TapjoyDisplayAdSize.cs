/// <summary>
/// Three Tapjoy display ad sizes numbered from 0; MAX is 3.
/// </summary>
public enum TapjoyDisplayAdSize
{
    TJC_DISPLAY_AD_SIZE_320X50 = 0,
    TJC_DISPLAY_AD_SIZE_640X100,
    TJC_DISPLAY_AD_SIZE_768X90,
    TJC_DISPLAY_AD_SIZE_MAX
}
