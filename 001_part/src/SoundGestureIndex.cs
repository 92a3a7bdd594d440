/// <summary>
/// Six head and body touch or drag sounds; Max and Num both equal 6.
/// </summary>
public enum SoundGestureIndex
{
    HeadTouch01,
    BodyTouch01,
	HeadTouch02,
    BodyTouch02,	
    HeadDrag01,
    BodyDrag01,	
    Max,
    Num = Max
}
