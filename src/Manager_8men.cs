/*
 * Drives a single stage scene by forwarding messages. Speed, fever and clear events go to six
 * scroll layers (Middle and Tree, each Back, Center and Foward), and most of them also go to the
 * animation controller, while GunFull and Fiver_End also switch the meter timer and touch input.
 * Back_shock_H sets a flag that Update turns into a 50-frame vertical shake of the layers. Start
 * captures the Bullet's initial position in Item_Pos, which Bullet_Lift_Came uses to relaunch it.
 * Damage_Cnt and Clear_moji are coroutines that leave the scene, for Result and Stage.
 */
using UnityEngine;
using System.Collections;

public class Manager_8men : MonoBehaviour {
	
	public GameObject Armin_Controller;
	public GameObject Ani_Controller;
	
	public float Shock_value;
	public int Shock_cnt = 0;
	public GameObject Middle_Back;
	public GameObject Middle_Center;
	public GameObject Middle_Foward;
	public GameObject Tree_Back;
	public GameObject Tree_Center;
	public GameObject Tree_Foward;
	
	public GameObject Meter;
	public GameObject Bullet;
	public GameObject Life;
	public GameObject Helper_Manager;
	
	public GameObject Heart1;
	public GameObject Heart2;
	public GameObject Heart3;
	
	public GameObject Clear_Logo;
	
	public GameObject Rrepeated_Btn;
	
	public bool shock_w = false;
	public bool shock_h = false;
	public bool shock_h_once = false;
	public Vector3 Item_Pos;
	
	/// <summary>
	/// Only Life_Recovery alters this counter here, lowering it by one per call while it is
	/// positive.
	/// </summary>
	public int dmg_cnt;
	
	public AudioClip sound_ahi;
	public AudioClip sound_dmg;
	
	//各オブジェクトで横スクロールを制御
	
	void Sound_PlayAshi()
	{
		// Both clips share this object's AudioSource, so playing this sound stops a damage sound
		// still in progress.
		audio.clip = sound_ahi;
		audio.Play ();
	}
	
	// Use this for initialization
	void Start () 
	{
		//ポーズマネージャーがTimeScale 0 になった場合の対処
		Time.timeScale = 1;
		
		// Item_Pos has to be captured before any Bullet_Lift_Came call, which relaunches from it
		// (case 0) or borrows its y and z (cases 1 to 4).
		Item_Pos = Bullet.transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		//上下ゆれ
		if (shock_h == true)//減速するとき
		{
			// Frames with a time scale other than exactly 1 are skipped without counting, so a
			// pause stretches the shake instead of shortening it.
			if(Time.timeScale == 1.0f)
			{
				if (Shock_cnt < 50)
				{
					// One random y between -0.2 and 0.2 is shared by all six layers each frame; x
					// and z are kept.
					Shock_value = Random.Range (-0.2f,0.2f);
					Middle_Back.transform.position = new Vector3 (Middle_Back.transform.position.x , Shock_value, Middle_Back.transform.position.z );
					Middle_Center.transform.position = new Vector3 (Middle_Center.transform.position.x , Shock_value, Middle_Center.transform.position.z );
					Middle_Foward.transform.position = new Vector3 (Middle_Foward.transform.position.x , Shock_value, Middle_Foward.transform.position.z );
					Tree_Back.transform.position = new Vector3 (Tree_Back.transform.position.x , Shock_value, Tree_Back.transform.position.z );
					Tree_Center.transform.position = new Vector3 (Tree_Center.transform.position.x , Shock_value, Tree_Center.transform.position.z );
					Tree_Foward.transform.position = new Vector3 (Tree_Foward.transform.position.x , Shock_value, Tree_Foward.transform.position.z );				
					Shock_cnt++;
				}
				else
				{
					// Once 50 frames have passed, the flag is cleared and the layers stay at the
					// last random height.
					Shock_cnt = 0;
					shock_h = false;
				}
			}
		}
	}
	
	void Back_shock_H () 
	{
		// Calling this again mid-shake only keeps the flag set; the count continues from where it
		// was.
		shock_h = true;
	}
	
