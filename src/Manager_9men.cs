/*
 * Runs one stage scene by sending messages to six scrolling layers, the animation controller, the
 * meter and the input controller, and by shaking the layers when asked. Hits and recoveries move
 * dmg_cnt between -3 and 1: Damage_Cnt adds one and hides a heart, Life_Recovery subtracts one and
 * shows a heart again, and reaching 1 loads the Result scene. Pickups launch from Item_Pos,
 * captured from Bullet in Start: Bullet_Lift_Came chooses Bullet or Life at random, and
 * Bullet_Lift_Came2 always uses Bullet_g. Clear_moji saves the score and reloads Stage.
 */
using UnityEngine;
using System.Collections;

public class Manager_9men : MonoBehaviour {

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
	public GameObject Bullet_g;
	public GameObject Life;
	/// <summary>
	/// Holds whichever of Bullet or Life the latest Bullet_Lift_Came call picked, and is
	/// overwritten on every call.
	/// </summary>
	public GameObject Item;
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
	/// Hearts are hidden as the value rises to -2, -1 and 0 (Heart3, Heart2, Heart1) and shown
	/// again as it falls to -1, -2 and -3 (Heart1, Heart2, Heart3).
	/// </summary>
	public int dmg_cnt;

	public AudioClip sound_ahi;
	public AudioClip sound_dmg;
	
	//各オブジェクトで横スクロールを制御
	
	void Sound_PlayAshi()
	{
		// The damage sound uses the same AudioSource, so either sound cuts off the other.
		audio.clip = sound_ahi;
		audio.Play ();
	}

	// Use this for initialization
	void Start () 
	{
		//ポーズマネージャーがTimeScale 0 になった場合の対処
		Time.timeScale = 1;
		
		// Must be set before any launch: Bullet, Life and Bullet_g all start from this point or
		// from its y and z.
		Item_Pos = Bullet.transform.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		//上下ゆれ
		if (shock_h == true)//減速するとき
		{
			// The exact check pauses the shake, without counting, whenever the time scale is not
			// 1.
			if(Time.timeScale == 1.0f)
			{
				if (Shock_cnt < 50)
				{
					// A single random y between -0.2 and 0.2 is applied to all six layers, so they
					// move as one; after 50 counted frames the flag clears and the last height
					// remains.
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
					Shock_cnt = 0;
					shock_h = false;
				}
			}
		}
	}

	void Back_shock_H () 
	{
		shock_h = true;
	}

	void Back_shock_once () 
	{
		// A one-off offset of up to 0.1, applied immediately along with the camera's GoUp_Once.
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
		// Touch input remains disabled until Fiver_End sends Input_Touch_true.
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
		// Logs each call, then slows the animation and every layer.
		Debug.Log ("SpeedDown");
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
		// The int overload gives 0 to 9, so seven values (0 to 6) launch Bullet and three (7 to 9)
		// launch Life, about 70% and 30%.
		if (Random.Range(0,10) <=6) 
		{
			Item = Bullet;
		} 
		else
		{
			Item = Life;		
		}

		// Enabled before the branch, so a Send_Pos outside 0 to 4 shows the chosen item without
		// moving it or setting its velocity.
		Item.transform.renderer.enabled = true;
		Item.transform.collider.enabled = true;

		if (Send_Pos == 0) 
		{
			Item.transform.position = new Vector3 (Item_Pos.x, Item_Pos.y,Item_Pos.z);	
			// Sideways speed is -1, 0 or 1, because the int maximum is excluded; upward speed is
			// 8.
			Item.rigidbody.velocity = new Vector3 (Random.Range(-1,2),8,0);		
		} 
		else if (Send_Pos == 1)//左手
		{
			// Off-centre starts aim back toward x 0, for example -1.5 moving at +1, or 1 moving at
			// -1.5.
			Item.transform.position = new Vector3 (-1.5f,Item_Pos.y,Item_Pos.z);
			Item.rigidbody.velocity = new Vector3 (1,8,0);			
		} 
		else if (Send_Pos == 2)//右手
		{
			Item.transform.position = new Vector3 (1.5f,Item_Pos.y,Item_Pos.z);
			Item.rigidbody.velocity = new Vector3 (-1,8,0);			
		} 
		else if (Send_Pos == 3)//左足
		{
			Item.transform.position = new Vector3 (1,Item_Pos.y,Item_Pos.z);	
			Item.rigidbody.velocity = new Vector3 (-1.5f,8,0);			
		} 
		else if (Send_Pos == 4)//右足
		{
			Item.transform.position = new Vector3 (-1,Item_Pos.y,Item_Pos.z);
			Item.rigidbody.velocity = new Vector3 (1.5f,8,0);			
		} 
	}
	
