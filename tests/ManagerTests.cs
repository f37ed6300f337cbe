using System.Linq;
using UnityEngine;
using Xunit;

public class ManagerTests : StageTest {
	/// <summary>
	/// Row k-1 is launch spot k: the item's x position, then its x velocity.
	/// </summary>
	static readonly float[,] Spots = { { -1.5f, 1 }, { 1.5f, -1 }, { 1, -1.5f }, { -1, 1.5f } };

	void Send(string message)
	{
		Find("Manager").SendMessage(message);
	}

	static string[] HeartsShown()
	{
		return Stage.Hearts.Where(name => Find(name).renderer.enabled).ToArray();
	}

	static void HideHearts()
	{
		foreach (string name in Stage.Hearts)
			Find(name).renderer.enabled = false;
	}

	static void Place(string[] names, float y)
	{
		foreach (string name in names)
			Find(name).transform.position = new Vector3(1, y, 2);
	}

	static void Hide(params string[] items)
	{
		foreach (string name in items)
		{
			Find(name).renderer.enabled = false;
			Find(name).transform.collider.enabled = false;
		}
	}

	// The level loads when the wait that ends now plus these seconds is over, not before.
	static void AssertLoads(string level, float seconds)
	{
		// Stopping 0.05 s short and then going 0.1 s on brackets the deadline by 0.05 s on either
		// side.
		Stage.Play(seconds - 0.05f);
		Assert.Null(Application.loadedLevelName);
		Stage.Play(0.1f);
		Assert.Equal(level, Application.loadedLevelName);
	}

	// The one of these items that the launch showed, checked at the spot's place and speed.
	static GameObject Launched(int spot, params string[] items)
	{
		GameObject item = Find(items.Single(name => Find(name).renderer.enabled));
		Vector3 at = item.transform.position;
		Vector3 velocity = item.rigidbody.velocity;
		Assert.True(item.transform.collider.enabled);
		// Spot 0 launches from Item_Pos itself, at a sideways speed of -1, 0 or 1.
		if (spot == 0)
		{
			Assert.Equal(0.5f, at.x);
			Assert.Contains(velocity.x, new[] { -1f, 0, 1 });
		}
		else
		{
			Assert.Equal(Spots[spot - 1, 0], at.x);
			Assert.Equal(Spots[spot - 1, 1], velocity.x);
		}
		// Every spot keeps Item_Pos's height and depth, and launches upward at 8 with no depth
		// speed.
		Assert.Equal(new Vector3(at.x, -2, 3), at);
		Assert.Equal(new Vector3(velocity.x, 8, 0), velocity);
		return item;
	}

	[Theory, MemberData(nameof(Managers))]
	public void Start_sets_time_going_and_takes_the_launch_spot_from_Bullet(int n)
	{
		Stage.Build(n);
		Find("Bullet").transform.position = new Vector3(0.5f, -2, 3);
		// The stage is paused beforehand, so the assert below shows that Start sets the time scale
		// back to 1.
		Time.timeScale = 0;
		Engine.Frame(Stage.FrameLength);
		// dynamic reads Item_Pos from whichever manager script the stage built.
		Vector3 spot = ((dynamic)Find("Manager").GetComponent<MonoBehaviour>()).Item_Pos;
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(new Vector3(0.5f, -2, 3), spot);
	}

	[Theory, MemberData(nameof(Managers))]
	public void Sound_PlayAshi_plays_the_footstep(int n)
	{
		Start(n);
		Send("Sound_PlayAshi");
		Assert.Equal("sound_ahi", Find("Manager").audio.clip.name);
		Assert.True(Find("Manager").audio.isPlaying);
	}

	[Theory, MemberData(nameof(Managers))]
	public void Back_shock_H_shakes_the_layers_together_for_50_frames_at_full_speed(int n)
	{
		Start(n);
		Place(Stage.Layers, 5);
		Send("Back_shock_H");
		for (int frame = 1; frame <= 50; frame++)
		{
			// Frames at time scale 0 and 0.5 must neither count nor move the layers, because the
			// shake runs only at full speed.
			if (frame == 20)
			{
				float[] held = LayerHeights().ToArray();
				foreach (float scale in new[] { 0f, 0.5f })
				{
					Time.timeScale = scale;
					Engine.Frame(Stage.FrameLength);
				}
				Assert.Equal(19, (int)manager.Shock_cnt);
				Assert.Equal(held, LayerHeights());
				Time.timeScale = 1;
			}
			Engine.Frame(Stage.FrameLength);
			float y = LayerHeights().First();
			Assert.All(LayerHeights(), height => Assert.Equal(y, height));
			Assert.InRange(y, -0.2f, 0.2f);
			Assert.Equal(frame, (int)manager.Shock_cnt);
		}
		// One frame past the 50th ends the shake and clears its count.
		Engine.Frame(Stage.FrameLength);
		Assert.Equal(0, (int)manager.Shock_cnt);
		Assert.False((bool)manager.shock_h);
	}

