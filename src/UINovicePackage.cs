using UnityEngine;

/// <summary>
/// Screen of NovicePackageController, which nothing opens: it holds only what src/ calls on it.
/// </summary>
public class UINovicePackage : UIBase
{
	public void PlayBuySuccessedSound()
	{
		AudioSource source = transform.FindChild("content/CC").GetComponent<AudioSource>();
		if (source != null && IHelp.GetSound() == (int)SoundType.SOUNDON)
		{
			source.PlayDelayed(0.2f);
		}
	}
}
