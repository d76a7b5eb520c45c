// The start: plays the Unity player's part and no more. It loads the scene as the Unity scene holds it,
// runs the frames on the input typed on standard input, one line a frame, and prints what the screen shows.
using UnityEngine;
using Object = UnityEngine.Object;

// Builds the scene once, then reads standard input line by line until it ends, advancing the scene
// for each line and writing one summary of the screen. Scene's constructor builds the object tree
// under App. Play turns a line into a frame count and input words and runs Frame that many times.
// Frame loads those words into Input, broadcasts Start once and then Update and LateUpdate down
// from App, and then steps the runner's physics by hand. The scene lives in the static
// Object.world list and reads the static Input, so only one Scene can run at a time.
Scene scene = new Scene();
for(string line; (line = Console.ReadLine()) != null;)
	Console.WriteLine(scene.Play(line));

public class Scene {
	/// <summary>
	/// Gordao counts as seen while it is more than 0 and less than 30 units ahead of the camera
	/// along x. The camera sits at runner x − 5 and Gordao at x 40, so ahead is 45 − runner x,
	/// which holds for runner x between 15 and 45.
	/// </summary>
	const float cameraView = 30.0f;
	public readonly GameObject app, runner, camera, gordao, platform;
	readonly Renderer gordaoRenderer;
	/// <summary>
	/// started lets Start be broadcast on the first frame only. grounded holds the last frame's
	/// platform contact, so the collision messages go out only when that contact changes.
	/// </summary>
	bool started, grounded;

	public Scene(){
		// The world list is static and outlives any one Scene, so each new Scene empties it first.
		Object.world.Clear();
		app = new GameObject("App");
		AppScript appScript = app.AddComponent<AppScript>();
		appScript.gameStartTexture = new Texture2D();
		appScript.gameOverTexture = new Texture2D();
		appScript.gameWinTexture = new Texture2D();

		// The runner sits under App so that App's broadcasts reach it, and the camera sits under
		// the runner so that its position follows the runner's.
		runner = Child("Runner", app, new Vector3(0, 0, 0));
		CharacterScript character = runner.AddComponent<CharacterScript>();
		character.jump = 30;
		character.velocity = 10;
		character.lanes = new Vector3(2, 0, -2);
		character.changeLaneFactor = 0.5f;
		character.timeGameStart = 1;
		character.initialPosition = new Vector3(0, 0, 0);

		camera = Child("Main Camera", runner, new Vector3(-5, 3, 0));
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();

		gordao = Child("Gordao", app, new Vector3(40, 0, 4));
		gordao.AddComponent<GordaoScript>().timeToPlay = 1;
		// Only this renderer's isVisible is set each frame, by Frame.
		gordaoRenderer = Child("GordaoMesh", gordao, new Vector3(0, 0, 0)).AddComponent<SkinnedMeshRenderer>();

		// The platform has no parent, so broadcasts never reach it. It only serves as the other
		// object in the ground collisions.
		platform = new GameObject("Platform");
	}

	static GameObject Child(string name, GameObject parent, Vector3 localPosition){
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = localPosition;
		return child;
	}

	public string Play(string line){
		// Each space-separated word is split on '=', so "Horizontal=1" becomes ["Horizontal", "1"]
		// and "Jump" becomes ["Jump"].
		List<string[]> words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(w => w.Split('=')).ToList();
		int frames;
		// A leading integer is the frame count and the rest applies to each of those frames. "10
		// Horizontal=1" runs 10 frames with that axis, an empty line runs one frame with no input,
		// and "0" runs none and only reports.
		if(words.Count > 0 && int.TryParse(words[0][0], out frames)) words.RemoveAt(0);
		else frames = 1;
		for(int i = 0; i < frames; i++) Frame(words);
		Vector3 p = runner.transform.position;
		// The result lists active GUITexture object names, then GUIText texts with line breaks as
		// spaces, then the runner's position and true Animator flags, then Gordao's, for example
		// "Tempo: 1 Distancia: 0 | runner 0.00 0.00 -2.00 gameStart | gordao".
		return string.Join(" | ", Object.FindObjectsOfType<GUITexture>().Select(t => t.gameObject.name)
			.Concat(Object.FindObjectsOfType<GUIText>().Select(t => t.text.Replace('\n', ' ').Trim()))
			.Append($"runner {p.x:F2} {p.y:F2} {p.z:F2}{Shown(runner)}").Append("gordao" + Shown(gordao)));
	}

	/// <summary>
	/// The object must carry an Animator. The flags set true are listed in the dictionary's order.
	/// </summary>
	static string Shown(GameObject o) =>
		string.Concat(o.GetComponent<Animator>().bools.Where(b => b.Value).Select(b => " " + b.Key));

	void Frame(List<string[]> words){
		// Input is rebuilt for every frame from the same words, so "10 Jump" holds Jump down on
		// all ten frames.
		Input.buttonsDown.Clear();
		Input.axes.Clear();
		foreach(string[] word in words)
			if(word.Length == 1) Input.buttonsDown.Add(word[0]);
			else if(float.TryParse(word[1], out float axis)) Input.axes[word[0]] = axis;

		float ahead = gordao.transform.position.x - camera.transform.position.x;
		// Visibility is set before the broadcasts so the scripts' Update sees this frame's value.
		gordaoRenderer.isVisible = ahead > 0 && ahead < cameraView;
		if(!started) app.BroadcastMessage("Start");
		started = true;
		app.BroadcastMessage("Update");
		app.BroadcastMessage("LateUpdate");

		// the physics step: what the runner runs into, gravity, the flat platform at y = 0
		Rigidbody body = runner.rigidbody;
		// Each hit or enter word makes a new object named and tagged with its value, on every
		// frame of the line. An enter word sends a trigger with a BoxCollider, and a hit word
		// first zeroes the runner's velocity.
		foreach(string[] word in words.Where(w => w[0] == "hit" || w[0] == "enter")){
			GameObject other = new GameObject(word[1]) { tag = word[1] };
			if(word[0] == "enter") runner.SendMessage("OnTriggerEnter", other.AddComponent<BoxCollider>());
			else {
				body.velocity = new Vector3(0, 0, 0);
				runner.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
			}
		}
		// This is an Euler step with deltaTime 0.02. Gravity takes 0.1962 off the vertical
		// velocity each frame, and the position moves by the new velocity.
		body.velocity = body.velocity + Physics.gravity * Time.deltaTime;
		Vector3 position = runner.transform.position + body.velocity * Time.deltaTime;
		bool onPlatform = position.y <= 0;
		// At or below y 0 the runner is put back on the platform and loses its vertical speed.
		if(onPlatform) position.y = body.velocity.y = 0;
		runner.transform.position = position;
		// On the first frame grounded is false, so the runner receives OnCollisionEnter with the
		// platform at once.
		if(onPlatform != grounded) runner.SendMessage(onPlatform ? "OnCollisionEnter" : "OnCollisionExit", new Collision { gameObject = platform });
		grounded = onPlatform;
	}
}
