// Stand-in for the Unity engine (UnityEngine.Renderer, MeshRenderer, SkinnedMeshRenderer): holds the
// materials and sorting order the code sets and reads. As in Unity, reading material/materials gives
// the renderer its own copies of the shared materials, once. Draws nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] mShared = new Material[0];
		// Id of the renderer whose own copies mShared holds; a copy made by Instantiate makes its own again.
		int mOwnCopiesOf;

		public bool enabled = true;
		public int sortingOrder;

		public Material[] sharedMaterials { get { return (Material[])mShared.Clone(); } set { mShared = (Material[])value.Clone(); mOwnCopiesOf = 0; } }
		public Material[] materials { get { OwnCopies(); return (Material[])mShared.Clone(); } }
		public Material material { get { OwnCopies(); return mShared.Length > 0 ? mShared[0] : null; } }

		void OwnCopies()
		{
			if (mOwnCopiesOf == GetInstanceID())
				return;
			// A renderer of a prefab that has no material yet gets a blank one.
			if (mShared.Length == 0)
				mShared = new Material[] { new Material((Shader)null) };
			for (int i = 0; i < mShared.Length; i++)
				if (mShared[i] != null)
				{
					Material copy = new Material(mShared[i]);
					copy.name = mShared[i].name + " (Instance)";
					mShared[i] = copy;
				}
			mOwnCopiesOf = GetInstanceID();
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }
}
