/*
 * Runs one stage scene. It shakes the six background layers, relays speed, fever and clear
 * messages by name to those layers and to the controller objects, and launches Bullet as a pickup.
 * Unity calls Start and Update; nothing in the class calls the rest, so they are entry points for
 * other objects. Update's 50-frame shake and Back_shock_once share Shock_value, and Item_Pos from
 * Start is the launch origin. A Damage_Cnt call sends the game to Result, and Clear_moji shows the
 * logo before reloading Stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Manager_14men : MonoBehaviour {

	public GameObject Armin_Controller;
	public GameObject Ani_Controller;
	public float Shock_value;
	/// <summary>
	/// Counts frames of the long shake, back to 0 after 50.
	/// </summary>
	public int Shock_cnt;
	public GameObject Middle_Back;//Background
	public GameObject Middle_Center;//Background
	public GameObject Middle_Foward;//Background
	public GameObject Tree_Back;//Background
	public GameObject Tree_Center;//Background
	public GameObject Tree_Foward;//Background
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
	/// Captured from Bullet in Start; positions 1 to 4 reuse only its y and z.
	/// </summary>
	public Vector3 Item_Pos;
	/// <summary>
	/// Only Life_Recovery reads or lowers it; damage here does not raise it.
	/// </summary>
	public int dmg_cnt;
	
	//サウンド
	public AudioClip sound_ahi;
	public AudioClip sound_dmg;
	
	
	//メソッド開始**************************************************************************************************
	//SE関係
	void Sound_PlayAshi(){
		audio.clip = sound_ahi;
		audio.Play();
	}
	//*************************************************************************************************************

	void Start () {
		// Time.timeScale persists across scene loads, so this clears any pause carried in.
		Time.timeScale = 1.0f;
		Item_Pos = Bullet.transform.position;
	}
	
	/// <summary>
	/// The shake runs only at exactly normal speed, so a pause or slow motion holds it.
	/// </summary>
	void Update () {
		//画面を揺らす処理
		if(shock_h == true && Time.timeScale == 1.0f){
			// Each frame sets all six layers to one shared random y in [-0.2, 0.2], as an absolute
			// height. After 50 frames the flag clears, and the layers keep the last height.
			if(Shock_cnt < 50){
				Shock_value = Random.Range(-0.2f,0.2f);
				Middle_Back.transform.position = new Vector3(Middle_Back.transform.position.x,Shock_value,Middle_Back.transform.position.z);
				Middle_Center.transform.position = new Vector3(Middle_Center.transform.position.x,Shock_value,Middle_Center.transform.position.z);
				Middle_Foward.transform.position = new Vector3(Middle_Foward.transform.position.x,Shock_value,Middle_Foward.transform.position.z);
				Tree_Back.transform.position = new Vector3(Tree_Back.transform.position.x,Shock_value,Tree_Back.transform.position.z);
				Tree_Center.transform.position = new Vector3(Tree_Center.transform.position.x,Shock_value,Tree_Center.transform.position.z);
				Tree_Foward.transform.position = new Vector3(Tree_Foward.transform.position.x,Shock_value,Tree_Foward.transform.position.z);
				Shock_cnt = Shock_cnt+1;
			}else{
				Shock_cnt = 0;
				shock_h = false;
			}
		}
	}
	
	
	//背景シェイク(エネルギー判定ライン)
	void Back_shock_H(){
		// Starts the long shake through the flag; repeating the call mid-shake does not reset the
		// count.
		shock_h = true;
	}
	
	//背景シェイク(一瞬だけシェイク。ダメージ関係)
	void Back_shock_once(){
		// A one-frame jolt in [-0.1, 0.1]; an active long shake replaces these heights on its next
		// frame.
		Shock_value = Random.Range(-0.1f,0.1f);
		Camera.main.SendMessage("GoUp_Once");//シェイク用
		Middle_Back.transform.position = new Vector3(Middle_Back.transform.position.x,Shock_value,Middle_Back.transform.position.z);
		Middle_Center.transform.position = new Vector3(Middle_Center.transform.position.x,Shock_value,Middle_Center.transform.position.z);
		Middle_Foward.transform.position = new Vector3(Middle_Foward.transform.position.x,Shock_value,Middle_Foward.transform.position.z);
		Tree_Back.transform.position = new Vector3(Tree_Back.transform.position.x,Shock_value,Tree_Back.transform.position.z);
		Tree_Center.transform.position = new Vector3(Tree_Center.transform.position.x,Shock_value,Tree_Center.transform.position.z);
		Tree_Foward.transform.position = new Vector3(Tree_Foward.transform.position.x,Shock_value,Tree_Foward.transform.position.z);
	}
	
	//ゲージ満タン時
	void GunFull(){
		
		// Each target needs a method of this name, since SendMessage by default logs an error
		// otherwise.
		Meter.SendMessage("Time_Cnt_Stop");
		Ani_Controller.SendMessage("Fiver_Start");
		Armin_Controller.SendMessage("Input_Touch_false");
	    Rrepeated_Btn.SendMessage("OnDisplay");
	
		Camera.main.SendMessage("GoCenter");
	}
	
	
	//ゲージ満タン終了
	void Fiver_End(){
		// Reverses three of GunFull's messages; the button and camera are not sent anything here.
		Meter.SendMessage("Time_Cnt_Start");
		Ani_Controller.SendMessage("Fiver_End");
		Armin_Controller.SendMessage("Input_Touch_true");
	}
	
	
	
	//移動速度UP（フィーバー時）
	void Speed_Fever(){
		Middle_Back.SendMessage("Speed_Fever");
		Middle_Center.SendMessage("Speed_Fever");
		Middle_Foward.SendMessage("Speed_Fever");
		Tree_Back.SendMessage("Speed_Fever");
		Tree_Center.SendMessage("Speed_Fever");
		Tree_Foward.SendMessage("Speed_Fever");
	}
	
	
	//移動速度を戻す（フィーバー終了時）
	void Speed_Fever_End(){
		Middle_Back.SendMessage("Speed_Fever_End");
		Middle_Center.SendMessage("Speed_Fever_End");
		Middle_Foward.SendMessage("Speed_Fever_End");
		Tree_Back.SendMessage("Speed_Fever_End");
		Tree_Center.SendMessage("Speed_Fever_End");
		Tree_Foward.SendMessage("Speed_Fever_End");
	}
	
	
	//移動速度DOWN
	void Speed_Down(){
		// Ani_Controller also gets this and Speed_Up, unlike the fever messages.
		Ani_Controller.SendMessage("Speed_Down");
		Middle_Back.SendMessage("Speed_Down");
		Middle_Center.SendMessage("Speed_Down");
		Middle_Foward.SendMessage("Speed_Down");
		Tree_Back.SendMessage("Speed_Down");
		Tree_Center.SendMessage("Speed_Down");
		Tree_Foward.SendMessage("Speed_Down");
	}
	
	
	//移動速度UP
	void Speed_Up(){
		Ani_Controller.SendMessage("Speed_Up");
		Middle_Back.SendMessage("Speed_Up");
		Middle_Center.SendMessage("Speed_Up");
		Middle_Foward.SendMessage("Speed_Up");
		Tree_Back.SendMessage("Speed_Up");
		Tree_Center.SendMessage("Speed_Up");
		Tree_Foward.SendMessage("Speed_Up");
	}
	
	
	
	
	//貯金玉（ストップポジション判定）
	void Bullet_Lift_Came(int Send_Pos) {
		// Enabled before the position check, so an unknown Send_Pos shows it with its old position
		// and velocity.
		Bullet.transform.renderer.enabled = true;
		Bullet.transform.collider.enabled = true;
		// Velocities are overwritten, not added. For example, case 1 starts at x -1.5 moving right
		// at 1, and case 4 starts at x -1.0 moving right at 1.5, each rising at 8.
		if(Send_Pos == 0){
			Bullet.transform.position = new Vector3 (Item_Pos.x,Item_Pos.y,Item_Pos.z);
			// Integer Random.Range(-1,2) picks -1, 0 or 1 for the sideways speed.
			Bullet.rigidbody.velocity = new Vector3(Random.Range(-1,2),8.0f,0.0f);
		}else if(Send_Pos == 1){
			Bullet.transform.position = new Vector3 (-1.5f,Item_Pos.y,Item_Pos.z);
			Bullet.rigidbody.velocity = new Vector3(1.0f,8.0f,0.0f);
		}else if(Send_Pos == 2){
			Bullet.transform.position = new Vector3 (1.5f,Item_Pos.y,Item_Pos.z);
			Bullet.rigidbody.velocity = new Vector3(-1.0f,8.0f,0.0f);
		}else if(Send_Pos == 3){
			Bullet.transform.position = new Vector3 (1.0f,Item_Pos.y,Item_Pos.z);
			Bullet.rigidbody.velocity = new Vector3(-1.5f,8.0f,0.0f);
		}else if(Send_Pos == 4){
			Bullet.transform.position = new Vector3 (-1.0f,Item_Pos.y,Item_Pos.z);
			Bullet.rigidbody.velocity = new Vector3(1.5f,8.0f,0.0f);
		}
	}
	
	
	//壊れたハートを復活させる。
	void Life_Recovery(){
		
		// Only values of 1 or more are lowered: 1 to 0 shows Heart3, 2 to 1 shows Heart2, and
		// higher values show nothing.
		if(dmg_cnt >= 1){
			dmg_cnt = dmg_cnt -1;
			if(dmg_cnt == 0){
				Heart3.transform.renderer.enabled = true;
			}else if(dmg_cnt == 1){
				Heart2.transform.renderer.enabled = true;
			}
		}
	}
	
	
	//被弾カウント(ハート数を減らす)
	public IEnumerator Damage_Cnt(){
		// this is the coroutine, note the return type of IEnumerator and the yield return statements
		audio.clip = sound_dmg;
		// No count is kept: the damage sound plays, one second of scaled time passes, and Result
		// loads, so a single hit ends the run.
		audio.Play();//サウンド
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel("Result");
	}
	
	
	
	//ハード　クリア
	void Clear(){
		// Sends Speed_Stop to the six layers and Clear to Ani_Controller, with no logo or scene
		// change.
		Ani_Controller.SendMessage("Clear");
		Middle_Back.SendMessage("Speed_Stop");
		Middle_Center.SendMessage("Speed_Stop");
		Middle_Foward.SendMessage("Speed_Stop");
		Tree_Back.SendMessage("Speed_Stop");
		Tree_Center.SendMessage("Speed_Stop");
		Tree_Foward.SendMessage("Speed_Stop");
	}
	
	//Clearロゴ表示
	public IEnumerator Clear_moji(){
		// Sent before the waits, so it runs in the coroutine's first frame.
		Meter.SendMessage("Score_Save");
		Clear_Logo.audio.Play();	
		Clear_Logo.transform.renderer.enabled = true;
		yield return new WaitForSeconds(0.05f);
		// The camera's music loop ends 0.05 seconds after the logo sound starts.
		Camera.main.audio.loop = false;
		Camera.main.audio.Stop();
		
		
		// Tweens the logo up to y 800.2 over 0.5 seconds as the six-second wait begins, so Stage
		// loads about 6.05 seconds in.
		Go.to(Clear_Logo.transform,0.5f, new GoTweenConfig()
		      .position(new Vector3 (Clear_Logo.transform.position.x,800.2f,Clear_Logo.transform.position.z),false));
		yield return new WaitForSeconds(6.0f);
		Application.LoadLevel("Stage");
	}
	
}
