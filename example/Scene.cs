/*
 * Builds the level-0 objects that the game scripts reach by tag or reference, fills in each
 * script's inspector fields, and keeps handles in static fields for the host and the tests. Load
 * registers Build with the engine and queues level 0. The frame it then plays runs Build at its
 * end. Any later load of level 0 runs Build again and replaces every handle with the new objects.
 * Meet sends OnTriggerEnter in both directions, and each side receives the other's collider.
 */
using UnityEngine;

/// <summary>
/// Level 0 built in code, as Unity would load it from the scene: every object that the scripts look
/// up, with its names, tags and inspector values.
/// </summary>
public static class Scene {
	/// <summary>
	/// These handles are reassigned by every Build, so callers read them again after a level load
	/// rather than keep the old ones.
	/// </summary>
	public static CamSequenceStart s_intro;
	public static GameObject s_camTop;
	public static GameObject s_player;
	public static PlayerPawn s_pawn;
	public static TriggerConstantForce s_forceField;
	public static PersonIA[] s_persons;
	public static GameObject s_one;
	public static Drop[] s_drops;
	public static GameObject s_floor;
	public static failscript s_fallWarning;

	/// <summary>
	/// Registers level 0 and loads it: the objects stand at the end of the frame played here, and
	/// their scripts start with the next one.
	/// </summary>
	public static void Load() {
		// The builder is registered before the load so that the frame below finds it when it
		// handles the queued load.
		Engine.s_levels[0] = Build;
		Application.LoadLevel(0);
		Engine.Frame();
	}

	/// <summary>
	/// What the physics sends when two objects meet.
	/// </summary>
	public static void Meet(GameObject a, GameObject b) {
		// If an object has no Collider, the other side receives null, because GetComponent returns
		// null for a missing component.
		a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
		b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
	}