	void Back_shock_once () 
	{
		// Applies one offset of up to 0.1 straight away, without Update, and also asks the main
		// camera for GoUp_Once.
		Shock_value = Random.Range (-0.1f,0.1f);
		Camera.main.SendMessage ("GoUp_Once");
		Middle_Back.transform.position = new Vector3 (Middle_Back.transform.position.x , Shock_value, Middle_Back.transform.position.z );
		Middle_Center.transform.position = new Vector3 (Middle_Center.transform.position.x , Shock_value, Middle_Center.transform.position.z );
		Middle_Foward.transform.position = new Vector3 (Middle_Foward.transform.position.x , Shock_value, Middle_Foward.transform.position.z );
		Tree_Back.transform.position = new Vector3 (Tree_Back.transform.position.x , Shock_value, Tree_Back.transform.position.z );
		Tree_Center.transform.position = new Vector3 (Tree_Center.transform.position.x , Shock_value, Tree_Center.transform.position.z );
		Tree_Foward.transform.position = new Vector3 (Tree_Foward.transform.position.x , Shock_value, Tree_Foward.transform.position.z );			
	}
	
	//アニメーション系専用
	//ゲージが100溜まった
	void GunFull () 
	{
		Meter.SendMessage ("Time_Cnt_Stop");
		Ani_Controller.SendMessage ("Fiver_Start");
		// Fiver_End later turns input and the meter timer back on, but not the button or the
		// camera position.
		Armin_Controller.SendMessage ("Input_Touch_false");
		Rrepeated_Btn.SendMessage ("OnDisplay");
		Camera.main.SendMessage ("GoCenter");
	}
	
	//FEVERが終わった
	void Fiver_End () 
	{
		Meter.SendMessage ("Time_Cnt_Start");
		Ani_Controller.SendMessage ("Fiver_End");
		Armin_Controller.SendMessage ("Input_Touch_true");
	}
	
	//中央で使われているので速度一覧変数はないです
	
	//アイテム取ったときなど速度上がる＆FEVER
	void Speed_Fever () 
	{
		Middle_Back.SendMessage ("Speed_Fever");		
		Middle_Center.SendMessage ("Speed_Fever");
		Middle_Foward.SendMessage ("Speed_Fever");
		Tree_Back.SendMessage ("Speed_Fever");
		Tree_Center.SendMessage ("Speed_Fever");
		Tree_Foward.SendMessage ("Speed_Fever");
		
	}
	
	//FEVER終わったとき加速もどす
	void Speed_Fever_End () 
	{
		Middle_Back.SendMessage ("Speed_Fever_End");		
		Middle_Center.SendMessage ("Speed_Fever_End");
		Middle_Foward.SendMessage ("Speed_Fever_End");
		Tree_Back.SendMessage ("Speed_Fever_End");
		Tree_Center.SendMessage ("Speed_Fever_End");
		Tree_Foward.SendMessage ("Speed_Fever_End");
	}
	
	void Speed_Down () 
	{
		Ani_Controller.SendMessage ("Speed_Down");
		Middle_Back.SendMessage ("Speed_Down");		
		Middle_Center.SendMessage ("Speed_Down");
		Middle_Foward.SendMessage ("Speed_Down");
		Tree_Back.SendMessage ("Speed_Down");
		Tree_Center.SendMessage ("Speed_Down");
		Tree_Foward.SendMessage ("Speed_Down");
	}
	
	void Speed_Up () 
	{
		Ani_Controller.SendMessage ("Speed_Up");
		Middle_Back.SendMessage ("Speed_Up");		
		Middle_Center.SendMessage ("Speed_Up");
		Middle_Foward.SendMessage ("Speed_Up");
		Tree_Back.SendMessage ("Speed_Up");
		Tree_Center.SendMessage ("Speed_Up");
		Tree_Foward.SendMessage ("Speed_Up");
	}
	