	//グレーかかってるほう
	void Bullet_Lift_Came2 (int Send_Pos) 
	{
		// Uses the same positions and speeds as Bullet_Lift_Came but always launches Bullet_g,
		// with no random choice.
		Bullet_g.transform.renderer.enabled = true;
		Bullet_g.transform.collider.enabled = true;
		
		if (Send_Pos == 0) 
		{
			Bullet_g.transform.position = new Vector3 (Item_Pos.x, Item_Pos.y,Item_Pos.z);	
			Bullet_g.rigidbody.velocity = new Vector3 (Random.Range(-1,2),8,0);		
		} 
		else if (Send_Pos == 1)//左手
		{
			Bullet_g.transform.position = new Vector3 (-1.5f,Item_Pos.y,Item_Pos.z);
			Bullet_g.rigidbody.velocity = new Vector3 (1,8,0);			
		} 
		else if (Send_Pos == 2)//右手
		{
			Bullet_g.transform.position = new Vector3 (1.5f,Item_Pos.y,Item_Pos.z);
			Bullet_g.rigidbody.velocity = new Vector3 (-1,8,0);			
		} 
		else if (Send_Pos == 3)//左足
		{
			Bullet_g.transform.position = new Vector3 (1,Item_Pos.y,Item_Pos.z);	
			Bullet_g.rigidbody.velocity = new Vector3 (-1.5f,8,0);			
		} 
		else if (Send_Pos == 4)//右足
		{
			Bullet_g.transform.position = new Vector3 (-1,Item_Pos.y,Item_Pos.z);
			Bullet_g.rigidbody.velocity = new Vector3 (1.5f,8,0);			
		} 
	}



	void Life_Recovery()
	{		
		// Acts only from 0 down to -2, so recovery never takes the counter below -3. Example: 0
		// becomes -1 and shows Heart1, and -2 becomes -3 and shows Heart3.
		if (dmg_cnt <= 0 && dmg_cnt >= -2)
		{
			dmg_cnt--;
			if(dmg_cnt == -1)
			{
				Heart1.transform.renderer.enabled = true;
			}
			else if(dmg_cnt == -2)
			{
				Heart2.transform.renderer.enabled = true;
			}
			else if(dmg_cnt == -3)
			{
				Heart3.transform.renderer.enabled = true;
			}
		}
	}

		/// <summary>
		/// Runs only when started with StartCoroutine; a direct call does nothing.
		/// </summary>
		public IEnumerator Damage_Cnt()
		{
			// Every call from -3 upward adds a hit and plays the damage sound. Example: -3 becomes
			// -2 and hides Heart3; 0 becomes 1 and leads to Result.
			if(dmg_cnt >= -3)
			{
				dmg_cnt++;
				audio.clip = sound_dmg;
				audio.Play ();
				if(dmg_cnt == -2)
				{
					Heart3.transform.renderer.enabled = false;
				}
				else if(dmg_cnt == -1)
				{
					Heart2.transform.renderer.enabled = false;
				}
				else if(dmg_cnt == 0)
				{
					Heart1.transform.renderer.enabled = false;
				}
				else if(dmg_cnt == 1)
				{
				// The time scale is reset to 1 because WaitForSeconds counts scaled time and would
				// never finish at 0.
				Time.timeScale = 1;
				Armin_Controller.SendMessage ("Damage_Anime");
				yield return new WaitForSeconds (1.0f);
				Application.LoadLevel ("Result");
				}
			}
		}

	void Clear () 
	{
		// Clear only stops the animation and scrolling; the logo and scene change happen in
		// Clear_moji, which is started separately.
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
		// The score is stored before the Stage load that follows about six seconds later.
		Meter.SendMessage ("Score_Save");
		
		Clear_Logo.audio.Play ();
		Clear_Logo.transform.renderer.enabled = true;
		yield return new WaitForSeconds (0.05f);
		Camera.main.audio.loop = false;
		Camera.main.audio.Stop ();
		
		// Sends the logo to the absolute y 800.2 over 0.5 seconds, keeping its x and z; false
		// means the target is not a relative offset.
		Go.to (Clear_Logo.transform, 0.5f, new GoTweenConfig().position(new Vector3( Clear_Logo.transform.position.x, 800.2f, Clear_Logo.transform.position.z), false));
		
		// The logo and its sound get six seconds, about 6.05 seconds of scaled time in total,
		// before Stage loads.
		yield return new WaitForSeconds (6.0f);
		
		Application.LoadLevel ("Stage");
	}
}
