/*
 * Runs one stage scene by relaying events to other objects through SendMessage. Speed and fever
 * changes go to six scrolling layers (three Middle, three Tree), and most of them also go to the
 * animation controller, while fever start and end switch the meter timer and touch input.
 * Back_shock_H starts a vertical shake that Update runs over 50 frames at normal time scale. Start
 * stores the Bullet's starting position in Item_Pos, which Bullet_Lift_Came reuses for every
 * relaunch. The two coroutines end the scene: Damage_Cnt loads Result after one second, and
 * Clear_moji loads Stage after the clear logo sequence.
 */
using UnityEngine;
using System.Collections;

public class Manager_7men : MonoBehaviour {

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
	/// Here only Life_Recovery changes this value, counting it down toward zero.
	/// </summary>
	public int dmg_cnt;

	public AudioClip sound_ahi;
	public AudioClip sound_dmg;

	//各オブジェクトで横スクロールを制御
	
	void Sound_PlayAshi()
	{
		// One AudioSource plays both clips, so each call swaps the clip and cuts off any damage
		// sound still playing.
		audio.clip = sound_ahi;
		audio.Play ();
	}

	// Use this for initialization
	void Start () 
	{
		//ポーズマネージャーがTimeScale 0 になった場合の対処
		Time.timeScale = 1;

		// This must run before Bullet_Lift_Came: case 0 relaunches from this exact point, and the
		// other cases reuse its y and z.
		Item_Pos = Bullet.transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		//上下ゆれ
		if (shock_h == true)//減速するとき
		{
			// Because the comparison is exact, a slowed or paused time scale freezes the shake
			// without advancing Shock_cnt, and the remaining counted frames resume once the scale
			// is back to 1.
			if(Time.timeScale == 1.0f)
			{
				if (Shock_cnt < 50)
				{
					// All six layers get the same random y in the range -0.2 to 0.2 each frame, so
					// they jump together.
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
					// On the 51st counted frame the counter resets and the flag clears, and the
					// layers keep the height from the last shaking frame.
					Shock_cnt = 0;
					shock_h = false;
				}
			}
		}
	}

	void Back_shock_H () 
	{
		// A call during a running shake does not restart it, because Shock_cnt is left unchanged.
		shock_h = true;
	}

	void Back_shock_once () 
	{
		// A single jolt of at most 0.1 either way, applied at once instead of over frames,
		// together with the camera's GoUp_Once.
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
		// Touch input stays off until Fiver_End sends Input_Touch_true; Fiver_End neither hides
		// the button nor moves the camera back.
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
		// These are switched on before Send_Pos is checked, so a value outside 0 to 4 shows and
		// arms the bullet but leaves its position and velocity unchanged.
		Bullet.transform.renderer.enabled = true;
		Bullet.transform.collider.enabled = true;
		
		if (Send_Pos == 0) 
		{
			Bullet.transform.position = new Vector3 (Item_Pos.x, Item_Pos.y,Item_Pos.z);	
			// With int arguments Random.Range excludes the maximum, so the sideways speed is -1, 0
			// or 1 and the upward speed is 8.
			Bullet.rigidbody.velocity = new Vector3 (Random.Range(-1,2),8,0);		
		} 
		else if (Send_Pos == 1)//左手
		{
			// Cases 1 to 4 start off centre and push sideways back toward x 0: from -1.5 at +1,
			// from 1.5 at -1, from 1 at -1.5, from -1 at +1.5.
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
		
		// Example: 2 becomes 1 and shows Heart2, then 1 becomes 0 and shows Heart3; at zero or
		// below nothing happens.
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
		// The body runs only when the method is started as a coroutine; a direct call just builds
		// the iterator.
		audio.clip = sound_dmg;
		audio.Play ();
		
		// WaitForSeconds counts scaled time, so a time scale of 0 holds back the level load.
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
		// The score is saved first, about six seconds before the scene changes.
		Meter.SendMessage ("Score_Save");
		
		Clear_Logo.audio.Play ();
		Clear_Logo.transform.renderer.enabled = true;
		yield return new WaitForSeconds (0.05f);
		Camera.main.audio.loop = false;
		Camera.main.audio.Stop ();
		
		// Moves the logo to y 800.2 over half a second while keeping its x and z; false makes the
		// target absolute rather than relative.
		Go.to (Clear_Logo.transform, 0.5f, new GoTweenConfig().position(new Vector3( Clear_Logo.transform.position.x, 800.2f, Clear_Logo.transform.position.z), false));
		
		// The whole sequence takes about 6.05 seconds of scaled time before Stage loads.
		yield return new WaitForSeconds (6.0f);
		
		Application.LoadLevel ("Stage");
	}
}
