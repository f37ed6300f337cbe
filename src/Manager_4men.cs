/*
 * Drives one stage's scene through Unity messages. Other objects call its methods by name, and it
 * passes commands on to six background layers (three Middle, three Tree), the animation and input
 * controllers, the meter and the main camera. Shakes write a random y onto all six layers, either
 * once or over 50 frames counted in Update. GunFull starts fever and Fiver_End ends it, while the
 * Speed_* methods send one message to every layer. The bullet is relaunched from Item_Pos, which
 * Start records, and two coroutines leave the stage by loading the Result or Stage scene.
 */
using UnityEngine;
using System.Collections;

public class Manager_4men : MonoBehaviour {

	public GameObject Armin_Controller;
	public GameObject Ani_Controller;
	/// <summary>
	/// Height written to all six layers on each shake step; Update and Back_shock_once both
	/// overwrite it, so it holds only the last value drawn.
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
	public bool shock_w = false;
	public bool shock_h = false;
	public bool shock_h_once = false;
	/// <summary>
	/// Bullet position recorded in Start; Bullet_Lift_Came spawns there for case 0 and keeps its y
	/// and z for every other case.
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
		// Forces normal time speed, which the shake check in Update compares against exactly and
		// which the WaitForSeconds delays in the coroutines rely on.
		Time.timeScale = 1;
		Item_Pos = Bullet.transform.position;
	}

	void  Update () {
			// While timeScale is anything but 1, for example 0, the shake pauses with Shock_cnt
			// kept, then resumes when it returns to 1.
			if (shock_h && Time.timeScale == 1) {
			if (Shock_cnt < 50) {
				// Each frame draws a new height between -0.2 and 0.2 and sets it as the absolute y
				// of every layer, so all six move together.
				Shock_value = Random.Range (-0.2f, 0.2f);
				Middle_Back.transform.position = new Vector3 (Middle_Back.transform.position.x, Shock_value, Middle_Back.transform.position.z);
		    	Middle_Center.transform.position = new Vector3 (Middle_Center.transform.position.x, Shock_value, Middle_Center.transform.position.z);
				Middle_Foward.transform.position = new Vector3 (Middle_Foward.transform.position.x, Shock_value, Middle_Foward.transform.position.z);
				
				Tree_Back.transform.position = new Vector3 (Tree_Back.transform.position.x, Shock_value, Tree_Back.transform.position.z);
				Tree_Center.transform.position = new Vector3 (Tree_Center.transform.position.x, Shock_value, Tree_Center.transform.position.z);
				Tree_Foward.transform.position = new Vector3 (Tree_Foward.transform.position.x, Shock_value, Tree_Foward.transform.position.z);
				Shock_cnt++;
			} else {


				// On the frame the count reaches 50 no layer moves; counter and flag reset so the
				// next Back_shock_H gives a full 50 frames.
				Shock_cnt = 0;
				shock_h = false;

			}
		} 
		
	}

	void  Back_shock_H (){
		// A call during a running shake leaves Shock_cnt as is, so the shake is not lengthened.
		shock_h = true;
	}

	void  Back_shock_once (){
		// One jolt at half the range of the long shake, with no counter; the camera gets GoUp_Once
		// before the layers move.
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
		Meter.SendMessage("Time_Cnt_Stop");
		Ani_Controller.SendMessage("Fiver_Start");
		Armin_Controller.SendMessage("Input_Touch_false");
		Rrepeated_Btn.SendMessage("OnDisplay");
		Camera.main.SendMessage("GoCenter");
	}

	void  Fiver_End (){
		// Reverses the meter, animation and input steps of GunFull; Rrepeated_Btn and the camera
		// get no message here.
		Meter.SendMessage("Time_Cnt_Start");
		Ani_Controller.SendMessage("Fiver_End");
		Armin_Controller.SendMessage("Input_Touch_true");
	}

	/// <summary>
	/// Only the six layers get the fever speed messages, while Speed_Down and Speed_Up also message
	/// Ani_Controller.
	/// </summary>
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
	// The bullet is shown and its collider enabled for any Send_Pos; a value outside 0 to 4 leaves
	// position and velocity unchanged.
	Bullet.transform.renderer.enabled = true;
	Bullet.transform.collider.enabled = true;
	if (Send_Pos == 0) {
		Bullet.transform.position = new Vector3 (Item_Pos.x, Item_Pos.y, Item_Pos.z);
		// The int overload of Random.Range excludes its upper bound, so the sideways speed is -1,
		// 0 or 1; upward speed is 8 in every case.
		Bullet.rigidbody.velocity = new Vector3 (Random.Range (-1, 2), 8, 0);
	}
	else if (Send_Pos == 1) {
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
	// The heart shown follows the new count: 2 becomes 1 and shows Heart2, 1 becomes 0 and shows
	// Heart3; from 3 the count drops to 2 with no heart shown.
	if(dmg_cnt == 0){
		Heart3.transform.renderer.enabled = true;
	}
	else if(dmg_cnt == 1){
		Heart2.transform.renderer.enabled = true;
	}
}

}


/// <summary>
/// Plays the damage clip, then loads Result after one second of scaled time; dmg_cnt is not changed
/// here.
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
	Meter.SendMessage("Score_Save");
	
	Clear_Logo.audio.Play ();
	Clear_Logo.transform.renderer.enabled = true;
	yield return new WaitForSeconds(0.05f);

	// The camera's looping music stops 0.05 seconds after the logo appears and its sound starts.
	Camera.main.audio.loop = false;
	Camera.main.audio.Stop();

	 Go.to( Clear_Logo.transform , 0.5f , new GoTweenConfig().position(new Vector3(Clear_Logo.transform.position.x,800.2f,Clear_Logo.transform.position.z)));

	// Together with the earlier 0.05-second wait, Stage loads about 6.05 seconds after the
	// coroutine starts.
	yield return new WaitForSeconds(6.0f);
	Application.LoadLevel("Stage");
	}
}
