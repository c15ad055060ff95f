/*
 * Animates one pooled floating number made of seven digit sprites and a sign sprite. SetState
 * picks a sprite-name prefix from the label type, lays the digits out with SetText and places the
 * model. OnUpdate then runs that type's effect every frame in two phases: a pop-in, then a rise,
 * shrink and fade. When the fade ends, Recycle undoes the layout, resets all fields and hands the
 * label back to BattleLabelManager, so SetState expects a fresh or recycled label.
 */
using UnityEngine;

public class NumLabel : EffectLabel {
	
	/// <summary>
	/// Slot i is child Nums/(8-i); slots 0–6 are digits and slot 7 is the sign. SetText never hides
	/// slot 0, so the effects watch its alpha to end the fade.
	/// </summary>
	private UISprite[] nums;
	
	/// <summary>
	/// Number of hidden digit slots, which is also how many 25-unit steps the shown digits were
	/// moved left; Recycle needs it to move them back.
	/// </summary>
	private int pos=0;
	
	private float time=0f;
	
	private int state=0;// 0 show,1 hide,-1 hided
	
	
	//	数字伤害特效一共有7个,根据需求开启和关闭
	//	第8个是+或-前缀

	
	private bool mShow=false;//是否显示过

	/// <summary>
	/// Shrinks by 0.4 per second while fading. A 2.5-per-second fade from alpha 1 to 0.1 takes 0.36
	/// s, which leaves size at about 0.86.
	/// </summary>
	private float size=1f;
	
	public NumLabel(GameObject _labelModel):base(){
		this.InitType(1);
		this.LabelModel=_labelModel;
		this.nums=new UISprite[8];
		Init();
	}
	
	/// <summary>
	/// Miss, Other and unknown types set no text and get no effect in OnUpdate; only the position
	/// changes.
	/// </summary>
	public void SetState(int type,int num,Vector3 position){
		this.mType=type;
		if(this.mType==LabelType.RoleDamge){
			this.SetText("ggj",LabelHelp.ParseNum(num));
		}else if(this.mType==LabelType.EnemyDamge){
			this.SetText("gj",LabelHelp.ParseNum(num));
		}else if(this.mType==LabelType.Heal){
			this.SetText("h",LabelHelp.ParseNum(num));
		}else if(this.mType==LabelType.Crit){
			this.SetText("bj",LabelHelp.ParseNum(num));
		}else if(this.mType==LabelType.Sp){
			this.SetText("l",LabelHelp.ParseNum(num));
		}
		this.LabelModel.transform.position=this.GetPosition(position);
	}

	
	public void Init(){
		this.nums[0]=LabelModel.transform.FindChild("Nums/8").GetComponent<UISprite>();
		this.nums[1]=LabelModel.transform.FindChild("Nums/7").GetComponent<UISprite>();
		this.nums[2]=LabelModel.transform.FindChild("Nums/6").GetComponent<UISprite>();
		this.nums[3]=LabelModel.transform.FindChild("Nums/5").GetComponent<UISprite>();
		this.nums[4]=LabelModel.transform.FindChild("Nums/4").GetComponent<UISprite>();
		this.nums[5]=LabelModel.transform.FindChild("Nums/3").GetComponent<UISprite>();
		this.nums[6]=LabelModel.transform.FindChild("Nums/2").GetComponent<UISprite>();
		this.nums[7]=LabelModel.transform.FindChild("Nums/1").GetComponent<UISprite>();
	}
	
	/// <summary>
	/// Phase 0 activates the model once and pops it in from a random 1.3–1.7 scale over 0.1–0.25 s.
	/// After 0.45 s it drifts up with a speed re-rolled each frame, and after 0.6 s it enters phase
	/// 1. Phase 1 rises, shrinks and fades the visible sprites, then recycles once alpha reaches
	/// 0.1 or below.
	/// </summary>
	private void RoleDamageEffect(){
		if(state==0){
			if(!mShow){
				this.LabelModel.gameObject.SetActive(true);
				mShow=true;
				float f=Random.Range(1.3f,1.7f);
				float t=Random.Range(0.1f,0.25f);
				iTween.ScaleFrom(this.LabelModel,iTween.Hash("x",f,"y",f,"time",t));
			}else{
				if(this.time>0.45f){
					float speed=Random.Range(0.36f,0.43f);
					LabelModel.transform.Translate(Vector3.up*Time.deltaTime*speed);
				}
				if(this.time>0.6f){
					state=1;
					time=0f;
				}
			}
		}else if(state==1){
			float speed=Random.Range(0.20f,0.35f);
			LabelModel.transform.Translate(new Vector3(0,1,0)*(Time.deltaTime)*speed);
			size-=Time.deltaTime*0.4f;
			LabelModel.transform.localScale=new Vector3(size,size,1);
			foreach(UISprite n in nums){
				if(n.gameObject.activeSelf){
					n.alpha-=Time.deltaTime*2.5f;
				}
			}
			if(nums[0].alpha<=0.1f){
				state=-1;
				Recycle();
			}
		}
	}
	
