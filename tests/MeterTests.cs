using UnityEngine;
using Xunit;

public class MeterTests : StageTest {
	void Send(string message)
	{
		Find("Meter").SendMessage(message);
	}

	[Theory, MemberData(nameof(Meters))]
	public void Meter_counts_time_and_distance_at_1_25_a_second(int n)
	{
		Start(n);
		Stage.Play(2);
		// Play(2) counts over 121 frames. At 1.25 a second, both totals have a whole part of 2.
		float seconds = 121 * Stage.FrameLength;
		Assert.Equal(1.25f * seconds, (float)meter.speed_f, 4);
		Assert.Equal(1.25f * seconds, (float)meter.meter_f, 4);
		Assert.Equal(2, (int)meter.speed_i);
		Assert.Equal(2, (int)meter.meter_i);
	}

	[Theory, MemberData(nameof(Meters))]
	public void Item_Come_comes_once_at_32_and_again_at_64_after_the_rearm_at_33(int n)
	{
		Start(n);
		Recorder ani = Record("Ani_Controller");
		// Each step starts just below 32, 33 and 64. Crossing 32 drops an item, 33 only rearms,
		// and 64 drops again.
		float[] from = { 31.99f, 32.99f, 63.99f };
		// Stage 14 drops nothing until 64.
		int[] drops = n == 14 ? new[] { 0, 0, 1 } : new[] { 1, 1, 2 };
		for (int step = 0; step < from.Length; step++)
		{
			meter.meter_f = from[step];
			Stage.Play(0.5f);
			Assert.Equal((int)from[step] + 1, (int)meter.meter_i);
			Assert.Equal(drops[step], ani.got.Count);
		}
		Assert.All(ani.got, message => Assert.Equal("Item_Come", message));
	}

	[Theory, MemberData(nameof(Meters))]
	public void Send_speeds_up_the_Manager_and_the_meter(int n)
	{
		Start(n);
		Recorder manager = Record("Manager");
		Send("Send");
		Assert.Equal(new[] { "Speed_Up" }, manager.got);
		Assert.Equal(1.5f, (float)meter.anime_speed);
	}

	[Theory, MemberData(nameof(Meters))]
	public void Speed_Down_slows_the_meter_while_anime_cnt_or_a_Send_lasts(int n)
	{
		Start(n);
		// A pending anime_cnt of 1 is used up by the first Speed_Down, which leaves the speed at
		// 1.
		meter.anime_cnt = 1;
		Send("Speed_Down");
		Assert.Equal(0, (int)meter.anime_cnt);
		Assert.Equal(1, (float)meter.anime_speed);
		Send("Speed_Down");
		Assert.Equal(0, (int)meter.anime_cnt);
		Assert.Equal(1, (float)meter.anime_speed);
		// A Send raises the speed to 1.5, and Speed_Down brings it back to 1.
		Send("Send");
		Send("Speed_Down");
		Assert.Equal(1, (float)meter.anime_speed);
	}

	[Theory, MemberData(nameof(Meters))]
	public void Time_Cnt_Stop_holds_the_time_but_not_the_distance_until_Time_Cnt_Start(int n)
	{
		Start(n);
		Send("Time_Cnt_Stop");
		Assert.False((bool)meter.Timer_cnt);
		float time = meter.speed_f;
		float distance = meter.meter_f;
		Stage.Play(1);
		Assert.Equal(time, (float)meter.speed_f);
		// Over 1 s at 1.25 a second, the distance grows past 1.2 while the time stands still.
		Assert.True(meter.meter_f > distance + 1.2f);
		Send("Time_Cnt_Start");
		Assert.True((bool)meter.Timer_cnt);
		Stage.Play(1);
		Assert.True(meter.speed_f > time + 1.2f);
	}

	[Theory, MemberData(nameof(Meters))]
	public void Score_Save_saves_and_registers_only_a_higher_stage(int n)
	{
		Start(n);
		Recorder manager = Record("Manager");
		Send("Score_Save");
		Assert.Equal(n, Crypt.GetInt("myClearStage"));
		Assert.Equal(new[] { "registScore" }, manager.got);
		// Saving the same stage again registers nothing more.
		Send("Score_Save");
		Assert.Equal(n, Crypt.GetInt("myClearStage"));
		Assert.Single(manager.got);
	}
}
