/*
 * Runs one stage scene. It shakes the six background layers and relays speed, fever and clear
 * messages by name to those layers and to the controller objects. It launches Bullet, Life or
 * Bullet_g as pickups, tracks hearts through dmg_cnt, and leaves the scene for Result after a
 * fatal hit or for Stage after the clear logo. Apart from Start and Update, which Unity calls, no
 * method is called from inside the class, so the rest are entry points for other objects. Update's
 * long shake and Back_shock_once share Shock_value, and Item_Pos, taken in Start, is the launch
 * origin for every pickup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Manager_12men : MonoBehaviour {
	
	public GameObject Armin_Controller;
	public GameObject Ani_Controller;
	public float Shock_value;
	/// <summary>
	/// Frames the current long shake has run; Update puts it back to 0 and clears shock_h after 50
	/// frames.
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
	public GameObject Bullet_g;
	public GameObject Life;
	public GameObject Item;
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
	/// Launch origin copied from Bullet in Start; launch positions 1 to 4 keep only its y and z.
	/// </summary>
	public Vector3 Item_Pos;
	/// <summary>
	/// Rises with damage and falls with recovery: the steps from -3 to 0 hide Heart3, Heart2 and
	/// Heart1 in turn, and reaching 1 ends the run.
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
		// Time.timeScale is static and survives scene loads, so this clears any pause carried over
		// from the previous scene.
		Time.timeScale = 1.0f;
		Item_Pos = Bullet.transform.position;

	}
	
	/// <summary>
	/// The long shake advances only at exactly normal speed, so a paused or slowed game holds it
	/// where it is.
	/// </summary>
	void Update () {
		//画面を揺らす処理
		if(shock_h == true && Time.timeScale == 1.0f){
			// Each of the 50 frames writes one shared random y in [-0.2, 0.2] to all six layers as
			// an absolute height, not an offset. On the 51st frame the count returns to 0 and the
			// layers keep the last height drawn.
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
		// Only sets the flag for Update, and a call during a running shake does not restart the
		// 50-frame count.
		shock_h = true;
	}
	
	//背景シェイク(一瞬だけシェイク。ダメージ関係)
	void Back_shock_once(){
		// One-frame jolt with half the long shake's range. A running long shake overwrites these
		// heights on its next frame.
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

		// SendMessage by default logs an error when the target has no matching method, so each of
		// these objects needs a receiver.
		Meter.SendMessage("Time_Cnt_Stop");
		Ani_Controller.SendMessage("Fiver_Start");
		Armin_Controller.SendMessage("Input_Touch_false");
		Rrepeated_Btn.SendMessage("OnDisplay");
		Camera.main.SendMessage("GoCenter");
	}
	
	
	//ゲージ満タン終了
	void Fiver_End(){
		// Reverses three of GunFull's five messages; the button and camera messages have no
		// counterpart here.
		Meter.SendMessage("Time_Cnt_Start");
		Ani_Controller.SendMessage("Fiver_End");
		Armin_Controller.SendMessage("Input_Touch_true");
	}
	
	
	
	//移動速度UP（フィーバー時）
	void Speed_Fever(){
		// Fever messages reach only the six layers, while Speed_Down and Speed_Up also reach
		// Ani_Controller.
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
		// Integer Random.Range excludes the upper bound and yields 0 to 9. Values 0 to 6 pick
		// Bullet, so Bullet comes 7 times in 10 and Life 3 in 10.
		if(Random.Range(0,10) <= 6){
			Item = Bullet;
		}else{
			Item = Life;
		}
		
		// The pickup is shown and made collidable for any Send_Pos. A value outside 0 to 4 leaves
		// its position and velocity as they were.
		Item.transform.renderer.enabled = true;
		Item.transform.collider.enabled = true;

		// Each case overwrites position and velocity, so earlier motion is lost. For example, case
		// 1 starts at x -1.5 moving right at 1, and case 4 starts at x -1.0 moving right at 1.5,
		// both rising at 8.
		if(Send_Pos == 0){
			Item.transform.position = new Vector3 (Item_Pos.x,Item_Pos.y,Item_Pos.z);
			// Integer Random.Range(-1,2) gives -1, 0 or 1 as the sideways speed.
			Item.rigidbody.velocity = new Vector3(Random.Range(-1,2),8.0f,0.0f);
		}else if(Send_Pos == 1){
			Item.transform.position = new Vector3 (-1.5f,Item_Pos.y,Item_Pos.z);
			Item.rigidbody.velocity = new Vector3(1.0f,8.0f,0.0f);
		}else if(Send_Pos == 2){
			Item.transform.position = new Vector3 (1.5f,Item_Pos.y,Item_Pos.z);
			Item.rigidbody.velocity = new Vector3(-1.0f,8.0f,0.0f);
		}else if(Send_Pos == 3){
			Item.transform.position = new Vector3 (1.0f,Item_Pos.y,Item_Pos.z);
			Item.rigidbody.velocity = new Vector3(-1.5f,8.0f,0.0f);
		}else if(Send_Pos == 4){
			Item.transform.position = new Vector3 (-1.0f,Item_Pos.y,Item_Pos.z);
			Item.rigidbody.velocity = new Vector3(1.5f,8.0f,0.0f);
		}
	}
	
		//貯金玉（ストップポジション判定）
	void Bullet_Lift_Came2(int Send_Pos) {


		
		// Same launch table as Bullet_Lift_Came, but always on Bullet_g with no random pick.
		Bullet_g.transform.renderer.enabled = true;
		Bullet_g.transform.collider.enabled = true;
		if(Send_Pos == 0){
			Bullet_g.transform.position = new Vector3 (Item_Pos.x,Item_Pos.y,Item_Pos.z);
			Bullet_g.rigidbody.velocity = new Vector3(Random.Range(-1,2),8.0f,0.0f);
		}else if(Send_Pos == 1){
			Bullet_g.transform.position = new Vector3 (-1.5f,Item_Pos.y,Item_Pos.z);
			Bullet_g.rigidbody.velocity = new Vector3(1.0f,8.0f,0.0f);
		}else if(Send_Pos == 2){
			Bullet_g.transform.position = new Vector3 (1.5f,Item_Pos.y,Item_Pos.z);
			Bullet_g.rigidbody.velocity = new Vector3(-1.0f,8.0f,0.0f);
		}else if(Send_Pos == 3){
			Bullet_g.transform.position = new Vector3 (1.0f,Item_Pos.y,Item_Pos.z);
			Bullet_g.rigidbody.velocity = new Vector3(-1.5f,8.0f,0.0f);
		}else if(Send_Pos == 4){
			Bullet_g.transform.position = new Vector3 (-1.0f,Item_Pos.y,Item_Pos.z);
			Bullet_g.rigidbody.velocity = new Vector3(1.5f,8.0f,0.0f);
		}
	}
	
	//壊れたハートを復活させる。
	void Life_Recovery(){

		// Only -2, -1 and 0 are lowered. 0 becomes -1 and shows Heart1, -1 becomes -2 and shows
		// Heart2, and -2 becomes -3 and shows Heart3. At -3 or above 0 nothing changes.
		if(dmg_cnt <= 0 && dmg_cnt >= -2){
			dmg_cnt = dmg_cnt -1;
			if(dmg_cnt == -1){
				Heart1.transform.renderer.enabled = true;
			}else if(dmg_cnt == -2){
				Heart2.transform.renderer.enabled = true;
			}else if(dmg_cnt == -3){
				Heart3.transform.renderer.enabled = true;
			}
		}
	}
	
	
	//被弾カウント(ハート数を減らす)
	public IEnumerator Damage_Cnt(){
	    // this is the coroutine, note the return type of IEnumerator and the yield return statements
		if(dmg_cnt >= -3){
			// Any value from -3 upward passes the guard, so hits past 1 only play the sound.
			dmg_cnt+=1;
			audio.clip = sound_dmg;
			audio.Play();//サウンド
			if(dmg_cnt == -2){
				Heart3.transform.renderer.enabled = false;
			}else if(dmg_cnt == -1){
				Heart2.transform.renderer.enabled = false;
			}else if(dmg_cnt == 0){
				Heart1.transform.renderer.enabled = false;
			}else if(dmg_cnt == 1){
				// WaitForSeconds counts scaled time, so at a timeScale of 0 the one-second wait
				// below would never end.
				Time.timeScale = 1.0f;//ポーズ機能を解除
				Armin_Controller.SendMessage("Damage_Anime");
				yield return new WaitForSeconds(1.0f);
				Application.LoadLevel("Result");
			}
		}
	}
	
	
	
	//ハード　クリア
	void Clear(){
		// Halts the six layers and notifies Ani_Controller; it shows no logo and loads no scene.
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
		Meter.SendMessage("Score_Save");
		Clear_Logo.audio.Play();	
		Clear_Logo.transform.renderer.enabled = true;
		yield return new WaitForSeconds(0.05f);
		// The camera's looping track stops 0.05 seconds after the logo sound starts, leaving only
		// the logo's sound.
		Camera.main.audio.loop = false;
		Camera.main.audio.Stop();
		
		
		// Tweens the logo to y 800.2 over 0.5 seconds, keeping x and z. The six-second wait starts
		// alongside it, so Stage loads about 6.05 seconds after the coroutine began.
		Go.to(Clear_Logo.transform,0.5f, new GoTweenConfig()
			.position(new Vector3 (Clear_Logo.transform.position.x,800.2f,Clear_Logo.transform.position.z),false));
		yield return new WaitForSeconds(6.0f);
		Application.LoadLevel("Stage");
	}



}
