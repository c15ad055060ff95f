// Stand-in for the Unity engine (UnityEngine.Texture, Texture2D, RenderTexture, RenderTextureFormat):
// holders of a texture's size and format; no pixels are kept.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum RenderTextureFormat { ARGB32 = 0, RGB565 = 4, ARGB4444 = 5 }

	public class Texture : Object
	{
		internal int mWidth;
		internal int mHeight;

		protected Texture() { }

		public int width { get { return mWidth; } }
		public int height { get { return mHeight; } }
	}

	public class Texture2D : Texture
	{
		Texture2D() { }
		public Texture2D(int width, int height) { mWidth = width; mHeight = height; }
	}

	public class RenderTexture : Texture
	{
		// Released temporaries, reused by GetTemporary when size and format match.
		static readonly List<RenderTexture> sFree = new List<RenderTexture>();

		public int depth;
		public RenderTextureFormat format;

		RenderTexture() { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			mWidth = width;
			mHeight = height;
			this.depth = depth;
			this.format = format;
		}

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
		{
			for (int i = 0; i < sFree.Count; i++)
			{
				RenderTexture t = sFree[i];
				if (t.mWidth == width && t.mHeight == height && t.depth == depthBuffer && t.format == format)
				{
					sFree.RemoveAt(i);
					return t;
				}
			}
			return new RenderTexture(width, height, depthBuffer, format);
		}
		public static void ReleaseTemporary(RenderTexture temp)
		{
			if (temp != null && !sFree.Contains(temp))
				sFree.Add(temp);
		}
	}
}
