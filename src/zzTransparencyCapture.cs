/*
 * Captures the main camera's view with real transparency by rendering it twice, once on a solid
 * black background and once on a solid white one, then recovering each pixel's alpha from the
 * difference. The white capture is rewritten in place and returned, and the camera settings are
 * restored. captureScreenshot(string) saves the full-screen result as PNG and destroys the
 * texture.
 */
using System.IO;
using UnityEngine;

public class zzTransparencyCapture
{
	public static Texture2D capture(Rect pRect)
	{
		Camera mainCamera = Camera.main;
		CameraClearFlags lCameraClearFlags = mainCamera.clearFlags;
		Color lOriginalBackgroundColor = mainCamera.backgroundColor;
		mainCamera.clearFlags = CameraClearFlags.SolidColor;
        mainCamera.backgroundColor = Color.black;
        mainCamera.Render();
        Texture2D lTextureWhenBlack = captureView(pRect);

        mainCamera.backgroundColor = Color.white;
        mainCamera.Render();
        Texture2D lTextureWhenWhite = captureView(pRect);

        for (int x = 0; x < lTextureWhenWhite.width; ++x)
		{
            for (int y = 0; y < lTextureWhenWhite.height; ++y)
			{
				Color lColorWhenBlack = lTextureWhenBlack.GetPixel(x, y);
				Color lColorWhenWhite = lTextureWhenWhite.GetPixel(x, y);
				if (lColorWhenBlack != Color.clear)
				{
                    lTextureWhenWhite.SetPixel(x, y, getColor(lColorWhenBlack, lColorWhenWhite));
				}
			}
		}

        lTextureWhenWhite.Apply();

		Object.DestroyImmediate(lTextureWhenBlack);

		mainCamera.backgroundColor = lOriginalBackgroundColor;
		mainCamera.clearFlags = lCameraClearFlags;

		return lTextureWhenWhite;
	}

	public static Texture2D captureScreenshot() {
		return capture(new Rect(0, 0, Screen.width, Screen.height));
	}

	public static void captureScreenshot(string pFileName)
	{
		var lTexture = captureScreenshot();

		try
		{
			using (var lFileStream = new FileStream(pFileName, FileMode.Create))
			{
				new BinaryWriter(lFileStream).Write(lTexture.EncodeToPNG());
			}
		}
		finally
		{
			Object.DestroyImmediate(lTexture);
		}
	}

	private static Color getColor(Color pColorWhenBlack, Color pColorWhenWhite)
	{
		// For a 50% red pixel, r is 0.5 over black and 1.0 over white, so alpha is 1 + 0.5 - 1 =
		// 0.5 and red becomes 0.5 / 0.5 = 1; only the red channel sets alpha.
		float lAlpha = getAlpha(pColorWhenBlack.r, pColorWhenWhite.r);
        return new Color(pColorWhenBlack.r / lAlpha, pColorWhenBlack.g / lAlpha, pColorWhenBlack.b / lAlpha, lAlpha);
	}

	private static float getAlpha(float pColorWhenZero, float pColorWhenOne)
	{
		return 1 + pColorWhenZero - pColorWhenOne;
	}

	private static Texture2D captureView(Rect pRect)
	{
		Texture2D lTexture = new Texture2D((int) pRect.width, (int) pRect.height, TextureFormat.ARGB32, false);
		// ReadPixels copies from the active render target, so each call must follow its matching
		// Render.
		lTexture.ReadPixels(pRect, 0, 0, false);
        return lTexture;
	}
}
