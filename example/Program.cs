// The start: plays the engine's part, stepping the wizard by lines of input.
using System;
using UnityEngine;
using XInputDotNetPure;

/// <summary>
/// Holds one wizard that Build creates and Step drives; both are static, so every caller, tests
/// included, shares the same level.
/// </summary>
public class Program {
	/// <summary>
	/// Set by Build and read by Step, so Step throws on a valid line if Build has not run first.
	/// </summary>
	public static WizControlCamXInputRigid wizard;
	
	public static void Main(string[] args) {
		Build(args.Length > 0 ? args[0] : "Player1");
		// Runs until ReadLine gives null at the end of input.
		for (string line; (line = Console.ReadLine()) != null;) {
			// Step answers null for a bad line, so the usage text is printed instead.
			Console.WriteLine(Step(line) ?? "usage: pad(1-4) steps leftX leftY rightX rightY leftTrigger rightTrigger [LB] [RB]");
		}
	}
	
	static GameObject Box(float x, float y, float z, float size) {
		GameObject g = new GameObject();
		g.transform.position = new Vector3(x, y, z);
		// The collider is centred on the object, so Box(0, -100, 0, 200) spans y -200 to 0 and
		// puts the ground's top at 0.
		g.AddComponent<BoxCollider>().size = new Vector3(size, size, size);
		return g;
	}
	
	// The ground's top at y = 0, a loose box ahead, a kinematic one to the left.
	public static void Build(string player = "Player1") {
		// Clears every object and resets the clock, so Build can run again for a fresh level.
		Application.LoadLevel(0);
		Box(0, -100, 0, 200);
		Box(0.5f, 1, 5, 2).AddComponent<Rigidbody>();
		Box(-6, 1, 1, 2).AddComponent<Rigidbody>().isKinematic = true;
		GameObject g = new GameObject();
		g.AddComponent<CharacterController>();
		g.AddComponent<AudioSource>();
		g.AddComponent<ParticleEmitter>();
		wizard = g.AddComponent<WizControlCamXInputRigid>();
		// A name that does not parse leaves playerNumber at its zero value.
		Enum.TryParse(player, out wizard.playerNumber);
		wizard.followTarget = new GameObject().transform;
		wizard.cam = new GameObject().AddComponent<Camera>();
		wizard.crosshairs = new GameObject().AddComponent<Renderer>().transform;
		wizard.projectile = new Rigidbody(); // a prefab, not in the level
		wizard.projectileFirepoint = new GameObject().AddComponent<AudioSource>().transform;
		wizard.fireballClip = new AudioClip();
		wizard.pushClip = new AudioClip {name = "push"};
		wizard.pullClip = new AudioClip {name = "pull"};
		// Runs Start on each component of g that has one, after every field above is set.
		g.SendMessage("Start");
	}
	
	// Null, changing nothing, for a bad line.
	public static string Step(string line) {
		string[] w = line.Split(' ');
		float[] n = new float[8];
		int k = 0;
		while (k < 8 && k < w.Length && float.TryParse(w[k], out n[k])) k++;
		// Needs eight numbers and a pad from 1 to 4, so "5 20 0 1 0 0 0 0" gives null.
		if (k < 8 || n[0] < 1 || n[0] > 4) return null;
		GamePadState s = new GamePadState();
		s.ThumbSticks.Left.X = n[2];
		s.ThumbSticks.Left.Y = n[3];
		s.ThumbSticks.Right.X = n[4];
		s.ThumbSticks.Right.Y = n[5];
		s.Triggers.Left = n[6];
		s.Triggers.Right = n[7];
		// IndexOf gives -1 when the word is absent, and a match within the first eight words would
		// already have failed the parse.
		if (Array.IndexOf(w, "LB") > 7) s.Buttons.LeftShoulder = ButtonState.Pressed;
		if (Array.IndexOf(w, "RB") > 7) s.Buttons.RightShoulder = ButtonState.Pressed;
		// Pad 1 maps to PlayerIndex.One, pad 4 to Four.
		GamePad.SetState((PlayerIndex)(n[0] - 1), s);
		// Each pass is one 0.02 s step; a fractional count rounds up, so 2.5 runs three steps, and
		// zero or less runs none.
		for (int i = 0; i < n[1]; i++) {
			// Keeps the firepoint at the wizard's position, standing in for a child transform.
			wizard.projectileFirepoint.position = wizard.transform.position; // as its child
			Time.timeSinceLevelLoad += Time.deltaTime;
			wizard.gameObject.SendMessage("FixedUpdate");
		}
		AudioSource a = wizard.projectileFirepoint.audio;
		// Objects are found in creation order, so bodies[0] is the loose box and the last entry is
		// the newest projectile, or the kinematic box when none exists.
		Rigidbody[] bodies = GameObject.FindObjectsOfType<Rigidbody>(); // loose box, kinematic box, projectiles
		return string.Format("{0} {1}, heading {2:F1} pitch {3:F1} fov {4:F1}, camera {5}, crosshair {6} {7}, projectiles {8} {9}, box {10}, emission {11:F0}, {12} {13:F2}",
			wizard.transform.position, wizard.GetComponent<CharacterController>().isGrounded ? "grounded" : "in the air",
			wizard.transform.eulerAngles.y, wizard.followTarget.eulerAngles.x, wizard.cam.fieldOfView, wizard.cam.transform.position,
			wizard.crosshairs.position, wizard.crosshairs.GetComponent<Renderer>().material.color,
			bodies.Length - 2, bodies[bodies.Length - 1].velocity, bodies[0].velocity,
			wizard.GetComponent<ParticleEmitter>().minEmission, a.clip ? a.clip.name : "silent", a.volume);
	}
}
