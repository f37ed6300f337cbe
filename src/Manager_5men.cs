/*
 * Runs a stage scene by answering messages sent by name and sending commands on to six background
 * layers, the animation and input controllers, the meter and the main camera. Update plays a
 * 50-frame shake that Back_shock_H starts, and Back_shock_once gives a single jolt; both set the
 * layers' y from the shared Shock_value. GunFull and Fiver_End open and close fever, and the
 * Speed_* methods send a speed message to every layer. Start records Item_Pos for
 * Bullet_Lift_Came, and the coroutines end play by loading the Result or Stage scene.
 */
using UnityEngine;
using System.Collections;

public class Manager_5men : MonoBehaviour {

	public GameObject Armin_Controller;
	public GameObject Ani_Controller;
	public float Shock_value;
	/// <summary>
	/// Frames the long shake has run so far; Update counts it from 0 to 50 and then sets it back to
	/// 0.
	/// </summary>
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
	public bool shock_w = false;
	public bool shock_h = false;
	public bool shock_h_once = false;
	/// <summary>
	/// Bullet's starting position taken in Start; Bullet_Lift_Came reuses it as the case 0 spawn
	/// point and as the y and z for the other cases.
	/// </summary>
	public Vector3 Item_Pos;
	public int dmg_cnt;
	public AudioClip sound_ahi;
	public AudioClip sound_dmg;

	void Sound_PlayAshi(){
		audio.clip = sound_ahi;
		audio.Play ();
	}


	void  Start () {
		// Resets time to normal speed, which the exact timeScale check in Update and the
		// WaitForSeconds delays in the coroutines need.
		Time.timeScale = 1;
		Item_Pos = Bullet.transform.position;
	}

	void  Update () {
			// The shake runs only while timeScale is exactly 1; at other values it halts with its
			// count kept until time returns to 1.
			if (shock_h && Time.timeScale == 1) {
			if (Shock_cnt < 50) {
				// A new random height in the range -0.2 to 0.2 each frame becomes the absolute y
				// of all six layers.
				Shock_value = Random.Range (-0.2f, 0.2f);
				Middle_Back.transform.position = new Vector3 (Middle_Back.transform.position.x, Shock_value, Middle_Back.transform.position.z);
		    	Middle_Center.transform.position = new Vector3 (Middle_Center.transform.position.x, Shock_value, Middle_Center.transform.position.z);
				Middle_Foward.transform.position = new Vector3 (Middle_Foward.transform.position.x, Shock_value, Middle_Foward.transform.position.z);
				
				Tree_Back.transform.position = new Vector3 (Tree_Back.transform.position.x, Shock_value, Tree_Back.transform.position.z);
				Tree_Center.transform.position = new Vector3 (Tree_Center.transform.position.x, Shock_value, Tree_Center.transform.position.z);
				Tree_Foward.transform.position = new Vector3 (Tree_Foward.transform.position.x, Shock_value, Tree_Foward.transform.position.z);
				Shock_cnt++;
			} else {


				// The frame that finds the count at 50 moves nothing and resets the count and
				// flag, ready for a fresh 50-frame shake.
				Shock_cnt = 0;
				shock_h = false;

			}
		} 
		
	}

	void  Back_shock_H (){
		// Setting the flag again during a shake does not reset Shock_cnt.
		shock_h = true;
	}

	void  Back_shock_once (){
		// Single jolt within -0.1 to 0.1, half the long shake's range; the camera is told
		// GoUp_Once before the layers move.
		Shock_value = Random.Range (-0.1f, 0.1f);
		Camera.main.SendMessage("GoUp_Once");

				Middle_Back.transform.position = new Vector3 (Middle_Back.transform.position.x, Shock_value, Middle_Back.transform.position.z);
				Middle_Center.transform.position = new Vector3 (Middle_Center.transform.position.x, Shock_value, Middle_Center.transform.position.z);
				Middle_Foward.transform.position = new Vector3 (Middle_Foward.transform.position.x, Shock_value, Middle_Foward.transform.position.z);				
			
				Tree_Back.transform.position = new Vector3 (Tree_Back.transform.position.x, Shock_value, Tree_Back.transform.position.z);
				Tree_Center.transform.position = new Vector3 (Tree_Center.transform.position.x, Shock_value, Tree_Center.transform.position.z);
				Tree_Foward.transform.position = new Vector3 (Tree_Foward.transform.position.x, Shock_value, Tree_Foward.transform.position.z);

	}

	void  GunFull (){
		// Enters fever: the meter timer stops, fever animation starts, touch input is blocked,
		// Rrepeated_Btn is shown and the camera centred.
		Meter.SendMessage("Time_Cnt_Stop");
		Ani_Controller.SendMessage("Fiver_Start");
		Armin_Controller.SendMessage("Input_Touch_false");
		Rrepeated_Btn.SendMessage("OnDisplay");
		Camera.main.SendMessage("GoCenter");
	}

	void  Fiver_End (){
		// Restores the meter, animation and input set by GunFull; no message goes to Rrepeated_Btn
		// or the camera.
		Meter.SendMessage("Time_Cnt_Start");
		Ani_Controller.SendMessage("Fiver_End");
		Armin_Controller.SendMessage("Input_Touch_true");
	}

