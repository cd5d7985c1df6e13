/*
 * Turns the source's red channel into the alpha of a new white texture; the source must allow
 * pixel reads.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class AlphaTextureUtil {

	public static Texture2D MakeWhiteTexture(Texture2D theAlphaTexture) {
		Texture2D	txr = new Texture2D(theAlphaTexture.width, theAlphaTexture.height, TextureFormat.RGBA32, false);
		Color32[]	data = theAlphaTexture.GetPixels32();
		int sz = data.Length;
		Color32	white = new Color32(255, 255, 255, 255);
		for(int i = 0; i < sz; i++) {
			// Red 0 becomes fully opaque, red 255 fully transparent.
			white.a = (byte)(255 - data[i].r);
			data[i] = white;
		}
		txr.SetPixels32(data);
		txr.Apply();
		return txr;
	}
}
