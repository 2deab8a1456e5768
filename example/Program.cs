/*
 * Plays level 0 through a scripted session and prints the state after each stretch of play. Each
 * Step plays frames with the given keys held, then reports cameras, game flags, player, umbrella,
 * self-esteem, person states and end texts. A lone Engine.Frame with Space sits between Steps, so
 * that each press registers once. The run ends with a triangulation that needs no scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: loads level 0, plays it with scripted input and the trigger messages that the
/// physics would send, and prints what changed after each step.
/// </summary>
public static class Program {
	public static void Main() {
		Scene.Load();
		Step("Intro played", 10.6f);
		// A single frame with Space, followed by Step frames holding no keys, makes the press
		// count once: GetKeyDown needs the key to be absent on the frame before.
		Engine.Frame(KeyCode.Space);
		Step("Space: the game starts, the umbrella folds", 1.1f);
		Step("W and D held", 0.5f, KeyCode.W, KeyCode.D);
		Step("S and A held", 0.5f, KeyCode.S, KeyCode.A);
		Scene.Meet(Scene.s_player, Scene.s_drops[0].gameObject);
		Step("A drop hits", 1.1f);
		Engine.Frame(KeyCode.Space);
		Step("Space: the umbrella deploys", 0.8f);
		var person = Scene.s_persons[1];
		// The person is moved one unit to the player's right before the meeting is sent, as the
		// lover test also does.
		person.transform.position = Scene.s_player.transform.position + new Vector3(1, 0, 0);
		Scene.Meet(Scene.s_player, person.gameObject);
		Step("A person meets the player", 1.1f);
		Engine.Frame(KeyCode.Space);
		Step("Space: the umbrella folds, the lover leaves", 1.1f);
		// The force field reacts to OnTriggerStay, which nothing sends on its own here, so it is
		// sent once by hand with the player's collider.
		Scene.s_forceField.gameObject.SendMessage("OnTriggerStay", Scene.s_player.GetComponent<Collider>());
		Step("The force field pushes the player", 0.1f);
		Scene.Meet(Scene.s_player, Scene.s_one);
		Step("The player meets the One", 0.1f);
		Engine.Frame(KeyCode.Space);
		Step("Space: a new round", 0.1f);

		// An L shape: a 2 by 2 square with its 1 by 1 top-right corner cut away, of area 3. Six
		// corners should give 6 - 2 = 4 triangles, or 12 indices.
		var polygon = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(2, 0, 0), new Vector3(2, 1, 0), new Vector3(1, 1, 0), new Vector3(1, 2, 0), new Vector3(0, 2, 0) };
		Console.WriteLine("Triangles of an L-shaped polygon: " + string.Join(" ", Triangulate.Points(polygon)));
	}

	/// <summary>
	/// The frames are played first and the report follows, so each printout shows the state at the
	/// end of that stretch, with the keys held on every frame of it.
	/// </summary>
	static void Step(string what, float seconds, params KeyCode[] keys) {
		Engine.Play(seconds, keys);
		Console.WriteLine("== " + what);
		// The intro camera is destroyed once the game starts, so its implicit bool test turns
		// false and the top camera's position is printed instead.
		Console.WriteLine("camera " + (Scene.s_intro ? "intro at " + Scene.s_intro.transform.position : "top at " + Scene.s_camTop.transform.position)
		                  + ", game started " + Manager.GameStarted + ", ended " + Manager.GameEnd);
		var umbrella = Scene.s_pawn.m_gobjUmbrella.transform;
		Console.WriteLine("player at " + Scene.s_player.transform.position + ", umbrella deployed " + PlayerPawn.IsUmbrellaDeployed
		                  + " at " + umbrella.position + " scaled " + umbrella.localScale);
		Console.WriteLine("self-esteem " + PlayerPawn.s_fSelfEsteem + ", esteem area " + Scene.s_pawn.m_gobjEsteemArea.transform.localScale
		                  + " " + Scene.s_pawn.m_gobjEsteemArea.renderer.material.color);
		Console.WriteLine("persons " + string.Join(", ", Scene.s_persons.Select(p => p.m_ePersonState)) + ", broken hearts " + PersonIA.s_iNbBroken);
		Console.WriteLine("texts: " + Scene.s_pawn.m_text.text + Scene.s_pawn.m_text2.text);
	}
}
