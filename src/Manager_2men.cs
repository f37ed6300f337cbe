/*
 * Runs a scene's background shake, fever, bullet relaunch and end-of-stage flow, mostly by sending
 * named messages to linked objects. Start records where the bullet begins. Update shakes six
 * background layers for 50 frames after Back_shock_H sets shock_h, while Back_shock_once gives a
 * single smaller jolt. GunFull and Fiver_End stop and restart the meter timer and touch input
 * around a fever. Damage_Cnt and Clear_moji are coroutines that end in loading Result or Stage.
 */
using UnityEngine;
using System.Collections;

public class Manager_2men : MonoBehaviour {

	public GameObject Armin_Controller;
	public GameObject Ani_Controller;
	/// <summary>
	/// Shared by both shakes; holds the last random height, applied as an absolute y rather than an
	/// offset.
	/// </summary>
	public float Shock_value;
	public int Shock_cnt;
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
	public bool shock_w;
	public bool shock_h;
	public bool shock_h_once;
	/// <summary>
	/// Set once in Start; every launch in Bullet_Lift_Came reuses its y and z.
	/// </summary>
	public Vector3 Item_Pos;
	public int dmg_cnt;
	public AudioClip sound_ahi;
	public AudioClip sound_dmg;

	void Sound_PlayAshi()
	{
		audio.clip = sound_ahi;
		audio.Play();
	}

	void Start () {
		// The shake in Update needs the time scale at exactly 1, and the WaitForSeconds delays use
		// scaled time, so both depend on this.
		Time.timeScale = 1.0f;
		Item_Pos = Bullet.transform.position;
	}
	
	void Update () {
		if (shock_h && Time.timeScale == 1.0f)
		{
			// Counts 0 to 49 each pick one height in [-0.2, 0.2] for all six layers, giving 50
			// shaken frames. The 51st frame only resets, so the layers stay at the last height.
			// While paused, the count stands still.
			if (Shock_cnt < 50)
			{
				Shock_value = Random.Range(-0.2f, 0.2f);
				Middle_Back.transform.position = new Vector3(Middle_Back.transform.position.x, Shock_value, Middle_Back.transform.position.z);
				Middle_Center.transform.position = new Vector3(Middle_Center.transform.position.x, Shock_value, Middle_Center.transform.position.z);
				Middle_Foward.transform.position = new Vector3(Middle_Foward.transform.position.x, Shock_value, Middle_Foward.transform.position.z);
				Tree_Back.transform.position = new Vector3(Tree_Back.transform.position.x, Shock_value, Tree_Back.transform.position.z);
				Tree_Center.transform.position = new Vector3(Tree_Center.transform.position.x, Shock_value, Tree_Center.transform.position.z);
				Tree_Foward.transform.position = new Vector3(Tree_Foward.transform.position.x, Shock_value, Tree_Foward.transform.position.z);
				Shock_cnt +=1;
			}
			else
			{
				Shock_cnt = 0;
				shock_h = false;
			}
		}
	}

	void Back_shock_H()
	{
		shock_h = true;
	}

	void Back_shock_once()
	{
		// A narrower range than Update's, applied in one go, and independent of Shock_cnt and
		// shock_h.
		Shock_value = Random.Range(-0.1f, 0.1f);
		Camera.main.SendMessage("GoUp_Once");
		Middle_Back.transform.position = new Vector3(Middle_Back.transform.position.x, Shock_value, Middle_Back.transform.position.z);
		Middle_Center.transform.position = new Vector3(Middle_Center.transform.position.x, Shock_value, Middle_Center.transform.position.z);
		Middle_Foward.transform.position = new Vector3(Middle_Foward.transform.position.x, Shock_value, Middle_Foward.transform.position.z);
		Tree_Back.transform.position = new Vector3(Tree_Back.transform.position.x, Shock_value, Tree_Back.transform.position.z);
		Tree_Center.transform.position = new Vector3(Tree_Center.transform.position.x, Shock_value, Tree_Center.transform.position.z);
		Tree_Foward.transform.position = new Vector3(Tree_Foward.transform.position.x, Shock_value, Tree_Foward.transform.position.z);
	}

	void GunFull()
	{
		// Fiver_End reverses only the timer, animation and input steps. Nothing sent here to
		// Rrepeated_Btn or the camera is undone there.
		Meter.SendMessage("Time_Cnt_Stop");
		this.Ani_Controller.SendMessage("Fiver_Start");
		Armin_Controller.SendMessage("Input_Touch_false");
		Rrepeated_Btn.SendMessage("OnDisplay");

		Camera.main.SendMessage("GoCenter");
	}

	void Fiver_End()
	{
		Meter.SendMessage("Time_Cnt_Start");
		this.Ani_Controller.SendMessage("Fiver_End");
		Armin_Controller.SendMessage("Input_Touch_true");
	}

	void Speed_Fever()
	{
		Middle_Back.SendMessage("Speed_Fever");
		Middle_Center.SendMessage("Speed_Fever");
		Middle_Foward.SendMessage("Speed_Fever");
		Tree_Back.SendMessage("Speed_Fever");
		Tree_Center.SendMessage("Speed_Fever");
		Tree_Foward.SendMessage("Speed_Fever");
	}

