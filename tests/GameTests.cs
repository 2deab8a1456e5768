/*
 * Plays whole game situations on the example scene and checks cameras, umbrella, self-esteem,
 * person states and end texts against timed expectations. Each test begins with Scene.Load. Game
 * statics such as PlayerPawn.s_fSelfEsteem and PersonIA.s_iNbBroken are shared across tests, so
 * each count asserted relies on the state that a fresh load gives. Times are seconds of 0.02 s
 * frames: Play(1.1f) is 55 frames.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The game's jobs, played in the example's scene as the host plays it.
/// </summary>
public class GameTests {
	/// <summary>
	/// A snapshot of every person's state in scene order, taken anew on each read.
	/// </summary>
	static PersonIA.PersonState[] States { get { return System.Array.ConvertAll(Scene.s_persons, p => p.m_ePersonState); } }

	/// <summary>
	/// Space ends the intro, and folds the umbrella as it is pressed during play.
	/// </summary>
	static void StartGame() {
		// Space comes on the first frame, followed by 55 empty frames. The start test shows the
		// game starts between 0.9 and 1.1 s after the press, so this waits just past that point.
		Scene.Load();
		Engine.Frame(KeyCode.Space);
		Engine.Play(1.1f);
	}

	/// <summary>
	/// A person comes within reach, starts hoping, and is broken once it is out of reach.
	/// </summary>
	static void BreakAHeart() {
		var person = Scene.s_persons[0];
		// The person is placed two units from the player at the origin, near enough that it hopes
		// after one frame, as the hope test checks.
		person.transform.position = new Vector3(2, 0, 0);
		Engine.Frame();
		person.transform.position = new Vector3(20, 0, 0);
		Engine.Frame();
	}

	[Fact]
	public void IntroMovesTheCameraAndFadesTheBackground() {
		Scene.Load();
		var intro = Scene.s_intro;
		// The checkpoints come at 2, 3.5, 10.4 and 10.8 s of play and trace the intro's timeline:
		// first the camera at t1, then the background at m_mat1 with the titles swapping layers,
		// then both titles destroyed, and last the camera at t3 with the background at m_mat2.
		Engine.Play(2);
		Assert.Equal(intro.m_t1.position, intro.transform.position);
		Assert.Equal(8, intro.m_trueLove.layer);
		Engine.Play(1.5f);
		Assert.Equal(intro.m_mat1.color, intro.m_backg.material.color);
		Assert.Equal(0, intro.m_trueLove.layer);
		Assert.Equal(8, intro.m_only.layer);
		Engine.Play(6.9f);
		Assert.False(intro.m_trueLove);
		Assert.False(intro.m_only);
		Assert.Equal(8, intro.m_start.layer);
		Engine.Play(0.4f);
		Assert.Equal(intro.m_t3.position, intro.transform.position);
		Assert.Equal(intro.m_mat2.color, intro.m_backg.material.color);
		Assert.Equal(0, intro.m_start.layer);
	}

	[Fact]
	public void SpaceStartsTheGameASecondLater() {
		Scene.Load();
		var intro = Scene.s_intro;
		// Space on the first frame after the load is seen even though the intro has not finished,
		// and the Press Space title is gone after that one frame.
		Engine.Frame(KeyCode.Space);
		Assert.False(intro.m_start);
		// After 45 frames nothing has switched yet. After 10 more, the top camera is on, the intro
		// camera is destroyed and GameStarted is set.
		Engine.Play(0.9f);
		Assert.False(Scene.s_camTop.activeSelf);
		Assert.False(Manager.GameStarted);
		Engine.Play(0.2f);
		Assert.True(Scene.s_camTop.activeSelf);
		Assert.False(intro);
		Assert.True(Manager.GameStarted);
	}

	[Fact]
	public void SpaceFoldsAndDeploysTheUmbrella() {
		Scene.Load();
		var umbrella = Scene.s_pawn.m_gobjUmbrella.transform;
		var start = umbrella.position;
		// 0.6 s after Space, the umbrella has moved 0.5 on x and 0.12 on z and still counts as
		// deployed. By 0.9 s it is scaled to (0, 1.5, 0) and counts as folded. After the second
		// Space, the scale returns first, and the position returns by 0.8 s, when it counts as
		// deployed again.
		Engine.Frame(KeyCode.Space);
		Engine.Play(0.6f);
		Assert.Equal(new Vector3(start.x + 0.5f, start.y, start.z + 0.12f), umbrella.position);
		Assert.True(PlayerPawn.IsUmbrellaDeployed);
		Engine.Play(0.3f);
		Assert.Equal(new Vector3(0, 1.5f, 0), umbrella.localScale);
		Assert.False(PlayerPawn.IsUmbrellaDeployed);
		Engine.Frame(KeyCode.Space);
		Engine.Play(0.3f);
		Assert.Equal(new Vector3(1, 1, 1), umbrella.localScale);
		Assert.False(PlayerPawn.IsUmbrellaDeployed);
		Engine.Play(0.5f);
		Assert.Equal(start, umbrella.position);
		Assert.True(PlayerPawn.IsUmbrellaDeployed);
	}

	[Fact]
	public void DropsCutSelfEsteemDownToZero() {
		StartGame();
		var area = Scene.s_pawn.m_gobjEsteemArea;
		var color = area.renderer.material.color;
		var drop = Scene.s_drops[0].gameObject;
		// Two meetings on the same frame still take esteem only from 10 to 8. The four later hits,
		// 0.6 s apart, take 2 each and reach 0.
		Scene.Meet(Scene.s_player, drop);
		Scene.Meet(Scene.s_player, drop);
		Engine.Play(1.1f);
		Assert.Equal(8, PlayerPawn.s_fSelfEsteem);
		Assert.Equal(new Vector3(8, 0.1f, 8), area.transform.localScale);
		Assert.Equal(color - (Scene.s_pawn.m_matNormal.color - Scene.s_pawn.m_matDropHit.color), area.renderer.material.color);
		for (int i = 0; i < 4; i++) {
			Scene.Meet(Scene.s_player, drop);
			Engine.Play(0.6f);
		}
		Assert.Equal(0, PlayerPawn.s_fSelfEsteem);
		Assert.Equal(new Vector3(0, 0.1f, 0), area.transform.localScale);
		Engine.Play(0.5f);
		color = area.renderer.material.color;
		// Once esteem is at zero and the area has settled, a further hit leaves the area's colour
		// unchanged.
		Scene.Meet(Scene.s_player, drop);
		Engine.Play(1.1f);
		Assert.Equal(color, area.renderer.material.color);
	}

	[Fact]
	public void APersonMetUnderTheUmbrellaBecomesTheLover() {
		StartGame();
		// A drop hits first, so the assertions below show the lover bringing self-esteem back to
		// 10 and restoring the area's full scale and normal colour.
		Scene.Meet(Scene.s_player, Scene.s_drops[0].gameObject);
		// According to the umbrella test, the umbrella counts as deployed again 0.8 s after this
		// second press, so after a second of play the person is met under it.
		Engine.Frame(KeyCode.Space);
		Engine.Play(1);
		var person = Scene.s_persons[1];
		person.transform.position = new Vector3(1, 0, 0);
		Scene.Meet(Scene.s_player, person.gameObject);
		Engine.Play(1.1f);
		Assert.Equal(PersonIA.PersonState.InLove, person.m_ePersonState);
		Assert.Equal(Scene.s_persons[1].m_matLove.color, person.renderer.material.color);
		Assert.Equal(1, PersonIA.s_iNbRelation);
		Assert.Same(person, PlayerPawn.S_IALover);
		Assert.Equal(10, PlayerPawn.s_fSelfEsteem);
		var area = Scene.s_pawn.m_gobjEsteemArea;
		Assert.Equal(new Vector3(10, 0.1f, 10), area.transform.localScale);
		Assert.Equal(Scene.s_pawn.m_matNormal.color, area.renderer.material.color);
	}

	[Fact]
	public void PersonsHopeInReachAndBreakOutOfIt() {
		Scene.Load();
		var person = Scene.s_persons[0];
		person.transform.position = new Vector3(2, 0, 0);
		// After two frames, the state is Hoping and the person has already moved toward the player
		// at x 0.
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(PersonIA.PersonState.Hoping, person.m_ePersonState);
		Assert.True(person.transform.position.x < 2);
		person.transform.position = new Vector3(20, 0, 0);
		Engine.Play(1.1f);
		Assert.Equal(PersonIA.PersonState.Broken, person.m_ePersonState);
		Assert.Equal(person.m_matBroken.color, person.renderer.material.color);
		Assert.Equal(1, PersonIA.s_iNbBroken);

		var lover = Scene.s_persons[1];
		lover.transform.position = new Vector3(1, 0, 0);
		// The lover is met one unit away and Space is pressed. 0.8 s later that lover is broken
		// and S_IALover is cleared, which makes two broken hearts.
		Scene.Meet(Scene.s_player, lover.gameObject);
		Engine.Frame(KeyCode.Space);
		Engine.Play(0.8f);
		Assert.Equal(PersonIA.PersonState.Broken, lover.m_ePersonState);
		Assert.Null(PlayerPawn.S_IALover);
		Assert.Equal(2, PersonIA.s_iNbBroken);
	}

	[Fact]
	public void MeetingTheOneEndsTheGame() {
		Scene.Load();
		BreakAHeart();
		// Holding W for 10 frames gives the player some velocity, so the zero velocity checked
		// next shows that meeting the One stopped it.
		Engine.Play(0.2f, KeyCode.W);
		Scene.Meet(Scene.s_player, Scene.s_one);
		// This is checked straight after Meet, with no frame played: the end flag, the stop and
		// both texts are all set inside the trigger call. The text counts the 1 heart broken
		// above.
		Assert.True(Manager.GameEnd);
		Assert.Equal(Vector3.zero, Scene.s_player.GetComponent<Rigidbody>().velocity);
		Assert.Equal("What a love life! You've broken 1 hearts...", Scene.s_pawn.m_text.text);
		Assert.Equal(" And in the end you get only one but the only one true love.", Scene.s_pawn.m_text2.text);
		// The force field counts as gone only after a further frame, because Destroy takes effect
		// at the frame's end. Every person is broken by then.
		Engine.Frame();
		Assert.False(Scene.s_forceField);
		Assert.All(States, s => Assert.Equal(PersonIA.PersonState.Broken, s));
	}

	[Fact]
	public void SpaceAfterTheEndPlaysANewRound() {
		Scene.Load();
		BreakAHeart();
		Scene.Meet(Scene.s_player, Scene.s_one);
		// Space after the end, then one frame holding W: the player moving again, zero broken
		// hearts, Normal states and a deployed umbrella all show that a new round is running. The
		// handles are read through Scene afresh after these frames.
		Engine.Frame(KeyCode.Space);
		Engine.Frame(KeyCode.W);
		Assert.NotEqual(Vector3.zero, Scene.s_player.GetComponent<Rigidbody>().velocity);
		Assert.Equal(0, PersonIA.s_iNbBroken);
		Assert.All(States, s => Assert.Equal(PersonIA.PersonState.Normal, s));
		Assert.True(PlayerPawn.IsUmbrellaDeployed);
	}
}
