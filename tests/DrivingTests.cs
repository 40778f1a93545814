/*
 * Drives the race and menu scenes through the host's commands and checks the player car. It covers
 * which model spawns with which speed limits, and how rpm sets gear and sound pitch. It also
 * covers how throttle, steering, overheating, braking, crashes and wheel models respond, and that
 * the menu turntable spins. Each test loads a scene, advances time with wait commands and reads
 * the car's public state or the drawn screen lines.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DrivingTests : GameTest
{
	/// <summary>
	/// Compares within a thousandth of a unit, since physics results are floats and exact equality
	/// would fail.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.001f);
	}

	/// <summary>
	/// Compares rotations by where they send the forward and up axes, so q and -q, which are the
	/// same rotation, count as equal.
	/// </summary>
	static void Near(Quaternion expected, Quaternion actual)
	{
		Near(expected * Vector3.forward, actual * Vector3.forward);
		Near(expected * Vector3.up, actual * Vector3.up);
	}

	[Fact]
	public void Only_the_chosen_car_races_with_its_own_limits_and_the_camera_follows_it()
	{
		// Each car maps to its normal speed, top speed and centre-of-mass height; only MiniCooper
		// lowers its centre of mass.
		var limits = new Dictionary<string, (int, int, float)> {
			{ "FerrariEnzo", (140, 160, 0) }, { "Murcilago", (150, 170, 0) }, { "MiniCooper", (130, 150, -0.4f) }, { "RoadRunner", (120, 140, 0) } };
		foreach (var car in limits)
		{
			GameControl.PlayerCar = car.Key;
			UnityHost.Load(3);
			Play("wait 1");
			// Every car in the scene list other than the chosen one must be absent after loading.
			foreach (string other in Scenes.Cars) Assert.Equal(other == car.Key, GameObject.Find(other) != null);
			Assert.Equal(car.Value, (GameControl.NormalSpeed, GameControl.TopSpeed, Program.Car().rigidbody.centerOfMass.y));
		}
		Transform target = Program.Car().transform;
		Transform camera = GameObject.Find("Main Camera").transform;
		// The follow camera must target the car and sit behind it at lower z, above it and within
		// 20 units of the origin on z, looking toward it.
		Assert.Same(target, SmoothFollow.target);
		Assert.True(camera.position.z < target.position.z && camera.position.z > -20 && camera.position.y > target.position.y);
		Near((target.position - camera.position).normalized, camera.forward);
	}

	[Fact]
	public void The_engine_takes_its_rpm_from_the_front_wheels_shifts_gears_and_sets_the_pitch()
	{
		UnityHost.Load(3);
		// The speed and rpm commands force readings, so the checks below do not depend on
		// simulated physics.
		Play("wait 0.1", "speed 50", "rpm 500", "wait 0.02");
		PlayerCar_Script car = Program.Car();
		Assert.Equal((50f, 0.2f), (PlayerCar_Script.currentSpeed, car.rigidbody.drag));
		// With 500 rpm the pitch is 500 * 4.31 / 3000 + 1, about 1.718, still in gear 0.
		Assert.Equal((0, 500 * 4.31f / 3000 + 1), (car.CurrentGear, car.audio.pitch));
		Play("rpm 1000", "wait 0.02");
		// At 1000 rpm the car is in gear 1 and the pitch comes out at exactly 2.
		Assert.Equal((1, 2f), (car.CurrentGear, car.audio.pitch));
		Play("rpm 200", "wait 0.02");
		Assert.Equal(1, car.CurrentGear);
		Play("rpm 300", "wait 0.02");
		Assert.Equal(0, car.CurrentGear);
	}

	[Fact]
	public void While_racing_the_throttle_keeps_to_the_speed_limits_and_the_steering_follows_tilt_or_keys()
	{
		UnityHost.Load(3);
		// The five-second wait covers the countdown, so the race is on and throttle is applied.
		Play("wait 5", "speed 50", "wait 0.02");
		PlayerCar_Script car = Program.Car();
		// The expected full-throttle torque on the front wheels is 600 / 4.31, about 139.2.
		float torque = 600 / 4.31f;
		Assert.Equal(torque, car.FrontLeftWheel.motorTorque);
		// At 150 the default car is over its normal limit of 140, so the throttle is cut.
		Play("speed 150", "wait 0.02");
		Assert.Equal(0, car.FrontRightWheel.motorTorque);
		// Holding the boost touch raises the limit to the top speed of 160, so torque returns at
		// 150 and is cut again at 170.
		Play("touch 1050 150 Stationary", "wait 0.02");
		Assert.Equal(torque, car.FrontRightWheel.motorTorque);
		Play("speed 170", "wait 0.02");
		Assert.Equal(0, car.FrontLeftWheel.motorTorque);

		// Steering shrinks with speed: tilt 0.5 gives 4 degrees at 140 and 6 at 20, and full tilt
		// at 20 gives 10.
		Play("speed 140", "tilt 0.5", "wait 0.02");
		Assert.Equal(4, car.FrontLeftWheel.steerAngle, 3);
		Play("speed 20", "wait 0.02");
		Assert.Equal(6, car.FrontRightWheel.steerAngle, 3);
		Play("tilt 1", "wait 0.02");
		Assert.Equal(10, car.FrontLeftWheel.steerAngle);
		// The LeftArrow key steers at once, giving -8 at 140; after a frame with no key held the
		// angle is back to 0.
		Play("tilt 0", "speed 140", "key LeftArrow");
		Assert.Equal(-8, car.FrontLeftWheel.steerAngle, 3);
		Play("wait 0.02");
		Assert.Equal(0, car.FrontLeftWheel.steerAngle);
		// Scene 3 keeps a rear sideways stiffness of 1, while scene 4 sets 0.2 on the front and
		// 0.25 on the rear.
		Assert.Equal(1, car.BackLeftWheel.sidewaysFriction.stiffness);

		UnityHost.Load(4);
		Play("wait 0.1");
		Assert.Equal((0.2f, 0.25f), (Program.Car().FrontLeftWheel.sidewaysFriction.stiffness, Program.Car().BackRightWheel.sidewaysFriction.stiffness));
	}

	[Fact]
	public void Boosting_overheats_strikes_with_a_blinking_warning_then_burns_the_car_and_ends_the_race()
	{
		UnityHost.Load(3);
		// Holding boost for 9.5 seconds heats the engine to between 90 and 100 without any strike
		// yet.
		Play("wait 5", "touch 1050 150 Stationary", "wait 9.5");
		Assert.InRange(GameGUI.CarTempurature, 90, 100);
		Assert.Equal(0, GameGUI.demageCount);
		var icon = new List<bool>();
		// Frames run until time scale leaves 1 or 1000 frames pass. From the first strike on, each
		// frame records whether the temperature icon was drawn, and the list must hold both states
		// to prove it blinks.
		for (int frame = 0; frame < 1000 && Time.timeScale == 1; frame++)
		{
			UnityHost.Frame();
			if (GameGUI.demageCount > 0) icon.Add(Drawn("temp"));
		}
		Assert.Equal(101, GameGUI.CarTempurature);
		Assert.Equal(5, GameGUI.demageCount);
		Assert.Contains(true, icon);
		Assert.Contains(false, icon);
		// After 5 strikes time slows to 0.2, and the second paint material turns dark grey with
		// the ScorchedEarth texture while the burn particle appears.
		Assert.Equal(0.2f, Time.timeScale);
		Material paint = Program.Car().mainRenderer.materials[1];
		Assert.Equal(new Color(0.165f, 0.165f, 0.165f, 1), UnityHost.MaterialValue(paint, "_Color"));
		Assert.Equal("ScorchedEarth", ((Texture)UnityHost.MaterialValue(paint, "_MainTex")).name);
		Assert.NotNull(GameObject.Find("BurnParticle"));
		// 5.1 more seconds end the race: time stops, the particle is removed and the Game_Over art
		// is drawn.
		Play("wait 5.1");
		Assert.True(GameGUI.gameOver);
		Assert.Equal(0, Time.timeScale);
		Assert.Null(GameObject.Find("BurnParticle"));
		Assert.True(Drawn("Game_Over"));
	}

	[Fact]
	public void The_brake_pedal_brakes_with_lights_backs_the_car_when_the_wheels_stop_and_lets_go_on_release()
	{
		UnityHost.Load(3);
		// Touching this spot while the wheels still turn brakes at 150 and shows the brake-light
		// glow.
		Play("wait 5", "rpm 300", "touch 100 100 Stationary");
		PlayerCar_Script car = Program.Car();
		Assert.True(PlayerCar_Script.Brake);
		Assert.Equal(150, car.FrontLeftWheel.brakeTorque);
		Assert.NotNull(GameObject.Find("light_glows"));
		// Once rpm is 0, the same touch releases the brake, drives backward at half the throttle
		// torque and hides the glow.
		Play("rpm 0", "touch 100 100 Stationary");
		Assert.Equal(0, car.FrontRightWheel.brakeTorque);
		Assert.Equal(600 / 4.31f * -0.5f, car.FrontLeftWheel.motorTorque);
		Assert.Null(GameObject.Find("light_glows"));
		Play("touch 100 100 Ended");
		Assert.False(PlayerCar_Script.Brake);
	}

	[Fact]
	public void Hitting_a_barrier_sounds_a_crash_at_most_every_3_seconds_and_not_in_the_first_3()
	{
		UnityHost.Load(3);
		// The hit at 0.1 s falls in the first 3 s and is silent, the one at 3.1 s sounds, and the
		// one 1 s later is too soon; a hit 3 s after the last crash sounds again.
		Play("wait 0.1", "hit", "wait 3", "hit", "wait 1", "hit");
		Assert.Equal(new[] { "Crash" }, UnityHost.OneShots);
		Play("wait 2", "hit");
		Assert.Equal(new[] { "Crash", "Crash" }, UnityHost.OneShots);
	}

	[Fact]
	public void Wheel_models_sit_on_the_ground_or_hang_turn_and_roll_and_leave_skid_marks()
	{
		UnityHost.Load(3);
		Play("wait 0.02");
		WheelCollider wheel = Program.Car().FrontLeftWheel;
		Transform model = GameObject.Find("FrontLeftModel").transform;
		// On the ground the model rests at height 0.35.
		Assert.Equal(0.35f, model.position.y, 4);
		wheel.steerAngle = 10;
		// Two steps at rpm 100 combine the 10-degree steer yaw with 12 degrees of roll, and no
		// skid mark appears without slip.
		Play("rpm 100", "wait 0.04");
		Near(Quaternion.Euler(12, 10, 0), model.rotation);
		Assert.Null(GameObject.Find("SkidMark(Clone)"));

		// A ground hit with sideways slip 3 spawns a skid mark, and raising the collider to height
		// 2 leaves the model hanging at 1.8.
		UnityHost.SetGroundHit(wheel, new WheelHit { sidewaysSlip = 3 });
		wheel.transform.position = new Vector3(-0.8f, 2, 1.3f);
		Play("wait 0.02");
		Assert.Equal(1.8f, model.position.y, 4);
		Assert.NotNull(GameObject.Find("SkidMark(Clone)"));
	}

	[Fact]
	public void The_menu_turntable_turns_the_shown_car_half_a_degree_each_physics_step()
	{
		UnityHost.Load(1);
		// 0.2 seconds at half a degree per step turn the shown car 5 degrees, which implies ten
		// physics steps of 0.02 s.
		Play("wait 0.2");
		Near(Quaternion.Euler(0, 5, 0), GameObject.Find("FerrariEnzo").transform.rotation);
	}
}