	void Bullet_Lift_Came (int Send_Pos) 
	{
		// Both are switched on before the branch, so a Send_Pos other than 0 to 4 leaves the
		// bullet visible and collidable wherever it was.
		Bullet.transform.renderer.enabled = true;
		Bullet.transform.collider.enabled = true;
		
		if (Send_Pos == 0) 
		{
			Bullet.transform.position = new Vector3 (Item_Pos.x, Item_Pos.y,Item_Pos.z);	
			// The int overload of Random.Range never returns its maximum, so x speed here is -1, 0
			// or 1, with a fixed upward speed of 8.
			Bullet.rigidbody.velocity = new Vector3 (Random.Range(-1,2),8,0);		
		} 
		else if (Send_Pos == 1)//左手
		{
			// Each hand or foot case starts at a fixed x and sends the bullet back toward the
			// centre, for example -1.5 with +1, or 1 with -1.5.
			Bullet.transform.position = new Vector3 (-1.5f,Item_Pos.y,Item_Pos.z);
			Bullet.rigidbody.velocity = new Vector3 (1,8,0);			
		} 
		else if (Send_Pos == 2)//右手
		{
			Bullet.transform.position = new Vector3 (1.5f,Item_Pos.y,Item_Pos.z);
			Bullet.rigidbody.velocity = new Vector3 (-1,8,0);			
		} 
		else if (Send_Pos == 3)//左足
		{
			Bullet.transform.position = new Vector3 (1,Item_Pos.y,Item_Pos.z);	
			Bullet.rigidbody.velocity = new Vector3 (-1.5f,8,0);			
		} 
		else if (Send_Pos == 4)//右足
		{
			Bullet.transform.position = new Vector3 (-1,Item_Pos.y,Item_Pos.z);
			Bullet.rigidbody.velocity = new Vector3 (1.5f,8,0);			
		} 
	}
	
	
	
	void Life_Recovery()
	{
		
		// Example: at 1 the counter drops to 0 and Heart3 reappears; at 2 it drops to 1 and Heart2
		// reappears; at 0 or below nothing happens.
		if (dmg_cnt >= 1)
		{
			dmg_cnt--;
			if(dmg_cnt == 0)
			{
				Heart3.transform.renderer.enabled = true;
			}
			else if(dmg_cnt == 1)
			{
				Heart2.transform.renderer.enabled = true;
			}
		}
	}
	
	public IEnumerator Damage_Cnt()
	{
		// Only StartCoroutine runs this body; a plain call creates the iterator and does nothing
		// else.
		audio.clip = sound_dmg;
		audio.Play ();
		
		// The one-second wait uses scaled time, so it stalls if Time.timeScale is 0.
		yield return new WaitForSeconds (1.0f);
		Application.LoadLevel ("Result");
	}
	
	void Clear () 
	{
		Ani_Controller.SendMessage ("Clear");
		Middle_Back.SendMessage ("Speed_Stop");		
		Middle_Center.SendMessage ("Speed_Stop");
		Middle_Foward.SendMessage ("Speed_Stop");
		Tree_Back.SendMessage ("Speed_Stop");
		Tree_Center.SendMessage ("Speed_Stop");
		Tree_Foward.SendMessage ("Speed_Stop");
	}
	
	public IEnumerator Clear_moji () 
	{
		// Saving comes first, so the score is stored before the Stage load about six seconds
		// later.
		Meter.SendMessage ("Score_Save");
		
		Clear_Logo.audio.Play ();
		Clear_Logo.transform.renderer.enabled = true;
		yield return new WaitForSeconds (0.05f);
		Camera.main.audio.loop = false;
		Camera.main.audio.Stop ();
		
		// Tweens the logo to the absolute y 800.2 in 0.5 seconds; false means the target is not an
		// offset, and x and z stay as they are.
		Go.to (Clear_Logo.transform, 0.5f, new GoTweenConfig().position(new Vector3( Clear_Logo.transform.position.x, 800.2f, Clear_Logo.transform.position.z), false));
		
		// Stage loads after six more seconds, about 6.05 seconds of scaled time after the
		// coroutine starts.
		yield return new WaitForSeconds (6.0f);
		
		Application.LoadLevel ("Stage");
	}
}
