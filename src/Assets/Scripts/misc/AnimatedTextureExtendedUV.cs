using UnityEngine;

/// <summary>
/// Scrolls the main texture through a grid of sprite cells, picking the cell from elapsed time.
/// </summary>
public class AnimatedTextureExtendedUV : MonoBehaviour {
	public int colCount = 4;
	public int rowCount = 4;
	 
	//Row and column of the offset within the spritesheet
	public int rowNumber ;
	public int colNumber ;
	 
	//Just in case you might want to control these with script
	public int totalCells = 4;
	public int fps = 10;
	 
	private Vector2 offset ;

	void Update () {
	    SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
	}

	/// <summary>
	/// Runs every frame from Time.time, so the cell shown depends only on elapsed time. totalCells
	/// must be above zero or the modulo throws.
	/// </summary>
	void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
	{

		//Calculate index
		int index = (int)(Time.time * fps);

		//Repeat when exhausting all cells
		index = index % totalCells;

		//Size of every cell
		float sizeX = 1.0f / colCount;
		float sizeY = 1.0f / rowCount;
		Vector2 size = new Vector2(sizeX, sizeY);

		//split into horizontal and vertical index
		int uIndex = index % colCount;
		// With colCount 4, index 5 gives column 1 and row 1.
		int vIndex = index / colCount;

		//build offset
		//v coordinate is the bottom of the image in opengl so we need to invert.
		float offsetX = (uIndex + colNumber) * size.x;
		// Texture V runs upward, so row 0 starts at 1 - sizeY; with rowCount 4 that is 0.75, and
		// row 1 is 0.5.
		float offsetY = (1.0f - size.y) - (vIndex + rowNumber) * size.y;
		Vector2 offset = new Vector2(offsetX, offsetY);

		renderer.material.SetTextureOffset("_MainTex", offset);
		renderer.material.SetTextureScale("_MainTex", size);
	}
}
