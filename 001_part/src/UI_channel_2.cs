/*
 * Image table of 16 rows, with Index naming each row in order and Max equal to 16.
 */
using UnityEngine;

public class UI_channel_2
{
    public static int[,] info = new int[,]  {
        {    1,  319,  183,    319,        0,     0 },
        {  185,  319,  183,    319,        0,     0 },
        {  369,  319,  183,    319,        0,     0 },
        {  553,  319,  183,    319,        0,     0 },
        {    1,  638,  183,    319,        0,     0 },
        {  185,  638,  183,    319,        0,     0 },
        {  369,  638,  183,    319,        0,     0 },
        {  553,  638,  183,    319,        0,     0 },
        {    1,  957,  183,    319,        0,     0 },
        {  185,  957,  183,    319,        0,     0 },
        {  369,  957,  183,    319,        0,     0 },
        {  553,  957,  183,    319,        0,     0 },
        {  737,  319,  183,    319,        0,     0 },
        {  737,  638,  183,    319,        0,     0 },
        {  921,   54,   69,     54,        0,     0 },
        {    0, 1024, 1024,   1025,        0,     0 },
    };

    /// <summary>
    /// The four change rows come as one block after the four base buttons, so base + 4 gives the
    /// change row: B_LEGEND 2 + 4 = 6, which is B_CHANGE_LEGEND. That offset holds only for these
    /// first four; B_CHANGE_LOSERS and B_CHANGE_LOCK come after the lock and losers rows, at 12 and
    /// 13.
    /// </summary>
    public enum Index
    {
        B_BEGINNER,
        B_MASTER,
        B_LEGEND,
        B_FREE,
        B_CHANGE_BEGINNER,
        B_CHANGE_MASTER,
        B_CHANGE_LEGEND,
        B_CHANGE_FREE,
        B_LOCK_MASTER,
        B_LOCK_LEGEND,
        B_LOSERS_BIGINNER,
        B_LOSERS_MASTER,
        B_CHANGE_LOSERS,
        B_CHANGE_LOCK,
        CHECK,
        SYMBOL_0,
        Max,
    }
}
