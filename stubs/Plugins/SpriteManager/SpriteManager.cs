// Stand-in for the SpriteManager script package (with Sprite and UVAnimation): keeps every sprite's
// quad, UVs, colour and hidden state in one set of mesh arrays, steps the UV animations, and pushes
// the arrays to a Mesh that nothing draws.
using System.Collections;
using UnityEngine;

public class SpriteManager : MonoBehaviour
{
	// The atlas size the UI tables (UI_*.cs) are laid out on; the art is blank, so no texture gives it.
	const float ATLAS_SIZE = 1024f;
	// Sprite slots added whenever every slot is taken.
	const int BLOCK_SIZE = 10;

	public bool autoUpdateBounds;

	ArrayList availableBlocks = new ArrayList();
	protected ArrayList activeBlocks = new ArrayList();
	protected ArrayList activeBillboards = new ArrayList();
	protected ArrayList playingAnimations = new ArrayList();

	protected Vector3[] vertices = new Vector3[0];
	protected Vector2[] UVs = new Vector2[0];
	protected Color[] colors = new Color[0];
	protected int[] triIndices = new int[0];
	protected Mesh mesh = new Mesh();

	protected bool vertCountChanged;
	protected bool uvsChanged;
	protected bool colorsChanged;
	protected bool updateBounds;

	protected float animTimeElapsed;
	protected int i;
	protected Sprite tempSprite;

	/// <summary>
	/// width and height are the quad's size; the pixel rectangle is in the atlas, x from the left and
	/// y the bottom row counted from the top, as the UI tables give it.
	/// </summary>
	public Sprite AddSprite(GameObject client, float width, float height, int leftPixelX, int bottomPixelY, int pixelWidth, int pixelHeight, bool billboarded)
	{
		if (availableBlocks.Count == 0)
		{
			EnlargeArrays(BLOCK_SIZE);
		}

		Sprite s = (Sprite)availableBlocks[0];
		availableBlocks.RemoveAt(0);

		s.Attach(client, billboarded);
		s.SetSizeXY(width, height);
		s.lowerLeftUV = PixelCoordToUVCoord(leftPixelX, bottomPixelY);
		s.uvDimensions = PixelSpaceToUVSpace(new Vector2(pixelWidth, pixelHeight));
		s.SetColor(Color.white);

		if (billboarded)
		{
			activeBillboards.Add(s);
		}
		else
		{
			activeBlocks.Add(s);
		}
		return s;
	}

	public void RemoveSprite(Sprite s)
	{
		s.hidden = true;
		s.Clear();
		activeBlocks.Remove(s);
		activeBillboards.Remove(s);
		playingAnimations.Remove(s);
		availableBlocks.Add(s);
	}

	public Vector2 PixelCoordToUVCoord(int x, int y)
	{
		return new Vector2(x / ATLAS_SIZE, 1f - y / ATLAS_SIZE);
	}

	public Vector2 PixelCoordToUVCoord(Vector2 xy)
	{
		return new Vector2(xy.x / ATLAS_SIZE, 1f - xy.y / ATLAS_SIZE);
	}

	public Vector2 PixelSpaceToUVSpace(Vector2 xy)
	{
		return new Vector2(xy.x / ATLAS_SIZE, xy.y / ATLAS_SIZE);
	}

	protected virtual void LateUpdate()
	{
		mesh.vertices = vertices;

		if (playingAnimations.Count > 0)
		{
			animTimeElapsed = Time.deltaTime;
			for (i = 0; i < playingAnimations.Count; )
			{
				tempSprite = (Sprite)playingAnimations[i];
				if (!tempSprite.StepAnim(animTimeElapsed))
					playingAnimations.Remove(tempSprite);
				else
					i++;
			}
			uvsChanged = true;
		}

		if (vertCountChanged || uvsChanged)
		{
			mesh.uv = UVs;
		}
		if (vertCountChanged || colorsChanged)
		{
			mesh.colors = colors;
		}
		if (vertCountChanged)
		{
			mesh.triangles = triIndices;
		}
		if (updateBounds || autoUpdateBounds)
		{
			mesh.RecalculateBounds();
		}
		vertCountChanged = false;
		uvsChanged = false;
		colorsChanged = false;
		updateBounds = false;
	}

	internal void SetVertices(Sprite s, Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4)
	{
		vertices[s.mv1] = p1;
		vertices[s.mv2] = p2;
		vertices[s.mv3] = p3;
		vertices[s.mv4] = p4;
		updateBounds = true;
	}

	internal void SetUVs(Sprite s, Vector2 lowerLeft, Vector2 dimensions)
	{
		UVs[s.mv1] = new Vector2(lowerLeft.x, lowerLeft.y + dimensions.y);
		UVs[s.mv2] = lowerLeft;
		UVs[s.mv3] = new Vector2(lowerLeft.x + dimensions.x, lowerLeft.y);
		UVs[s.mv4] = new Vector2(lowerLeft.x + dimensions.x, lowerLeft.y + dimensions.y);
		uvsChanged = true;
	}

	internal void SetColors(Sprite s, Color c)
	{
		colors[s.mv1] = c;
		colors[s.mv2] = c;
		colors[s.mv3] = c;
		colors[s.mv4] = c;
		colorsChanged = true;
	}

	// A hidden sprite leaves the lists that are transformed each frame and its quad collapses.
	internal void HideSprite(Sprite s)
	{
		activeBlocks.Remove(s);
		activeBillboards.Remove(s);
		SetVertices(s, Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero);
	}

	internal void ShowSprite(Sprite s)
	{
		ArrayList active = s.billboarded ? activeBillboards : activeBlocks;
		if (!active.Contains(s))
		{
			active.Add(s);
		}
		s.Transform();
	}

	internal void AnimateSprite(Sprite s)
	{
		if (!playingAnimations.Contains(s))
		{
			playingAnimations.Add(s);
		}
	}

	internal void StopAnimation(Sprite s)
	{
		playingAnimations.Remove(s);
	}

	// Slot n owns vertices 4n..4n+3 and triangle indices 6n..6n+5.
	void EnlargeArrays(int count)
	{
		int oldCount = vertices.Length / 4;
		int newCount = oldCount + count;

		System.Array.Resize(ref vertices, newCount * 4);
		System.Array.Resize(ref UVs, newCount * 4);
		System.Array.Resize(ref colors, newCount * 4);
		System.Array.Resize(ref triIndices, newCount * 6);

		for (int n = oldCount; n < newCount; n++)
		{
			Sprite s = new Sprite(this, n);
			availableBlocks.Add(s);

			// Clockwise as seen by the camera: upper-left, upper-right, lower-right, then lower-left.
			triIndices[n * 6 + 0] = s.mv1;
			triIndices[n * 6 + 1] = s.mv4;
			triIndices[n * 6 + 2] = s.mv3;
			triIndices[n * 6 + 3] = s.mv3;
			triIndices[n * 6 + 4] = s.mv2;
			triIndices[n * 6 + 5] = s.mv1;
		}
		vertCountChanged = true;
	}
}
