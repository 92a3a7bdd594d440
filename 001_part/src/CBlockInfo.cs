/*
 * Loads the block animation clips from Resources into static arrays and attaches them to block
 * objects by name. The private constructor fills BlockAni and BadItemCountAni, and it runs from
 * the initializer of the static _instance field. AddClip registers each of the 13 BlockAni clips
 * under the name at the same position in BlockAniName. AddCountClip registers the count clip and
 * turns off its automatic playback.
 */
using UnityEngine;

public sealed class CBlockInfo : MonoBehaviour
{
	/// <summary>
	/// Must stay in step with BlockAni: AddClip reads BlockAniName[i] for each clip index, so both
	/// arrays need 13 entries in the same order. The first six entries follow CBlock.BlockAni.
	/// </summary>
	public static string[] BlockAniName = new string[] {"idle1", "idle2", "select", "move", "add", "addByAttacked", "gameOverIdle", 
		"itemIdleBad", "itemIdleGood", "itemIdle2","itemSelect", "itemGameOverIdle", "XBlockIdle"};
    public static string[] BadItemCountAniName = new string[] { "scale" };

	public static AnimationClip[] BlockAni;
	public static AnimationClip[] BadItemCountAni;

    private static CBlockInfo _instance = new CBlockInfo();

	private CBlockInfo()
	{
		// CBlock.BlockAni.Max is 6, so the table holds 13 clips: six for CBlock.BlockAni, then
		// game-over, item and X-block clips at indices 6 to 12.
		BlockAni = new AnimationClip[(int)CBlock.BlockAni.Max + 7];
		int i;
		for ( i = 0; i < BlockAni.Length; ++i )
		{
			BlockAni[i] = new AnimationClip();
		}

        // A clip that is missing from Resources, or is not an AnimationClip, leaves null in its
        // slot.
        BlockAni[0] = Resources.Load("block_Animation/blkOBJ_ani1_idle1") as AnimationClip;
		BlockAni[1] = Resources.Load("block_Animation/blkOBJ_ani2_idle2") as AnimationClip;
		BlockAni[2] = Resources.Load("block_Animation/blkOBJ_ani3_select") as AnimationClip;
		BlockAni[3] = Resources.Load("block_Animation/blkOBJ_ani4_move") as AnimationClip;
		BlockAni[4] = Resources.Load("block_Animation/blkOBJ_ani5_add") as AnimationClip;
        BlockAni[5] = Resources.Load("block_Animation/blkOBJ_ani6_added") as AnimationClip;
        BlockAni[6] = Resources.Load("block_Animation/blkOBJ_ani7_die") as AnimationClip;

        BlockAni[7] = Resources.Load("block_Animation/block_bad_idle") as AnimationClip;
        BlockAni[8] = Resources.Load("block_Animation/block_good_idle") as AnimationClip;

		BlockAni[9] = Resources.Load("block_Animation/blkOBJ_ani2_idle_item") as AnimationClip;
		BlockAni[10] = Resources.Load("block_Animation/blkOBJ_ani3_select_item") as AnimationClip;
		BlockAni[11] = Resources.Load("block_Animation/blkOBJ_ani7_die_item") as AnimationClip;

        BlockAni[12] = Resources.Load("block_Animation/blkOBJ_ani1_idle_x") as AnimationClip;

        BadItemCountAni = new AnimationClip[1];
		for ( i = 0; i < BadItemCountAni.Length; ++i )
		{
			BadItemCountAni[i] = new AnimationClip();
		}

        BadItemCountAni[0] = Resources.Load("block_Animation/block_count_scale") as AnimationClip;
	}

	public static void FirstCall()
	{        
	}

	public static void AddClip(GameObject obj)
	{
		// Objects without an Animation component are skipped.
		if ( obj.animation == null )
		{
			return;
		}

		for ( int i = 0; i < BlockAni.Length; ++i )
		{
            obj.animation.AddClip( BlockAni[i], BlockAniName[i]);
        }
    }

    public static void AddCountClip(GameObject obj)
    {
		if ( obj.animation == null )
		{
			return;
		}

        for (int i = 0; i < BadItemCountAni.Length; ++i)
        {
            obj.animation.AddClip(BadItemCountAni[i], BadItemCountAniName[i]);
        }

        // With playAutomatically off, the count clip does not start by itself when the object is
        // enabled.
        obj.animation.playAutomatically = false;
	}
};
