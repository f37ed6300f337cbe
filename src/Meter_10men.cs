/*
 * Advances a distance meter every frame at anime_speed units per second. While Timer_cnt is on, it
 * also advances a separate counter at a fixed 1.25 per second. Send and Speed_Down change the
 * meter rate in 0.25 steps, and the Time_Cnt methods switch the counter. Score_Save stores StageNo
 * and notifies Manager only when StageNo is higher than the stored clear stage.
 */
using UnityEngine;

public class Meter_10men : MonoBehaviour {

	public int Meter_Score = 0;		//スコア保存

	public int meter_i = 0;			// 整数型のメーター距離いれ
	public int meter_i_minas = 0;	// マイナス用◆
	public float recode = 0;		// セーブしたタイム

	public float meter_f = 0;		// 小数型のメータい距離入れ
	public float speed_f = 0;		// 小数型のスピード入れ
	public int speed_i = 0;			// 整数型のスピード入れ

	public bool Timer_cnt = true;	// タイマーのONとOFF

	public GameObject Manager;
	public GameObject Ani_Controller;

	public int anime_cnt = 0;
	public float anime_speed;		// メーターにはしるスピード

	public float timer = 0;			// メーター距離に使われるタイマー用

	public bool Clear_Flg = false;	// スコア登録の確認

	public bool Item_flg = true;	// 落とすか落とさないか記憶
	
	//Score用 myClear
	public int MyClearNo = 0;		// クリアステージ記憶用クリアステージ
	public int StageNo = 0;			// セレクトのどのメーターか読み込む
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

		//アイテムは一つの１回しか落とない

		if(Item_flg)
		{
			// meter_i stays at 32 for many frames, so Item_flg limits each multiple to one
			// Item_Come: after a drop at 32 the flag waits for 33, then the drop at 64 waits for
			// 66.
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
	private void Send()//１００距離進んだらメッセージを送る
		//コメントにもあるが１００メートル進むと各ManagerにMeter_Controllerからスピードアップのメッセージが送られる
	{
		Manager.SendMessage("Speed_Up");
		anime_speed += 0.25F;
		anime_cnt += 1;
	}
	private void Speed_Down()
	{
		if(anime_cnt >= 1)
		{
			anime_cnt -= 1;
			anime_speed -= 0.25F;
		}
	}
	private void Time_Cnt_Start()	//メーターのON
	{
		Timer_cnt = true;
	}
	private void Time_Cnt_Stop()	//メーターのOFF
	{
		Timer_cnt = false;
	}
	
	private void Score_Save()		//終了時に呼ばれる自分のステージより低ければマネージャーにメッセージを送る
	{
		MyClearNo = Crypt.GetInt ("myClearStage");
		
		if(MyClearNo < StageNo)
		{
			Crypt.SetInt ("myClearStage", StageNo);
			Manager.SendMessage ("registScore");
		}

	}
}