	void Speed_Fever_End()
	{
		Middle_Back.SendMessage("Speed_Fever_End");
		Middle_Center.SendMessage("Speed_Fever_End");
		Middle_Foward.SendMessage("Speed_Fever_End");
		Tree_Back.SendMessage("Speed_Fever_End");
		Tree_Center.SendMessage("Speed_Fever_End");
		Tree_Foward.SendMessage("Speed_Fever_End");
	}

	void Speed_Down()
	{
		this.Ani_Controller.SendMessage("Speed_Down");
		Middle_Back.SendMessage("Speed_Down");
		Middle_Center.SendMessage("Speed_Down");
		Middle_Foward.SendMessage("Speed_Down");
		Tree_Back.SendMessage("Speed_Down");
		Tree_Center.SendMessage("Speed_Down");
		Tree_Foward.SendMessage("Speed_Down");
	}

	void Speed_Up()
	{
		this.Ani_Controller.SendMessage("Speed_Up");
		Middle_Back.SendMessage("Speed_Up");
		Middle_Center.SendMessage("Speed_Up");
		Middle_Foward.SendMessage("Speed_Up");
		Tree_Back.SendMessage("Speed_Up");
		Tree_Center.SendMessage("Speed_Up");
		Tree_Foward.SendMessage("Speed_Up");
	}

	void Bullet_Lift_Came(int Send_Pos)
	{
		Bullet.transform.renderer.enabled =true;
		Bullet.transform.collider.enabled =true;
		// All cases use Item_Pos's y and z and an upward speed of 8. Case 0 takes its x speed from
		// the integer Random.Range(-1, 2), so -1, 0 or 1. Cases 1 to 4 start to one side and head
		// toward x 0; for example, case 4 starts at x -1 moving at +1.5. Any other value leaves
		// position and velocity as they were.
		if (Send_Pos == 0)
		{
			Bullet.transform.position = new Vector3(Item_Pos.x, Item_Pos.y, Item_Pos.z);
			Bullet.rigidbody.velocity=new Vector3(Random.Range(-1, 2), 8, 0);
		}
		else if (Send_Pos == 1)
		{
			Bullet.transform.position = new Vector3(-1.5f, Item_Pos.y, Item_Pos.z);
			Bullet.rigidbody.velocity=new Vector3(1, 8, 0);
		}
		else if (Send_Pos == 2)
		{
			Bullet.transform.position = new Vector3(1.5f, Item_Pos.y, Item_Pos.z);
			Bullet.rigidbody.velocity=new Vector3(-1, 8, 0);
		}
		else if (Send_Pos == 3)
		{
			Bullet.transform.position = new Vector3(1, Item_Pos.y, Item_Pos.z);
			Bullet.rigidbody.velocity=new Vector3(-1.5f, 8, 0);
		}
		else if (Send_Pos == 4)
		{
			Bullet.transform.position = new Vector3(-1, Item_Pos.y, Item_Pos.z);
			Bullet.rigidbody.velocity=new Vector3(1.5f, 8, 0);
		}
	}

	void Life_Recovery() // 하트 하나 풀기
	{
		if (dmg_cnt >= 1)
		{
			dmg_cnt --;
			// From 1 to 0 brings Heart3 back, and from 2 to 1 brings Heart2. Larger counts just
			// drop by one.
			if (dmg_cnt == 0)
			Heart3.transform.renderer.enabled =true;
			else if (dmg_cnt == 1)
			Heart2.transform.renderer.enabled =true;

		}
	}

	/// <summary>
	/// Needs StartCoroutine. It plays the damage clip, waits 1 s and loads Result, without changing
	/// dmg_cnt.
	/// </summary>
	public IEnumerator Damage_Cnt () {
		audio.clip = sound_dmg;
		audio.Play();
		yield return new WaitForSeconds(1);
		Application.LoadLevel("Result");

	}

	void Clear()
	{
		this.Ani_Controller.SendMessage("Clear");
		Middle_Back.SendMessage("Speed_Stop");
		Middle_Center.SendMessage("Speed_Stop");
		Middle_Foward.SendMessage("Speed_Stop");
		Tree_Back.SendMessage("Speed_Stop");
		Tree_Center.SendMessage("Speed_Stop");
		Tree_Foward.SendMessage("Speed_Stop");
	}

	/// <summary>
	/// The score is saved first. After 0.05 s the camera music is stopped and the logo tweens to y
	/// 800.2 over 0.5 s, and Stage loads 6 s later.
	/// </summary>
	public IEnumerator Clear_moji () {
		Meter.SendMessage("Score_Save");
		Clear_Logo.audio.Play();
		Clear_Logo.transform.renderer.enabled =true;
		yield return new WaitForSeconds(0.05f);
		Camera.main.audio.loop=false;
		Camera.main.audio.Stop();
		Go.to(Clear_Logo.transform,0.5f, new GoTweenConfig().position(new Vector3(Clear_Logo.transform.position.x, 800.2f, Clear_Logo.transform.position.z)));
		yield return new WaitForSeconds(6);
		Application.LoadLevel("Stage");

	}

}
