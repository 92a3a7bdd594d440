public enum DisplayOrientation
{
    /// <summary>
    /// None is -1, outside the 0, 1, 2 and 4 values shared with GalrarexHubIconPosition.
    /// </summary>
    DisplayOrientation_None = -1,
    DisplayOrientation_0 = 0,
    DisplayOrientation_CCW_90 = 1,
    DisplayOrientation_CCW_180 = 2,
    DisplayOrientation_CCW_270 = 4
};
