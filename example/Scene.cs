// The start. Unity loads the game's scene and runs it; no scene is written here, so this builds in
// code the objects that the scene would hold, runs one frame, then reads one command a line from
// standard input: the name of a button to click as the player taps it (then one frame runs), or
// "wait SECONDS". After each it prints the game state and what the player would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using Object = UnityEngine.Object;

public static class Scene
{
	public const int StageLayer = 8;

	public static void Main()
	{
		Build();
		Console.WriteLine(Show());
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.WriteLine(Command(line.Trim()));
	}

	public static string Command(string line)
	{
		if (line.StartsWith("wait "))
			Host.Run(float.Parse(line.Substring(5), CultureInfo.InvariantCulture));
		else if (!Object.FindObjectsOfType<Button>().Any(b => b.gameObject.name == line && Host.Click(b)))
			return "no button " + line + " to click";
		else
			Host.Frame();
		return Show();
	}

	public static string Show()
	{
		var lines = new List<string> { "state " + GameMgr.Instance.state };
		foreach (var t in Object.FindObjectsOfType<Text>())
			if (t.text != "") lines.Add("text " + t.gameObject.name + ": " + t.text);
		foreach (var i in Object.FindObjectsOfType<Image>())
			lines.Add("image " + i.gameObject.name + " fill " + i.fillAmount.ToString("0.00") + (i.color.Equals(Color.black) ? " black" : ""));
		foreach (var b in Object.FindObjectsOfType<Button>())
			lines.Add("button " + b.gameObject.name + (b.interactable ? "" : " (disabled)"));
		return string.Join(Environment.NewLine, lines);
	}

	public static void Build()
	{
		Host.Layer("PaintaableStage", StageLayer);
		Host.Load(() => {
			var cars = new List<ResouceData> {
				new ResouceData { PrefabName = "Kart", DispName = "Sumi Kart", Explain = "The first car.", GatyaPer = 0 },
				new ResouceData { PrefabName = "Buggy", DispName = "Ink Buggy", Explain = "Often drawn.", GatyaPer = 0.6f },
				new ResouceData { PrefabName = "Truck", DispName = "Paint Truck", Explain = "Rarely drawn.", GatyaPer = 0 },
			};
			foreach (var car in cars) {
				GameObject prefab = Car(car.PrefabName, new Color(1, 0, 0), 16);
				var wheels = Enumerable.Range(0, 4).Select(i => Add<WheelCollider>(Child(prefab, "Wheel"), "sidewaysFriction", new WheelFrictionCurve { extremumValue = 1 })).ToArray();
				Add<CarController>(prefab, "m_WheelColliders", wheels);
				Add<SumiSlipper>(prefab, "slipEffects", new[] { Child(prefab, "Slip").AddComponent<ParticleSystem>() });
				prefab.AddComponent<Player>();
				prefab.AddComponent<AudioSource>();
				Host.Asset(prefab, "Player/" + car.PrefabName);
				Host.Asset(new Sprite { name = car.PrefabName }, "PlayerTex/" + car.PrefabName);
			}
			GameObject enemy = Host.Asset(Car("Enemy", new Color(0, 1, 0), 10));
			enemy.AddComponent<CarAIControl>();
			var ai = Add<NavMeshAI>(enemy, "waypoint", Child(enemy, "Waypoint"));

			var managers = new GameObject("Managers");
			managers.AddComponent<GameMgr>();
			managers.AddComponent<InputMgr>();
			managers.AddComponent<SaveMgr>();
			managers.AddComponent<ScoreMgr>();
			managers.AddComponent<EffectMgr>();
			Add<ResourceMgr>(managers, "data", cars);
			Add<PaintMgr>(managers, "paintableAreaRoot", Arena(), "paintableAreaPrefab", Host.Asset(Arena()));
			Add<PlayerMgr>(managers, "spawnPos", Child(null, "SpawnPos", new Vector3(0, 0.5f, 0)), "enemyPrefab", ai,
				"gameEndCamera", Child(null, "EndCamera", new Vector3(0, 10, -12)).AddComponent<Camera>().gameObject);
			Add<SoundEffectMgr>(managers, "SoundClips", Enum.GetValues(typeof(SoundEffectMgr.SEType)).Cast<SoundEffectMgr.SEType>()
				.Select(t => new SoundEffectClip { type = t, audioClip = new AudioClip { name = t.ToString() } }).ToList());
			Add<BGMMgrEx>(new GameObject("BGM"), "clips", Enum.GetNames(typeof(BGMType)).Select(n => new AudioClip { name = n }).ToArray());
			foreach (var x in new[] { -5, 5 })
				Child(null, "EnemySpawnPos", new Vector3(x, 0.5f, 6)).tag = "EnemySpawnPos";
			var deadFloor = Child(null, "DeadFloor", new Vector3(0, -10, 0));
			Add<BoxCollider>(deadFloor, "isTrigger", true, "size", new Vector3(100, 2, 100));
			GameObject splash = Host.Asset(new GameObject("Splash"));
			splash.AddComponent<DestroyLater>();
			Add<DeadFloor>(deadFloor, "effectPrefab", splash);

			var canvas = new GameObject("Canvas");
			GameObject item = Host.Asset(new GameObject("Item"));
			GameObject title = Child(canvas, "TitlePanel");
			var titlePanel = Add<TitlePanel>(title, "itemRoot", Child(title, "Items"), "itemPrefab",
				Add<PlayerSelectItem>(item, "nameText", Text(item, "Name"), "explainText", Text(item, "Explain"), "thumb", Image(item, "Thumb")));
			Host.Set(titlePanel, "UpButton", Button(title, "Up", titlePanel.OnPressUp), "DownButton", Button(title, "Down", titlePanel.OnPressDown));
			Button(title, "FullScreen", titlePanel.OnPressFullScreen);
			Button(title, "Title", titlePanel.OnTapTitlePanel);

			GameObject game = Child(canvas, "GamePanel");
			var gamePanel = Add<GamePanel>(game, "fuelRemain", Image(game, "Fuel"));
			Button(game, "GiveUp", gamePanel.OnPressGiveUp);

			GameObject result = Child(canvas, "ResultPanel");
			var resultPanel = result.AddComponent<ResultPanel>();
			GameObject bar = Child(result, "ResultBar"), buttons = Child(result, "Buttons");
			Host.Set(resultPanel, "tweetText", "{0} painted {1} against {3}: {2}", "ResultBar", bar,
				"teamPercent", Text(bar, "TeamPercent"), "teamScoreText", Text(bar, "TeamScore"), "teamBar", Image(bar, "TeamBar"),
				"enemyPercent", Text(bar, "EnemyPercent"), "enemyScoreText", Text(bar, "EnemyScore"), "enemyBar", Image(bar, "EnemyBar"),
				"buttons", buttons, "win", Text(result, "Win", "You win!").gameObject, "lose", Text(result, "Lose", "You lose").gameObject,
				"gatyaBtn", Button(buttons, "Lottery", resultPanel.OnPressGatyaBtn), "remainPoints", Text(buttons, "Points"), "addPoints", Text(buttons, "Added"));
			Button(buttons, "Tweet", resultPanel.OnPressTweetButton);
			Button(result, "Result", resultPanel.OnTapResultPanel);

			GameObject present = Child(canvas, "PresentPanel"), box = Child(present, "Box");
			var clip = new AnimationClip { length = 2 };
			string[] events = { "ChargeSound", "OpenSound", "OnEndAnim" };
			for (int i = 0; i < events.Length; i++)
				clip.AddEvent(new AnimationEvent { functionName = events[i], time = 0.4f + i * 0.8f });
			var anim = box.AddComponent<Animation>();
			anim.AddClip(clip, "present");
			box.AddComponent<PresentAnim>();
			var presentPanel = Add<PresentPanel>(present, "anim", anim, "itemImage", Image(present, "DrawnCar"), "itemName", Text(present, "DrawnName"), "itemExpalin", Text(present, "DrawnExplain"));
			Host.Set(presentPanel, "tapDetect", Button(present, "Present", presentPanel.OnPressTapDetect).gameObject);
			canvas.AddComponent<GUIManagerEx>();
		});
		Host.Frame();
	}

