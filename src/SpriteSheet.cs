/*
 * Shows one cell of a sprite-sheet texture by setting the material's main texture scale and offset
 * from the current time. Each StartAnimation call shows the cell for that moment, so it must be
 * called repeatedly to animate, and only after Start has cached the renderer.
 */
using UnityEngine;

public class SpriteSheet : MonoBehaviour {

	public int colCount = 4;
	public int rowCount = 4;

	public int rowNumber;
	public int colNumber;
	public int totalCells = 4;
	public int fps = 10; 

	Vector2 offset;

	Renderer renderer;

	void Start () 
    {
		renderer = GetComponent<Renderer> ();

	}

	public void StartAnimation()
    {
		SetSpriteAnimation (colCount, rowCount, rowNumber, colNumber, totalCells, fps);
	}
	
	void SetSpriteAnimation(int colCount,int rowCount,int rowNumber,int colNumber,int totalCells,int fps)
    {
		// With fps 10 and totalCells 4 at Time.time 1.35, 13 % 4 gives cell 1.
		int index = (int)(Time.time * fps) % totalCells;
		float sizeX = 1.0f / colCount;
		float sizeY = 1.0f / rowCount;
		Vector2 size = new Vector2 (sizeX, sizeY);

		int uIndex = index % colCount;
		int vIndex = index / colCount;

		float offsetX = (uIndex + colNumber) * size.x;
		// Texture V runs upward, so rows are counted from the top: with rowCount 4, row 0 has
		// offset 0.75.
		float offsetY = (1.0f - size.y) - (vIndex + rowNumber) * size.y;
		Vector2 offset = new Vector2 (offsetX, offsetY);

		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", size);

	}
}