		/// <summary>
		/// Works like the role damage effect, except that the pop-in lasts a fixed 0.2 s and the
		/// fade-phase rise speed ranges from 0.25 to 0.35.
		/// </summary>
		private void EnemyDamageEffect(){
		if(state==0){
			if(!mShow){
				this.LabelModel.gameObject.SetActive(true);
				mShow=true;
				float f=Random.Range(1.3f,1.7f);
				iTween.ScaleFrom(this.LabelModel,iTween.Hash("x",f,"y",f,"time",0.2f));
			}else{
				if(this.time>0.45f){
					float speed=Random.Range(0.36f,0.43f);
					LabelModel.transform.Translate(Vector3.up*Time.deltaTime*speed);
				}
				if(this.time>0.6f){
					state=1;
					time=0f;
				}
			}
		}else if(state==1){
			float speed=Random.Range(0.25f,0.35f);
			LabelModel.transform.Translate(new Vector3(0,1,0)*(Time.deltaTime)*speed);
			size-=Time.deltaTime*0.4f;
			LabelModel.transform.localScale=new Vector3(size,size,1);
			foreach(UISprite n in nums){
				if(n.gameObject.activeSelf){
					n.alpha-=Time.deltaTime*2.5f;
				}
			}
			if(nums[0].alpha<=0.1f){
				state=-1;
				Recycle();
			}
		}
	}
	
	/// <summary>
	/// Pops in from a 1.5–2.5 scale over 0.4 s, holds still, and starts fading after 0.5 s.
	/// </summary>
	void HealEffect(){
		if(state==0){
			if(!mShow){
				this.mShow=true;
				this.LabelModel.gameObject.SetActive(true);
				float f=Random.Range(1.5f,2.5f);
				iTween.ScaleFrom(this.LabelModel,iTween.Hash("x",f,"y",f,"time",0.4f));
			}else{
				if(this.time>0.5f){
					this.state=1;
					this.time=0f;
				}
			}
		}else if(state==1){
			float speed=Random.Range(0.25f,0.35f);
			LabelModel.transform.Translate(new Vector3(0,1,0)*(Time.deltaTime)*speed);
			size-=Time.deltaTime*0.4f;
			LabelModel.transform.localScale=new Vector3(size,size,1);
			foreach(UISprite n in nums){
				if(n.gameObject.activeSelf){
					n.alpha-=Time.deltaTime*2.5f;
				}
			}
			if(nums[0].alpha<=0.1f){
				state=-1;
				Recycle();
			}
		}
	}
	
	/// <summary>
	/// Fades the visible sprites in from alpha 0.1 at 6 per second, clamped at 1, so they are fully
	/// shown after 0.15 s; there is no scale pop.
	/// </summary>
	void SpEffect(){
		if(state==0){
			if(!mShow){
				mShow=true;
				this.LabelModel.gameObject.SetActive(true);
				foreach(UISprite n in nums){
					if(n.gameObject.activeSelf){
						n.alpha=0.1f;
					}
				}
				LabelModel.transform.localScale=Vector3.one;
			}else{
				foreach(UISprite n in nums){
					if(n.gameObject.activeSelf){
						n.alpha+=Time.deltaTime*6f;
						if(n.alpha>1f){
							n.alpha=1f;
						}
					}
				}
				if(this.time>0.6f){
					this.state=1;
					this.time=0f;
				}
			}
		}else if(state==1){
			LabelModel.transform.Translate(new Vector3(0,1,0)*(Time.deltaTime)*0.3f);
			size-=Time.deltaTime*0.4f;
			LabelModel.transform.localScale=new Vector3(size,size,1);
			foreach(UISprite n in nums){
				if(n.gameObject.activeSelf){
					n.alpha-=Time.deltaTime*2.5f;
				}
			}
			if(nums[0].alpha<=0.1f){
				state=-1;
				Recycle();
			}
		}
	}