	// A car prefab: a box that sprays ink of its colour under itself.
	static GameObject Car(string name, Color ink, float inkRadius)
	{
		var car = new GameObject(name);
		Add<BoxCollider>(car, "size", new Vector3(1, 1, 2));
		Add<SumiEmitter>(car, "emitPoint", Child(car, "EmitPoint", new Vector3(0, 0, -0.5f)), "Brush", new P3D_Brush { Color = ink, Size = inkRadius });
		return car;
	}

	// The paintable arena: 20 by 20 units, its top at y 0, with a clear 256 by 256 texture.
	static GameObject Arena()
	{
		var arena = new GameObject("Arena") { layer = StageLayer };
		Add<BoxCollider>(arena, "center", new Vector3(0, -0.5f, 0), "size", new Vector3(20, 1, 20));
		arena.AddComponent<Renderer>().material = new Material { mainTexture = new Texture2D(256, 256) };
		arena.AddComponent<P3D_Paintable>();
		return arena;
	}

	static GameObject Child(GameObject parent, string name, Vector3 position = default(Vector3))
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = position;
		return go;
	}

	static T Add<T>(GameObject go, params object[] fieldsAndValues) where T : Component
	{
		var c = go.AddComponent<T>();
		Host.Set(c, fieldsAndValues);
		return c;
	}

	static Text Text(GameObject parent, string name, string text = "")
	{
		return Add<Text>(Child(parent, name), "text", text);
	}

	static Image Image(GameObject parent, string name)
	{
		return Child(parent, name).AddComponent<Image>();
	}

	static Button Button(GameObject parent, string name, UnityAction onClick)
	{
		var button = Child(parent, name).AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}
}
