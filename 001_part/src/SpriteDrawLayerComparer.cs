/*
 * Orders Sprite objects by ascending drawLayer for non-generic sorts such as ArrayList.Sort. Equal
 * layers compare as 0, so their relative order depends on the sort used.
 */
using UnityEngine;
using System.Collections;

public class SpriteDrawLayerComparer : System.Collections.IComparer
{
    private static Sprite s1;
    private static Sprite s2;

    int System.Collections.IComparer.Compare(object a, object b)
    {
        s1 = (Sprite)a;
        s2 = (Sprite)b;

        if (s1.drawLayer > s2.drawLayer)
        {
            return 1;
        }
        else if (s1.drawLayer < s2.drawLayer)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }
}
