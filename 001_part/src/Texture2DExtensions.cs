/*
 * Texture helpers: one makes a pixel copy of a texture, and the other paints a two-pixel border of
 * one color onto a texture in place and uploads it.
 */
using UnityEngine;

public static class Texture2DExtensions
{
	public static Texture2D Copy(this Texture2D sourceTexture)
	{
		// Copies pixels only; the copy has mipmaps whenever the source has more than its base level.
		var textureCopy = new Texture2D(sourceTexture.width, sourceTexture.height, sourceTexture.format, (sourceTexture.mipmapCount > 1));
		textureCopy.SetPixels32(sourceTexture.GetPixels32());
		textureCopy.Apply();
		return textureCopy;
	}
	
	public static void DrawOutline(this Texture2D tex, Color color) {
		if (tex == null) {
			return;
		}
		
		Color32[] pix = tex.GetPixels32();
		Color32 col = color;
		
		// Pixels are stored row by row at index row * width + column; this loop sets columns 0, 1,
		// width-2 and width-1 of each row, so the texture needs at least two pixels in each
		// direction.
		for(int i = 0; i < tex.height; i++) {
			pix[i*tex.width] = col;
			pix[i*tex.width+1] = col;
			
			pix[i*tex.width + tex.width-1] = col;
			pix[i*tex.width + tex.width-2] = col;
		}
		
		for(int i = 0; i < tex.width; i++) {
			pix[i+tex.width*(tex.height-1)] = col;
			pix[i+tex.width*(tex.height-2)] = col;
			
			pix[i] = col;
			pix[i+tex.width] = col;
		}
		
		tex.SetPixels32(pix);
		tex.Apply();
	}
}
