/*
 * Plays one of two pose skills at random, each with a skill sound, an effect sound and a delayed
 * effect; Init1 and Init2 set up the two slots, PlayPose starts one, and PlayPosing blocks new
 * poses until the effect is destroyed three seconds after it spawns.
 */
using UnityEngine;
using System.Collections;

public class TeamRolePose : MonoBehaviour {

	private Animation mAnim;
	/// <summary>
	/// Set by PlayPose and cleared by DelayDestroy or either Init; when the chosen effect path is
	/// empty DelayDestroy never runs, so it stays true until an Init call.
	/// </summary>
	bool PlayPosing = false;
	
	private float delay1 = 0;
	private bool mInited1 = false;
	private float delay2 = 0;
	private bool mInited2 = false;
	
	private string sound1 = string.Empty;
	private string effect1 = string.Empty;
	private string skillsound1 = string.Empty;

	private	string sound2 = string.Empty;
	private string effect2 = string.Empty;
	private string skillsound2 = string.Empty;

	public bool GetPlayPosing()
	{
		return PlayPosing;
	}

	void Awake()
	{
		mAnim = GetComponent<Animation>();
	}
	
	/// <summary>
	/// Stores the slot 1 settings and clears PlayPosing, unless mInited1 is set, in which case
	/// nothing changes.
	/// </summary>
	public void Init1(string _effect,string _sound,string _skillsound,float _delay)
	{
		if(mInited1)
			return;
		
		effect1 = _effect;
		sound1 = _sound;
		skillsound1 = _skillsound;
		delay1 = _delay;
		
		PlayPosing = false;
   	}
	
	public void Init2(string _effect,string _sound,string _skillsound,float _delay)
	{
		if(mInited2)
			return;
		
		effect2 = _effect;
		sound2 = _sound;
		skillsound2 = _skillsound;
		delay2 = _delay;

		PlayPosing = false;
	}
	
	
	public void PlayPose()
	{
		if(PlayPosing)
			return;

		PlayPosing = true;

		// Integer Random.Range excludes its upper bound, so n is 1 to 9: values 1 to 5 pick slot 1
		// (5 in 9) and 6 to 9 pick slot 2 (4 in 9).
		int   n  = Random.Range( 1 , 10 );
		if ( n <= 5 ) 
		{
			
			mAnim.Play("skill1");
			if(skillsound1 != string.Empty)
				FightSoundManager.Instance.PlaySound(skillsound1);
			StartCoroutine(PlayEffect(effect1,delay1));
			
			StartCoroutine(PlayEffectSound(sound1));
		}
		else
		{
			
			mAnim.Play("skill2");
			if(skillsound2 != string.Empty)
				FightSoundManager.Instance.PlaySound(skillsound2);
			StartCoroutine(PlayEffect(effect2,delay2));
			StartCoroutine(PlayEffectSound(sound2));
		}
	}
	
	IEnumerator PlayEffect(string _effect,float _delay)
	{
		yield return new WaitForSeconds(_delay);
		if(_effect != string.Empty)
		{
			string abName = ComTool.GetABNameByPath(_effect);
			Object obj = IResManager.Instance.GetRes(_effect,abName);
			GameObject go = GameObjectTool.Instantiate(obj)as GameObject;
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			StartCoroutine(DelayDestroy(go));
		}
	}

	IEnumerator DelayDestroy(GameObject go)
	{
		yield return new WaitForSeconds(3.0f);
		Destroy(go);
		PlayPosing = false;
	}
	
	IEnumerator PlayEffectSound(string _sound)
	{
		// The effect sound follows the pose start by 0.05 seconds; an empty name plays nothing.
		yield return new WaitForSeconds(0.05f);
		
		if(_sound != string.Empty)
			FightSoundManager.Instance.PlaySound(_sound);
	}

	void OnDestroy()
	{
		mAnim = null;
	}
}
