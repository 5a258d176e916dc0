/*
 * Builds RGBA32 textures, without mipmaps, whose alpha is the inverted red channel of a mask: one
 * gives plain white pixels, the other keeps a base texture's colours.
 */
using UnityEngine;

public class AlphaTextureUtil {
	
	public static Texture2D MakeWhiteTexture(Texture2D theAlphaTexture){

		Texture2D theBaseTexture  = new Texture2D(theAlphaTexture.width, theAlphaTexture.height, TextureFormat.RGBA32, false);
		Color32[] theAlphas = theAlphaTexture.GetPixels32();
		int theLength = theAlphas.Length;
		Color32 theWhiteColor = new Color32(255, 255, 255, 255);
		
		for(int I = 0; I < theLength; I++){

			// Inverts red into alpha: r = 0 gives a = 255, r = 200 gives a = 55.
			theWhiteColor.a = (byte)(255 - theAlphas[I].r);
			theAlphas[I] = theWhiteColor;
		}
		
		theBaseTexture.SetPixels32(theAlphas);
		theBaseTexture.Apply();
		return theBaseTexture;
	}
	
	public static Texture2D ApplyAlpha(Texture2D theBaseTexture, Texture2D theAlphaTexture){
		
		Texture2D theBakedTexture = new Texture2D(theBaseTexture.width, theBaseTexture.height, TextureFormat.RGBA32, false);
		
		Color32[] theBaseColor = theBaseTexture.GetPixels32();
		Color32[] theAlphas    = theAlphaTexture.GetPixels32();
		int theLength = theBaseColor.Length;
		
		// Only the pixel counts are compared, not width and height; on a mismatch the caller gets
		// null.
		if(theAlphas.Length == theLength){
			
			for(int I = 0; I < theLength; I++){
				theBaseColor[I].a = (byte)(255 - theAlphas[I].r);
			}
			
			theBakedTexture.SetPixels32(theBaseColor);
			theBakedTexture.Apply();
			
		} else {
			theBakedTexture = null;
		}
		
		return theBakedTexture;
	}
}
