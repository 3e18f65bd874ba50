/*
 * These xUnit tests each build one game component in a fresh scene and check what it does. Make
 * and Host.Load create the component, and Host.Set fills its fields by name. Host then drives
 * frames, time, keys, the mouse and axes, and each test checks log output, transforms, activity,
 * pixels or rigidbodies. Menu, PageA and PageB exist only to give the sub-panel test concrete
 * types.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GameTests;
using Object = UnityEngine.Object;

public class Menu : GUIPanelSubPanelContainer<SubPanelBase> { }
public class PageA : SubPanelBase { }
/// <summary>
/// Records the parent-close callback so the sub-panel test can check that gui.Close&lt;Menu&gt;
/// reached it.
/// </summary>
public class PageB : SubPanelBase {
	public bool parentClosed;
	public override void OnCloseParentPanel() { parentClosed = true; }
}

// The game's parts that its scene does not show on its own, each in a scene of its own.
public class PartsTests
{
	/// <summary>
	/// xUnit creates a new instance for every test method, so the host is cleared before each test.
	/// </summary>
	public PartsTests()
	{
		Host.Clear();
	}

	/// <summary>
	/// The arguments alternate between field names and values for Host.Set. c is assigned inside
	/// the lambda, so the method returns the component created there once Host.Load has run it.
	/// </summary>
	static T Make<T>(params object[] fieldsAndValues) where T : Component
	{
		T c = null;
		Host.Load(() => Host.Set(c = new GameObject(typeof(T).Name).AddComponent<T>(), fieldsAndValues));
		return c;
	}

	[Fact]
	public void SoundsPlayOncePerThreeFramesUnlessOfHigherPriority()
	{
		var sound = Make<SoundEffectMgr>("SoundClips", new List<SoundEffectClip> {
			new SoundEffectClip { type = SoundEffectMgr.SEType.Low_Fuel, audioClip = new AudioClip { name = "low" } },
			new SoundEffectClip { type = SoundEffectMgr.SEType.BOM, audioClip = new AudioClip { name = "bom" }, priority = 2 },
		});
		string output = Output(() => {
			sound.Set(SoundEffectMgr.SEType.Low_Fuel);
			sound.Set(SoundEffectMgr.SEType.Low_Fuel);
			sound.Set(SoundEffectMgr.SEType.BOM);
			sound.Set(SoundEffectMgr.SEType.Low_Fuel);
			Host.Run(0.1f);
			sound.Set(SoundEffectMgr.SEType.Low_Fuel);
			sound.Set(SoundEffectMgr.SEType.PIPIPI);
		});
		// The fourth space-separated word of each "one shot" line is the clip name. The first
		// Low_Fuel plays and the second is dropped. BOM plays anyway because its priority is 2.
		// The third Low_Fuel is dropped, and after 0.1 s Low_Fuel plays again.
		Assert.Equal(new[] { "low", "bom", "low" }, output.Split('\n').Where(l => l.Contains("one shot")).Select(l => l.Split(' ')[3]));
		// PIPIPI has no clip in the list, so it is logged as not found instead of playing.
		Assert.Contains("Not Found Sound : PIPIPI", output);
		sound.SetVolumeOnOff(false);
		Assert.Equal(0f, sound.GetComponent<AudioSource>().volume);
		sound.SetVolumeOnOff(true);
		Assert.Equal(0.8f, sound.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void FayaSetsTheSpecialTrackAndRemovesItself()
	{
		// The clips are ordered title, game, over, clear, special, and the assert expects the last
		// one to loop.
		var music = Make<BGMMgrEx>("clips", new[] { "title", "game", "over", "clear", "special" }.Select(n => new AudioClip { name = n }).ToArray());
		var faya = music.gameObject.AddComponent<Faya>();
		Assert.Contains("play special, looping", Output(() => Host.Frame()));
		// Unity's overloaded == makes a destroyed object equal null, so this checks that Faya
		// destroyed itself but left the music object alone.
		Assert.True(faya == null && music != null);
	}

	[Fact]
	public void PooledEffectsReturnToThePoolAfterTheirLife()
	{
		var hit = Make<HitEffect>("lifeTime", 1f);
		new GameObject("Effects").AddComponent<EffectMgr>();
		var particles = new GameObject("Particles").AddComponent<ParticleSystem>();
		particles.duration = 2;
		var effect = particles.gameObject.AddComponent<ParticleSystemEffect>();
		// The hit effect is deactivated first so that activation by Init can be seen.
		hit.gameObject.SetActive(false);
		hit.Init();
		effect.Init();
		Assert.True(hit.gameObject.activeSelf && particles.isPlaying);
		// After 1.1 s the hit effect (life 1) is off, but the particle effect (duration 2) is
		// still on. Both are off after 2.1 s in total.
		Host.Run(1.1f);
		Assert.True(!hit.gameObject.activeSelf && effect.gameObject.activeSelf);
		Host.Run(1);
		Assert.True(!effect.gameObject.activeSelf && !particles.isPlaying);
	}

	[Fact]
	public void InputMapsKeysAndMouseToInputKeys()
	{
		var input = Make<InputMgr>();
		Host.Key(KeyCode.A, true);
		Host.Key(KeyCode.RightArrow, true);
		Host.Key(KeyCode.W, true);
		Host.Key(KeyCode.Mouse1, true);
		Host.Axis("Mouse X", 0.5f);
		Host.Frame();
		// A and RightArrow cancel each other horizontally and W gives up, so the arrow is (0, 1).
		// Mouse1 maps to Accel, not Shot.
		Assert.Equal(new Vector2(0, 1), input.GetArrow());
		Assert.True(input.GetKeyDown(InputKey.Up) && input.GetKey(InputKey.Accel) && !input.GetKey(InputKey.Shot));
		Assert.Equal(new Vector2(0.5f, 0), input.GetMouse());
		Host.Frame();
		// The keys are still held, so GetKeyDown reports only the first frame.
		Assert.True(input.GetKey(InputKey.Up) && !input.GetKeyDown(InputKey.Up));
	}

	[Fact]
	public void NumbersShowAsDigitImages()
	{
		Image[] digits = null;
		var number = Make<NumericToImageUGUI>("numberSprites", Enumerable.Range(0, 10).Select(i => new Sprite { name = i.ToString() }).ToArray());
		Host.Set(number, "digitImages", digits = Enumerable.Range(0, 3).Select(i => new GameObject().AddComponent<Image>()).ToArray());
		// digits[0] is the lowest digit, so the array is reversed to read left to right. An
		// inactive image shows as "_".
		System.Func<string> shown = () => string.Concat(digits.Reverse().Select(d => d.gameObject.activeSelf ? d.sprite.name : "_"));
		number.SetNumber(1234);
		// 1234 does not fit in three digits and shows as 999. The later case shows -5 as 0.
		Assert.Equal("999", shown());
		number.SetNumber(-5);
		Assert.Equal("__0", shown());
		number.SetNumber(0.05f, 2);
		// 0.05 with 2 decimals keeps zeros down to the units digit, so it shows 005. 1.57 with 1
		// decimal shows 15, not 16.
		Assert.Equal("005", shown());
		number.SetNumber(1.57f, 1);
		Assert.Equal("_15", shown());
		Host.Set(number, "ShowZeroDigits", true);
		number.SetNumber(7);
		Assert.Equal("007", shown());
	}

	[Fact]
	public void SubPanelsOpenCloseAndResetWithTheirParent()
	{
		GUIManagerEx gui = null;
		// The pages sit at Vector3.one so that a reset of their position to zero can be seen.
		Host.Load(() => {
			var canvas = new GameObject("Canvas");
			var menu = new GameObject("Menu");
			menu.transform.parent = canvas.transform;
			menu.AddComponent<Menu>();
			foreach (var page in new[] { typeof(PageA), typeof(PageB) }) {
				var go = new GameObject(page.Name);
				go.transform.parent = menu.transform;
				go.transform.localPosition = Vector3.one;
				go.AddComponent(page);
			}
			gui = canvas.AddComponent<GUIManagerEx>();
		});
		gui.Open<Menu>();
		Menu panel = gui.GetPanel<Menu>();
		PageA a = panel.GetSubPanel<PageA>();
		Assert.True(!a.gameObject.activeSelf && a.transform.localPosition.Equals(Vector3.zero));
		Assert.True(panel.OpenSubPanel<PageA>().IsOpen && a.gameObject.activeSelf);
		Assert.False(panel.CloseSubPanel<PageA>().IsOpen);
		panel.OpenSubPanel<PageA>();
		panel.OpenSubPanel<PageB>();
		panel.CloseAllSubPanel();
		Assert.False(a.IsOpen || panel.GetSubPanel<PageB>().IsOpen);
		// Opening the already open Menu again must close this moved page and reset its position to
		// zero.
		panel.OpenSubPanel<PageA>().transform.localPosition = Vector3.one;
		gui.Open<Menu>();
		Assert.True(!a.IsOpen && !a.gameObject.activeSelf && a.transform.localPosition.Equals(Vector3.zero));
		gui.Close<Menu>();
		Assert.True(panel.GetSubPanel<PageB>().parentClosed);
	}

	// The example's scene with a main camera 10 units above the arena's centre, looking down.
	static GameObject CameraAboveTheArena()
	{
		Scene.Build();
		var camera = new GameObject("Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0, 10, 0);
		camera.transform.rotation = Quaternion.LookRotation(new Vector3(0, -1, 0));
		return camera;
	}

	[Fact]
	public void ClickToolsPaintWhereTheMouseRayHits()
	{
		GameObject camera = CameraAboveTheArena();
		var brush = new P3D_Brush { Color = new Color(0, 0, 1), Size = 2 };
		foreach (var tool in new[] { typeof(P3D_ClickToPaint), typeof(P3D_ClickToPaintAll), typeof(P3D_ClickToPaintSubstep) }) {
			Host.Mouse(new Vector3(640, 360, 0));
			Host.Key(KeyCode.Mouse0, true);
			// Row 128 is cleared before each tool so that paint left by an earlier tool cannot
			// pass the checks.
			for (int x = 0; x < 256; x++) Arena.SetPixel(x, 128, new Color());
			var painter = camera.AddComponent(tool);
			Host.Set(painter, "Brush", brush);
			Host.Frame();
			Host.Mouse(new Vector3(740, 360, 0));
			Host.Frame();
			// The painter is destroyed before the next tool is added, so only one painter is on
			// the camera at a time.
			Object.Destroy(painter);
			Host.Frame();
			Host.Key(KeyCode.Mouse0, false);
			Assert.Equal(1f, Arena.GetPixel(128, 128).b);
			Assert.Equal(1f, Arena.GetPixel(148, 128).b);
			// The blue brush marks paint in the blue channel. The press hits pixel 128 and the
			// moved mouse hits 148. Only the substep tool is expected to fill pixel 138 between
			// them.
			Assert.Equal(tool == typeof(P3D_ClickToPaintSubstep) ? 1f : 0f, Arena.GetPixel(138, 128).b);
		}
	}

	[Fact]
	public void ClickToolsSpawnAndThrowPrefabs()
	{
		GameObject camera = CameraAboveTheArena();
		GameObject ball = Host.Asset(new GameObject("Ball"));
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<P3D_DestroyAfterTime>().Life = 1;
		camera.AddComponent<P3D_ClickToSpawn>().Prefab = ball;
		camera.AddComponent<P3D_ClickToThrow>().Prefab = ball;
		Host.Mouse(new Vector3(640, 360, 0));
		Host.Key(KeyCode.Mouse0, true);
		Host.Frame();
		Host.Frame();
		// FindObjectsOfType finds the spawned ball and the thrown ball. The asset ball is not
		// counted.
		Rigidbody[] balls = Object.FindObjectsOfType<Rigidbody>();
		Assert.Equal(2, balls.Length);
		Assert.InRange((balls[0].transform.position - new Vector3(0, 0.1f, 0)).magnitude, 0, 1e-4f);
		// The thrown ball starts at the camera, 10 units up, moving straight down at 10 units per
		// second.
		Assert.InRange((balls[1].velocity - new Vector3(0, -10, 0)).magnitude, 0, 1e-4f);
		Assert.Equal(new Vector3(0, 10, 0), balls[1].transform.position);
		// P3D_DestroyAfterTime has Life 1, so both balls are gone after one second.
		Host.Run(1);
		Assert.Empty(Object.FindObjectsOfType<Rigidbody>());
	}

	[Fact]
	public void PopScaleRunsBetweenItsMinAndMaxScale()
	{
		var pop = Make<PopScale>();
		var scales = new List<float>();
		for (int i = 0; i < 200; i++) {
			Host.Frame();
			scales.Add(pop.transform.localScale.x);
		}
		// Over 200 frames the x scale must reach close to 1 and close to 2 but stay within 1 to 2.
		Assert.InRange(scales.Min(), 1f, 1.01f);
		Assert.InRange(scales.Max(), 1.99f, 2f);
	}
}