	void Speed_Fever(){
 	  Middle_Back.SendMessage ("Speed_Fever");
	  Middle_Center.SendMessage ("Speed_Fever");
	  Middle_Foward.SendMessage ("Speed_Fever");	

	  Tree_Back.SendMessage ("Speed_Fever");
	  Tree_Center.SendMessage ("Speed_Fever");
	  Tree_Foward.SendMessage ("Speed_Fever");
 	}

	void Speed_Fever_End(){
		Middle_Back.SendMessage ("Speed_Fever_End");
		Middle_Center.SendMessage ("Speed_Fever_End");
		Middle_Foward.SendMessage ("Speed_Fever_End");
	
		Tree_Back.SendMessage ("Speed_Fever_End");
		Tree_Center.SendMessage ("Speed_Fever_End");
		Tree_Foward.SendMessage ("Speed_Fever_End");
	}

	void Speed_Down(){
		Ani_Controller.SendMessage ("Speed_Down");
	  Middle_Back.SendMessage ("Speed_Down");
	  Middle_Center.SendMessage ("Speed_Down");
	  Middle_Foward.SendMessage ("Speed_Down");	

	  Tree_Back.SendMessage ("Speed_Down");
	  Tree_Center.SendMessage ("Speed_Down");
	  Tree_Foward.SendMessage ("Speed_Down");
 	}
 
	void Speed_Up(){
		Ani_Controller.SendMessage ("Speed_Up");
	  Middle_Back.SendMessage ("Speed_Up");
	  Middle_Center.SendMessage ("Speed_Up");
	  Middle_Foward.SendMessage ("Speed_Up");	

	  Tree_Back.SendMessage ("Speed_Up");
	  Tree_Center.SendMessage ("Speed_Up");
	  Tree_Foward.SendMessage ("Speed_Up");
 	}

void Bullet_Lift_Came(int Send_Pos){
	// Visibility and collider are switched on for every Send_Pos; values other than 0 to 4 leave
	// the bullet where it was, moving as before.
	Bullet.transform.renderer.enabled = true;
	Bullet.transform.collider.enabled = true;
	if (Send_Pos == 0) {
		Bullet.transform.position = new Vector3 (Item_Pos.x, Item_Pos.y, Item_Pos.z);
		// Random.Range on ints excludes the upper bound, so sideways speed is -1, 0 or 1 with
		// upward speed 8.
		Bullet.rigidbody.velocity = new Vector3 (Random.Range (-1, 2), 8, 0);
	}
	else if (Send_Pos == 1) {
		// Cases 1 to 4 use a fixed side start and a sideways speed toward the other side, e.g.
		// case 2 starts at x = 1.5 moving at -1.
		Bullet.transform.position = new Vector3 (-1.5f, Item_Pos.y, Item_Pos.z);
		Bullet.rigidbody.velocity = new Vector3 (1, 8, 0);
	}else  if (Send_Pos == 2) {
		Bullet.transform.position = new Vector3 (1.5f, Item_Pos.y, Item_Pos.z);
		Bullet.rigidbody.velocity = new Vector3 (-1, 8, 0);
	}else  if (Send_Pos == 3) {
		Bullet.transform.position = new Vector3 (1, Item_Pos.y, Item_Pos.z);
		Bullet.rigidbody.velocity = new Vector3 (-1.5f, 8, 0);
	}else  if (Send_Pos == 4) {
		Bullet.transform.position = new Vector3 (-1, Item_Pos.y, Item_Pos.z);
		Bullet.rigidbody.velocity = new Vector3 (1.5f, 8, 0);
	}
}

void Life_Recovery(){
	if (dmg_cnt >= 1) {
		dmg_cnt--;
	// The new count picks the heart: 2 to 1 shows Heart2, 1 to 0 shows Heart3; at 0 the method
	// does nothing.
	if(dmg_cnt == 0){
		Heart3.transform.renderer.enabled = true;
	}
	else if(dmg_cnt == 1){
		Heart2.transform.renderer.enabled = true;
	}
}

}


/// <summary>
/// Plays the damage sound and loads Result after one second of scaled time, without touching
/// dmg_cnt.
/// </summary>
public IEnumerator Damage_Cnt () {
	audio.clip = sound_dmg;
	audio.Play();
	yield return new WaitForSeconds(1.0f);
	Application.LoadLevel("Result");
	}


void Clear(){
	Ani_Controller.SendMessage("Clear");
	  Middle_Back.SendMessage ("Speed_Stop");
	  Middle_Center.SendMessage ("Speed_Stop");
	  Middle_Foward.SendMessage ("Speed_Stop");	

	  Tree_Back.SendMessage ("Speed_Stop");
	  Tree_Center.SendMessage ("Speed_Stop");
	  Tree_Foward.SendMessage ("Speed_Stop");
}


public IEnumerator Clear_moji(){
	// The score is saved before the logo, sound and scene change.
	Meter.SendMessage("Score_Save");
	
	Clear_Logo.audio.Play ();
	Clear_Logo.transform.renderer.enabled = true;
	yield return new WaitForSeconds(0.05f);

	Camera.main.audio.loop = false;
	Camera.main.audio.Stop();

	 // Tweens the logo to y = 800.2 over 0.5 seconds, keeping its x and z.
	 Go.to( Clear_Logo.transform , 0.5f , new GoTweenConfig().position(new Vector3(Clear_Logo.transform.position.x,800.2f,Clear_Logo.transform.position.z)));

	yield return new WaitForSeconds(6.0f);
	Application.LoadLevel("Stage");
	}
}