	[Theory, MemberData(nameof(Managers))]
	public void Back_shock_once_jolts_the_layers_and_nudges_the_camera(int n)
	{
		Start(n);
		Place(Stage.Layers, 5);
		Recorder camera = Record("Camera");
		Send("Back_shock_once");
		float y = LayerHeights().First();
		Assert.All(LayerHeights(), height => Assert.Equal(y, height));
		Assert.InRange(y, -0.1f, 0.1f);
		Assert.Equal(new[] { "GoUp_Once" }, camera.got);
	}

	[Theory, MemberData(nameof(Managers))]
	public void GunFull_and_Fiver_End_stop_and_restart_the_meter_and_tell_the_controllers(int n)
	{
		Start(n);
		Recorder ani = Record("Ani_Controller");
		Recorder armin = Record("Armin_Controller");
		Recorder button = Record("Rrepeated_Btn");
		Recorder camera = Record("Camera");
		Send("GunFull");
		Assert.False((bool)meter.Timer_cnt);
		Send("Fiver_End");
		Assert.True((bool)meter.Timer_cnt);
		Assert.Equal(new[] { "Fiver_Start", "Fiver_End" }, ani.got);
		Assert.Equal(new[] { "Input_Touch_false", "Input_Touch_true" }, armin.got);
		Assert.Equal(new[] { "OnDisplay" }, button.got);
		Assert.Equal(new[] { "GoCenter" }, camera.got);
	}

	[Theory, MemberData(nameof(Managers))]
	public void Speed_messages_reach_every_layer_and_speed_changes_the_animation(int n)
	{
		Start(n);
		Recorder[] layers = Stage.Layers.Select(Record).ToArray();
		Recorder ani = Record("Ani_Controller");
		string[] messages = { "Speed_Fever", "Speed_Fever_End", "Speed_Up", "Speed_Down" };
		foreach (string message in messages)
			Send(message);
		Assert.All(layers, layer => Assert.Equal(messages, layer.got));
		Assert.Equal(new[] { "Speed_Up", "Speed_Down" }, ani.got);
	}

	[Theory, MemberData(nameof(Managers))]
	public void Bullet_Lift_Came_launches_the_item_from_each_spot(int n)
	{
		Start(n);
		manager.Item_Pos = new Vector3(0.5f, -2, 3);
		for (int spot = 0; spot <= 4; spot++)
		{
			Hide("Bullet", "Life");
			Find("Manager").SendMessage("Bullet_Lift_Came", spot);
			GameObject item = Launched(spot, "Bullet", "Life");
			// Only stages 9 and 12 may launch Life instead.
			if (n != 9 && n != 12)
				Assert.Equal("Bullet", item.name);
		}
	}

	[Theory, MemberData(nameof(Managers))]
	public void Bullet_Lift_Came_outside_0_to_4_shows_the_item_where_it_is(int n)
	{
		Start(n);
		Place(new[] { "Bullet", "Life" }, 7);
		// Spot 5 is outside 0 to 4, so nothing moves the item and it gets no speed.
		Find("Manager").SendMessage("Bullet_Lift_Came", 5);
		GameObject item = Find(new[] { "Bullet", "Life" }.Single(name => Find(name).renderer.enabled));
		Assert.True(item.transform.collider.enabled);
		Assert.Equal(new Vector3(1, 7, 2), item.transform.position);
		Assert.Equal(new Vector3(0, 0, 0), item.rigidbody.velocity);
	}

	[Theory, MemberData(nameof(SignedHeartManagers))]
	public void Bullet_Lift_Came_picks_Bullet_7_in_10_and_Life_otherwise(int n)
	{
		Start(n);
		int bullets = 0;
		for (int launch = 0; launch < 300; launch++)
		{
			Hide("Bullet", "Life");
			Find("Manager").SendMessage("Bullet_Lift_Came", 5);
			if (Find("Bullet").renderer.enabled)
				bullets++;
		}
		// At 7 in 10, 300 launches give about 210 bullets with a spread near 8. The range 165 to
		// 255 allows about 5.7 spreads either way.
		Assert.InRange(bullets, 165, 255);
	}

	[Theory, MemberData(nameof(SignedHeartManagers))]
	public void Bullet_Lift_Came2_launches_the_grey_bullet_from_each_spot(int n)
	{
		Start(n);
		manager.Item_Pos = new Vector3(0.5f, -2, 3);
		for (int spot = 0; spot <= 4; spot++)
		{
			Hide("Bullet_g");
			Find("Manager").SendMessage("Bullet_Lift_Came2", spot);
			// Bullet and Life are not hidden in this loop, so Launched also checks that they stay
			// unseen.
			Launched(spot, "Bullet_g", "Bullet", "Life");
		}
	}

	[Theory, MemberData(nameof(PlainHeartManagers))]
	public void Damage_Cnt_plays_the_damage_sound_then_loads_Result(int n)
	{
		Start(n);
		Send("Damage_Cnt");
		Assert.Equal("sound_dmg", Find("Manager").audio.clip.name);
		Assert.True(Find("Manager").audio.isPlaying);
		// Stage 1 waits half a second before Result, and every other stage waits one.
		AssertLoads("Result", n == 1 ? 0.5f : 1);
	}