	static void Build() {
		// The intro camera starts active and carries the sequence. Its targets t1 to t3 step down
		// to height 15, which is the top camera's height, and the intro test expects the camera to
		// end at t3.
		var cam = Make("Intro Camera", "MainCamera", new Vector3(0, 30, -40));
		cam.AddComponent<Camera>();
		s_intro = cam.AddComponent<CamSequenceStart>();
		s_intro.m_t1 = Make("t1", "Untagged", new Vector3(0, 25, -30)).transform;
		s_intro.m_t2 = Make("t2", "Untagged", new Vector3(0, 20, -10)).transform;
		s_intro.m_t3 = Make("t3", "Untagged", new Vector3(0, 15, 0)).transform;
		s_intro.m_backg = Make("Background", "Untagged", new Vector3(0, 0, 60)).AddComponent<Renderer>();
		s_intro.m_backg.material.color = new Color(0, 0, 0);
		// The background starts black, and the intro test expects it to reach m_mat1's colour
		// first and m_mat2's colour later.
		s_intro.m_mat1 = Mat(0.2f, 0.2f, 0.5f);
		s_intro.m_mat2 = Mat(0.5f, 0.6f, 0.8f);
		// The intro test checks each title's layer as it switches between 8 and 0, so these
		// starting layers are part of its timeline.
		s_intro.m_trueLove = Title("True Love", 8);
		s_intro.m_only = Title("Only One", 0);
		s_intro.m_start = Title("Press Space", 8);

		s_camTop = Make("Top Camera", "Untagged", new Vector3(0, 15, 0));
		s_camTop.AddComponent<Camera>();
		s_camTop.AddComponent<FollowPlayer>();
		s_camTop.AddComponent<MouseLook>();
		// The top camera starts inactive, so its FollowPlayer and MouseLook get no Start and no
		// updates until the object is switched on. The engine runs scripts on active objects only.
		s_camTop.SetActive(false);
		s_intro.camTop = s_camTop;

		// The Rigidbody lets each frame's physics step move the player by its velocity. With a
		// speed of 20, one frame holding W and D gives (1, 0, 1) * 20 * 0.02 = (0.4, 0, 0.4).
		s_player = Make("Body", "Player", Vector3.zero);
		s_player.AddComponent<Rigidbody>();
		s_player.AddComponent<Collider>();
		s_player.AddComponent<PlayerController>().m_speed = 20;
		s_pawn = s_player.AddComponent<PlayerPawn>();
		// x is kept within -20 to 20. The clamp test moves the player to x 30 and expects 20 after
		// one frame, with y and z left alone.
		var clamp = s_player.AddComponent<ClampTranslationOnAxis>();
		clamp.m_axis = ClampTranslationOnAxis.ConstraintAxis.X;
		clamp.min = -20;
		clamp.max = 20;

		s_one = Make("One", "One", new Vector3(0, 0, 40));
		s_one.AddComponent<Collider>();
		// The field sits on the One, 40 units ahead on z, so its push is measured from there.
		var field = Make("Force Field", "Untagged", s_one.transform.position);
		field.AddComponent<Collider>();
		s_forceField = field.AddComponent<TriggerConstantForce>();
		s_forceField.m_fConstantForce = 2;

		s_pawn.m_forceField = s_forceField;
		// A self-esteem of 10 over 5 cuts gives steps of 2. The drop test expects 8 after its
		// first hits and 0 after four more.
		s_pawn.m_fMaxSelfEsteem = 10;
		s_pawn.m_fNbDropCuts = 5;
		s_pawn.m_fDropSpacing = 0.5f;
		s_pawn.m_fDeploySpeed = 0.5f;
		s_pawn.m_matNormal = Mat(0.2f, 0.8f, 0.2f);
		s_pawn.m_matDropHit = Mat(0.6f, 0.2f, 0.2f);
		s_pawn.m_matTrueLove = Mat(1, 0.4f, 0.7f);
		s_pawn.m_gobjEsteemArea = Make("Esteem Area", "Untagged", Vector3.zero);
		// The area starts at the full esteem of 10 on x and z. The tests expect this scale to
		// equal the self-esteem on both axes.
		s_pawn.m_gobjEsteemArea.transform.localScale = new Vector3(10, 0.1f, 10);
		s_pawn.m_gobjEsteemArea.AddComponent<Renderer>().material.color = s_pawn.m_matNormal.color;
		// A drop that meets the Umbrella-tagged object respawns just as it does on the floor,
		// according to the drop test.
		s_pawn.m_gobjUmbrella = Make("Umbrella", "Umbrella", new Vector3(0, 2, 0));
		s_pawn.m_gobjUmbrella.AddComponent<Collider>();
		s_pawn.m_text = Make("End Text", "Untagged", Vector3.zero).AddComponent<TextMesh>();
		s_pawn.m_text2 = Make("End Text 2", "Untagged", Vector3.zero).AddComponent<TextMesh>();

		s_persons = new PersonIA[3];
		for (int i = 0; i < s_persons.Length; i++) {
			// Persons stand at x -10, 0 and 10 (10 * i - 10), 8 units ahead, and tests move one
			// next to the player when it is needed.
			var person = Make("Person", "Person", new Vector3(10 * i - 10, 0, 8));
			person.AddComponent<Rigidbody>();
			person.AddComponent<Collider>();
			s_persons[i] = person.AddComponent<PersonIA>();
			// The person's own Renderer is the only entry, so person.renderer in the tests reads
			// the material that the script colours.
			s_persons[i].m_renderChilds = new Renderer[] { person.AddComponent<Renderer>() };
			s_persons[i].m_renderChilds[0].material.color = new Color(1, 1, 1);
			s_persons[i].m_speed = 2;
			s_persons[i].m_matBroken = Mat(0.3f, 0.3f, 0.3f);
			s_persons[i].m_matLove = Mat(1, 0.3f, 0.5f);
		}

		s_drops = new Drop[3];
		for (int i = 0; i < s_drops.Length; i++) {
			// Drops are placed at x -3, 0 and 3, at height 20.
			var drop = Make("Drop", "Drop", new Vector3(3 * i - 3, 20, 3));
			drop.AddComponent<Rigidbody>();
			drop.AddComponent<Collider>();
			s_drops[i] = drop.AddComponent<Drop>();
		}
		s_floor = Make("Floor", "Floor", new Vector3(0, -1, 0));
		s_floor.AddComponent<Collider>();

		var warning = Make("Fall Warning", "Untagged", Vector3.zero);
		warning.AddComponent<GUIText>();
		// The warning watches the player's transform.
		s_fallWarning = warning.AddComponent<failscript>();
		s_fallWarning.customer = s_player.transform;
		// The Manager is made last, and the engine runs scripts in the order their objects were
		// made, so its scripts run after all the others in each frame.
		Make("Manager", "Untagged", Vector3.zero).AddComponent<Manager>();
	}

	static GameObject Make(string name, string tag, Vector3 position) {
		var gameObject = new GameObject(name);
		gameObject.tag = tag;
		gameObject.transform.position = position;
		return gameObject;
	}

	static GameObject Title(string text, int layer) {
		var title = Make(text, "Untagged", Vector3.zero);
		title.layer = layer;
		title.AddComponent<TextMesh>().text = text;
		return title;
	}

	/// <summary>
	/// Alpha keeps the Color default of 1.
	/// </summary>
	static Material Mat(float r, float g, float b) {
		var material = new Material();
		material.color = new Color(r, g, b);
		return material;
	}
}