	private void CritEffect(){
		if(state==0){
			if(!mShow){
				float f=Random.Range(2.8f,3.6f);
				this.LabelModel.gameObject.SetActive(true);
				// Setting size to 1.5 here makes the fade shrink from 1.5 instead of 1.
				LabelModel.transform.localScale=new Vector3(1.5f,1.5f,1);
				mShow=true;
				size=1.5f;
				iTween.ScaleFrom(this.LabelModel,iTween.Hash("x",f,"y",f,"time",0.2f));
			}else{
				if(this.time>0.45f){
					float speed=Random.Range(0.4f,0.6f);
					LabelModel.transform.Translate(Vector3.up*Time.deltaTime*0.5f);
				}
				if(this.time>0.6f){
					state=1;
					this.time=0f;
				}
			}
		}else if(state==1){
			LabelModel.transform.Translate(new Vector3(0,1,0)*(Time.deltaTime)*0.3f);
			size-=Time.deltaTime*0.4f;
			LabelModel.transform.localScale=new Vector3(size,size,1);
			foreach(UISprite n in nums){
				if(n.gameObject.activeSelf){
					n.alpha-=Time.deltaTime*2.5f;
				}
			}
			if(nums[0].alpha<=0.1f){
				state=-1;
				Recycle();
			}
		}
	}
	
	/// <summary>
	/// time advances after the effect runs, so each effect's first-frame setup sees time 0.
	/// </summary>
	public override void OnUpdate(){
		if(!Alive)return;
		if(mType==LabelType.EnemyDamge){
			EnemyDamageEffect();
		}else if(mType==LabelType.RoleDamge){
			RoleDamageEffect();
		}else if(mType==LabelType.Heal){
			HealEffect();
		}else if(mType==LabelType.Crit){
			CritEffect();
		}else if(mType==LabelType.Sp){
			SpEffect();
		}
		time+=Time.deltaTime;
		base.OnUpdate();
	}
	
	/// <summary>
	/// Order matters: the first 7-pos slots move 25*pos to the right to undo SetText's shift before
	/// pos is cleared, so pos 4 moves slots 0–2 right by 100. The sign returns to a fixed spot.
	/// </summary>
	public void Recycle(){
		foreach(UISprite n in nums){
				if(n.gameObject.activeSelf){
					n.alpha=1f;
				}else{
					n.gameObject.SetActive(true);
				}
			}
		for(int i=0;i<7-pos;i++){
			Vector3 pp=nums[i].gameObject.transform.localPosition;
			pp.x+=25*pos;
			nums[i].gameObject.transform.localPosition=pp;
		}
		nums[7].gameObject.transform.localPosition=new Vector3(-185,-3,0);
		pos=0;
		Alive=false;
		mShow=false;
		time=0f;
		size=1f;
		state=0;
		LabelModel.transform.localScale=Vector3.one;
		LabelModel.SetActive(false);
		BattleLabelManager.Instance.RecycleLabel(this);
	}
	
	private void SetText(string head,NumHelp num,float distance){
		
		for(int i=6;i>=0;i--){
			if(int.Parse(num.nums[i])==0){
				Debug.Log(" count:"+i);
				nums[i].gameObject.SetActive(false);
				pos++;
			}else{
				break;
			}
		}
	}
	
	/// <summary>
	/// Example: if slots 3–6 parse to 0 and slot 2 does not, pos becomes 4, slots 0–2 move 100
	/// left, and the sign sits 45 left of slot 2.
	/// </summary>
	public void SetText(string head,NumHelp num){
		
		// Stops above slot 0 so at least one digit stays visible even for 0. pos adds up across
		// calls, so it must be 0 on entry.
		for(int i=6;i>0;i--){
			if(int.Parse(num.nums[i])==0){
				nums[i].gameObject.SetActive(false);
				pos++;
			}else{
				break;
			}
		}
		if(num.num>=0){
			
			nums[7].spriteName=head+"jia";
			
		}else{
			nums[7].spriteName=head+"jian";
			
		}
		for(int i=0;i<7-pos;i++){
			nums[i].gameObject.SetActive(true);
			Vector3 pp=nums[i].gameObject.transform.localPosition;
			pp.x-=25*pos;
			nums[i].gameObject.transform.localPosition=pp;
		}
		// Slot 6-pos is the highest visible digit, and its position is read after the shift.
		Vector3 p=nums[6-pos].gameObject.transform.localPosition;
		p.x-=45f;
		nums[7].gameObject.transform.localPosition=p;
		for(int i=6;i>=0;i--){
			if(nums[i].gameObject.activeSelf){
				nums[i].spriteName=head+num.nums[i];
			}
			
		}
	}

}
