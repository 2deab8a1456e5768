/*
 * Checks the reusable scripts and the player's movement, one behaviour per test, on a freshly
 * loaded example scene. Most tests play one frame first so that every script has run Start before
 * positions are set by hand. The expected vectors are derived from the 0.02 s frame and the
 * scene's inspector values. The triangulation test needs no scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in and the game's statics are shared: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The reusable scripts and the player's movement, run in the example's scene.
/// </summary>
public class ScriptTests {
	Transform Player { get { return Scene.s_player.transform; } }

	[Fact]
	public void KeysPushThePlayerAlongWorldAxesUntilTheEnd() {
		Scene.Load();
		var body = Scene.s_player.GetComponent<Rigidbody>();
		// With a speed of 20, velocity becomes (1, 0, 1) * 20 * 0.02 = (0.4, 0, 0.4). The same
		// frame's physics step, which follows FixedUpdate, has already moved the player by 0.4 *
		// 0.02 = 0.008 on x and z.
		Engine.Frame(KeyCode.W, KeyCode.D);
		var speed = Scene.s_player.GetComponent<PlayerController>().m_speed;
		Assert.Equal(new Vector3(1, 0, 1) * speed * Time.deltaTime, body.velocity);
		Assert.Equal(body.velocity * Time.deltaTime, Player.position);
		// S and A cancel the earlier push exactly. Once GameEnd is set, a held W adds nothing.
		Engine.Frame(KeyCode.S, KeyCode.A);
		Assert.Equal(Vector3.zero, body.velocity);
		Manager.GameEnd = true;
		Engine.Frame(KeyCode.W);
		Assert.Equal(Vector3.zero, body.velocity);
	}

	[Fact]
	public void ForceFieldPushesThePlayerAndFiveTimesAPersonAway() {
		Scene.Load();
		Engine.Frame();
		var field = Scene.s_forceField;
		var person = Scene.s_persons[0];
		// The expected push is the offset from the field to the player times the force of 2. Added
		// as a Force on mass 1, it changes velocity by that times 0.02 at once, with no frame
		// needed. A person gets five times as much.
		var away = (Player.position - field.transform.position) * field.m_fConstantForce;
		field.gameObject.SendMessage("OnTriggerStay", Scene.s_player.GetComponent<Collider>());
		field.gameObject.SendMessage("OnTriggerStay", person.GetComponent<Collider>());
		Assert.Equal(away * Time.deltaTime, Scene.s_player.GetComponent<Rigidbody>().velocity);
		Assert.Equal((person.transform.position - field.transform.position) * field.m_fConstantForce * 5 * Time.deltaTime, person.rigidbody.velocity);
	}

	[Fact]
	public void DropsStartLowerAndRespawnOnFloorOrUmbrella() {
		Scene.Load();
		var drop = Scene.s_drops[0].transform;
		var placed = drop.position;
		// The first frame lowers the drop to a random height up to 10 below where it was placed,
		// keeping x and z. That height is the respawn height checked below.
		Engine.Frame();
		var start = drop.position;
		Assert.InRange(start.y, placed.y - 10, placed.y);
		Assert.Equal(new Vector2(placed.x, placed.z), new Vector2(start.x, start.z));
		foreach (var other in new[] { Scene.s_floor, Scene.s_pawn.m_gobjUmbrella }) {
			// A falling velocity is set first, so the zero checked after the meeting shows that
			// the respawn also stops the drop.
			drop.rigidbody.velocity = new Vector3(0, -5, 0);
			Engine.Frame();
			Scene.Meet(drop.gameObject, other);
			Assert.Equal(start.y, drop.position.y);
			// A respawn lands up to 1 below the start on x and up to 2 below it on z.
			Assert.InRange(drop.position.x, start.x - 1, start.x);
			Assert.InRange(drop.position.z, start.z - 2, start.z);
			Assert.Equal(Vector3.zero, drop.rigidbody.velocity);
		}
		drop.rigidbody.velocity = new Vector3(0, -5, 0);
		// Meeting the player neither respawns the drop nor stops it.
		Scene.Meet(drop.gameObject, Scene.s_player);
		Assert.Equal(new Vector3(0, -5, 0), drop.rigidbody.velocity);
	}

	[Fact]
	public void TopCameraFollowsThePlayerAtItsOwnHeight() {
		Scene.Load();
		Scene.s_camTop.SetActive(true);
		Player.position = new Vector3(3, 1, 4);
		// After one frame the camera takes the player's x and z and keeps its own height of 15.
		Engine.Frame();
		Assert.Equal(new Vector3(3, 15, 4), Scene.s_camTop.transform.position);
	}

	[Fact]
	public void ClampHoldsThePlayerOnItsAxisUntilTheEnd() {
		Scene.Load();
		Engine.Frame();
		Player.position = new Vector3(30, 1, 30);
		Engine.Frame();
		Assert.Equal(new Vector3(20, 1, 30), Player.position);
		// With GameEnd set, the same out-of-range move is left as it is.
		Manager.GameEnd = true;
		Player.position = new Vector3(30, 1, 30);
		Engine.Frame();
		Assert.Equal(30, Player.position.x);
	}

	[Fact]
	public void MouseLookTurnsByItsAxesAndClampsPitch() {
		Scene.Load();
		var look = Scene.s_camTop.GetComponent<MouseLook>();
		// The Rigidbody is added before the first frame so that Start finds it, which is how
		// freezeRotation gets set.
		var body = Scene.s_camTop.AddComponent<Rigidbody>();
		Scene.s_camTop.SetActive(true);
		Engine.s_mouse = new Vector2(1, 2);
		Engine.Frame();
		Assert.True(body.freezeRotation);
		// One frame with the mouse at (1, 2) gives yaw 1 * 15 = 15 and pitch -2 * 15 = -30, which
		// the Transform stores as 330.
		Assert.Equal(new Vector3(330, 15, 0), look.transform.localEulerAngles);
		Engine.Play(0.04f);
		// Two more frames bring yaw to 45. Pitch would reach -90 but is held at -60, stored as
		// 300.
		Assert.Equal(new Vector3(300, 45, 0), look.transform.localEulerAngles);
		look.axes = MouseLook.RotationAxes.MouseX;
		Engine.Frame();
		// With MouseX alone, only yaw moves, to 60.
		Assert.Equal(new Vector3(300, 60, 0), look.transform.localEulerAngles);
		look.axes = MouseLook.RotationAxes.MouseY;
		Engine.s_mouse = new Vector2(1, -3);
		Engine.Frame();
		// With MouseY alone and y at -3, pitch goes from -60 + 45 to -15, stored as 345, while yaw
		// stays at 60.
		Assert.Equal(new Vector3(345, 60, 0), look.transform.localEulerAngles);
		// The mouse axes are static and stay held into later tests, so they are reset here.
		Engine.s_mouse = new Vector2(0, 0);
	}

	[Fact]
	public void FallWarningShowsThenPutsThePlayerBack() {
		Scene.Load();
		Engine.Frame();
		var start = Player.position;
		Player.position = new Vector3(1, -5, 1);
		Engine.Frame();
		// At y -5 the warning shows. At -40 it clears and the player is put back where it stood
		// after the first frame.
		Assert.Equal("Uh oh!", Scene.s_fallWarning.guiText.text);
		Player.position = new Vector3(1, -40, 1);
		Engine.Frame();
		Assert.Equal("", Scene.s_fallWarning.guiText.text);
		Assert.Equal(start, Player.position);
	}

	[Fact]
	public void TriangulateClipsEarsOfEitherWinding() {
		var shape = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(2, 0, 0), new Vector3(2, 1, 0), new Vector3(1, 1, 0), new Vector3(1, 2, 0), new Vector3(0, 2, 0) };
		var reversed = new List<Vector3>(shape);
		reversed.Reverse();
		foreach (var polygon in new[] { shape, reversed }) {
			var indices = Triangulate.Points(polygon);
			// An n-gon gives n - 2 triangles of 3 indices each, which is 12 for these 6 corners.
			Assert.Equal(3 * (polygon.Count - 2), indices.Length);
			float area = 0;
			for (int i = 0; i < indices.Length; i += 3) {
				Vector3 a = polygon[indices[i]], b = polygon[indices[i + 1]], c = polygon[indices[i + 2]];
				// Each triangle's signed area comes from the 2D cross product of x and y. The
				// summed magnitude must equal the L's area of 3.
				area += ((b.x - a.x) * (c.y - a.y) - (b.y - a.y) * (c.x - a.x)) / 2;
			}
			Assert.Equal(3, System.Math.Abs(area));
		}
		// Two points make no polygon, so the result is an empty index array.
		Assert.Empty(Triangulate.Points(new List<Vector3> { Vector3.zero, Vector3.forward }));
	}
}
