/// <summary>
/// Three result sounds, GradeUp, GradeDown and Point; Max and Num both equal 3.
/// </summary>
public enum SoundGameResultIndex
{
    GradeUp,
    GradeDown,
    Point,
    Max,
    Num = Max
};
