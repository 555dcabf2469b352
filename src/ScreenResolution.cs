/*
 * Rescales every child GUITexture's pixel inset once at start, from a layout designed for
 * ScreenWidth by ScreenHeight to the current screen size.
 */
using UnityEngine;

public class ScreenResolution : MonoBehaviour {
public float ScreenWidth = 1280.0f;
public float ScreenHeight = 800.0f;
	private float DivideX;
	private float DivideY;
	
	private float DivideWidth;
	private float DivideHeight;
	
	public GUITexture[] allTextures;
	
	// Use this for initialization
	void Start () {
		allTextures = transform.GetComponentsInChildren<GUITexture>();
		
		SetUIResolution();
	}

	private void SetUIResolution()
	{
		// Get Each TEXTURE from ALL Textures
		foreach(GUITexture tex in allTextures)
		{
			
			// Each ratio maps design size to screen size: x 320 at width 1280 gives DivideX 4, so
			// on a 1920-wide screen x becomes 480; an inset of 0 gives infinity and stays 0.
			DivideX = ScreenWidth / tex.pixelInset.x;
			DivideY = ScreenHeight / tex.pixelInset.y;


			DivideWidth = ScreenWidth / tex.pixelInset.width;
			DivideHeight = ScreenHeight / tex.pixelInset.height;


			tex.pixelInset = new Rect((Screen.width / DivideX), (Screen.height / DivideY), (Screen.width / DivideWidth), (Screen.height / DivideHeight));
		}
	}
}
