// Stand-in for the Unity engine (UnityEngine.Material, UnityEngine.Shader): holders of shader
// names and of the properties the code sets and reads. No shading is done.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> sShaders = new Dictionary<string, Shader>();
		static readonly Dictionary<string, object> sGlobals = new Dictionary<string, object>();

		Shader() { }

		// Answers the one Shader of that name.
		public static Shader Find(string name)
		{
			Shader s;
			if (!sShaders.TryGetValue(name, out s))
			{
				s = new Shader();
				s.name = name;
				sShaders[name] = s;
			}
			return s;
		}

		public static void SetGlobalTexture(string propertyName, Texture tex) { sGlobals[propertyName] = tex; }
		public static void SetGlobalMatrix(string propertyName, Matrix4x4 mat) { sGlobals[propertyName] = mat; }
		public static Texture GetGlobalTexture(string propertyName) { object v; return sGlobals.TryGetValue(propertyName, out v) ? v as Texture : null; }
		public static Matrix4x4 GetGlobalMatrix(string propertyName) { object v; return sGlobals.TryGetValue(propertyName, out v) && v is Matrix4x4 ? (Matrix4x4)v : Matrix4x4.identity; }
	}

	public class Material : Object
	{
		// Property values by name: float or Texture.
		Dictionary<string, object> mProps = new Dictionary<string, object>();

		public Shader shader;
		public int renderQueue = 2000;

		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			name = source.name;
			mProps = new Dictionary<string, object>(source.mProps);
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetFloat(string name, float value) { mProps[name] = value; }
		public float GetFloat(string name) { object v; return mProps.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		public void SetTexture(string name, Texture value) { mProps[name] = value; }
		public Texture GetTexture(string name) { object v; return mProps.TryGetValue(name, out v) ? v as Texture : null; }
	}
}
