/*
 * Updates meter_f each frame at anime_speed, and speed_f at 1.25 per second while Timer_cnt is
 * set, then truncates both to ints. Drops of items, speed steps of 0.25 with Manager's Speed_Up,
 * and a save that only raises myClearStage share the same fields.
 */
using UnityEngine;

public class Meter_18men : MonoBehaviour {
	
	public int Meter_Score = 0;
	
	public int meter_i = 0;
	public int meter_i_minas = 0;
	public float recode = 0;
	
	public float meter_f = 0;
	public float speed_f = 0;
	public int speed_i = 0;
	
	public bool Timer_cnt = true;
	
	public GameObject Manager;
	public GameObject Ani_Controller;
	
	public int anime_cnt = 0;
	public float anime_speed;
	
	public float timer = 0;

	public bool Clear_Flg = false;

	public bool Item_flg = true;
	
	//Score用 myClear
	public int MyClearNo = 0;
	public int StageNo = 0;
	void Start ()
	{
		anime_speed = 1.25F;
	}

	// Update is called once per frame
	void Update ()
	{
		if(Timer_cnt)
		{
			speed_f += Time.deltaTime * 1.25F;
			speed_i = (int)speed_f;
		}
		
		meter_f += Time.deltaTime * anime_speed;
		meter_i = (int)meter_f;

		if(Item_flg)
		{
			if((meter_i % 32 == 0)&&(meter_i != 0))
			{
				Ani_Controller.SendMessage("Item_Come");
				Item_flg = false;
			}
			
		}else 
		{
			if((meter_i % 33 == 0)&&(meter_i != 0))
			{
				Item_flg = true;
			}
		}
		
	}
	private void Send()
	{
		Manager.SendMessage("Speed_Up");
		anime_speed += 0.25F;
		anime_cnt += 1;
	}
	private void Speed_Down()
	{
		// anime_cnt counts unmatched Sends. Checking it keeps Speed_Down from taking anime_speed
		// below the 1.25 set in Start, since extra calls at count 0 change nothing.
		if(anime_cnt >= 1)
		{
			anime_cnt -= 1;
			anime_speed -= 0.25F;
		}
	}
	private void Time_Cnt_Start()
	{
		Timer_cnt = true;
	}
	private void Time_Cnt_Stop()
	{
		Timer_cnt = false;
	}
	
	private void Score_Save()
	{
		MyClearNo = Crypt.GetInt ("myClearStage");
		if(MyClearNo < StageNo)
		{
			Crypt.SetInt ("myClearStage", StageNo);
			Manager.SendMessage ("registScore");
		}

	}
}