	[Theory, MemberData(nameof(SignedHeartManagers))]
	public void Damage_Cnt_hides_a_heart_a_hit_and_the_fourth_ends_the_run_even_when_paused(int n)
	{
		Start(n);
		// -3 means three hearts left. Each hit counts up by one and hides the last heart shown,
		// and reaching 1 ends the run.
		manager.dmg_cnt = -3;
		Recorder armin = Record("Armin_Controller");
		string[][] shown = { new[] { "Heart1", "Heart2" }, new[] { "Heart1" }, new string[0] };
		for (int hit = 1; hit <= 3; hit++)
		{
			// The sound is stopped first, so isPlaying proves that each hit plays it again.
			Find("Manager").audio.Stop();
			Send("Damage_Cnt");
			Assert.Equal(-3 + hit, (int)manager.dmg_cnt);
			Assert.Equal(shown[hit - 1], HeartsShown());
			Assert.True(Find("Manager").audio.isPlaying);
		}
		Assert.Empty(armin.got);
		// The stage is paused here because the final hit must set the time scale back to 1.
		Time.timeScale = 0;
		Send("Damage_Cnt");
		Assert.Equal(1, (int)manager.dmg_cnt);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(new[] { "Damage_Anime" }, armin.got);
		AssertLoads("Result", 1);
	}

	[Theory, MemberData(nameof(PlainHeartManagers))]
	public void Life_Recovery_shows_Heart2_then_Heart3_and_stops_at_no_damage(int n)
	{
		Start(n);
		// Here the count runs from 2 lost hearts down to 0: at 1 Heart2 shows, and at 0 Heart3
		// shows too.
		manager.dmg_cnt = 2;
		HideHearts();
		Send("Life_Recovery");
		Assert.Equal(1, (int)manager.dmg_cnt);
		Assert.Equal(new[] { "Heart2" }, HeartsShown());
		Send("Life_Recovery");
		Assert.Equal(0, (int)manager.dmg_cnt);
		Assert.Equal(new[] { "Heart2", "Heart3" }, HeartsShown());
		// At no damage, a further recovery shows no heart again.
		HideHearts();
		Send("Life_Recovery");
		Assert.Equal(0, (int)manager.dmg_cnt);
		Assert.Empty(HeartsShown());
	}

	[Theory, MemberData(nameof(SignedHeartManagers))]
	public void Life_Recovery_shows_Heart1_Heart2_Heart3_and_stops_at_full_hearts(int n)
	{
		Start(n);
		// The count runs from 0 down to -3, showing Heart1, Heart2 and Heart3 in turn. At -3,
		// nothing more shows.
		HideHearts();
		for (int heal = 1; heal <= 3; heal++)
		{
			Send("Life_Recovery");
			Assert.Equal(-heal, (int)manager.dmg_cnt);
			Assert.Equal(Stage.Hearts.Take(heal), HeartsShown());
		}
		HideHearts();
		Send("Life_Recovery");
		Assert.Equal(-3, (int)manager.dmg_cnt);
		Assert.Empty(HeartsShown());
	}

	[Theory, MemberData(nameof(Managers))]
	public void Clear_stops_the_layers_and_tells_the_animation(int n)
	{
		Start(n);
		Recorder[] layers = Stage.Layers.Select(Record).ToArray();
		Recorder ani = Record("Ani_Controller");
		Send("Clear");
		Assert.All(layers, layer => Assert.Equal(new[] { "Speed_Stop" }, layer.got));
		Assert.Equal(new[] { "Clear" }, ani.got);
	}

	[Theory, MemberData(nameof(Managers))]
	public void Clear_moji_saves_the_stage_raises_the_logo_and_loads_Stage(int n)
	{
		Start(n);
		GameObject logo = Find("Clear_Logo");
		AudioSource music = Camera.main.audio;
		logo.transform.position = new Vector3(2, 5, 1);
		Send("Clear_moji");
		// The cleared stage number n is what gets saved.
		Assert.Equal(n, Crypt.GetInt("myClearStage"));
		Assert.True(logo.renderer.enabled);
		Assert.True(logo.audio.isPlaying);
		Assert.True(music.isPlaying);
		// At 0.1 s in, the music has stopped and no longer loops, while the logo is still rising.
		Stage.Play(0.1f);
		Assert.False(music.isPlaying);
		Assert.False(music.loop);
		Assert.InRange(logo.transform.position.y, 5.1f, 800);
		// By 0.6 s the logo has risen from 5 to 800.2 and stays there.
		Stage.Play(0.5f);
		Assert.Equal(new Vector3(2, 800.2f, 1), logo.transform.position);
		// The load comes 6.05 s after Clear_moji, which is 5.45 s after these 0.6 s.
		AssertLoads("Stage", 6.05f - 0.6f);
	}
}
