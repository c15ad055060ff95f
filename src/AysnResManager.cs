using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texture loading for MaskTexture: a texture is loaded once and kept by its path.
/// </summary>
public class AysnResManager
{
	private static AysnResManager mInstance;

	public static AysnResManager Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = new AysnResManager();
			}
			return mInstance;
		}
	}

	private Dictionary<string, Texture2D> mTextures = new Dictionary<string, Texture2D>();

	public Texture2D GetTexture2D(string path)
	{
		Texture2D tex;
		if (!mTextures.TryGetValue(path, out tex))
		{
			tex = Resources.Load(path, typeof(Texture2D)) as Texture2D;
			mTextures[path] = tex;
		}
		return tex;
	}
}
