/*
 * Checks the game scripts on the stub engine, one behaviour per case: each case builds a few
 * objects by hand, steps Engine.Frame with chosen time steps, then asserts on tag counts,
 * positions, label text, saved PlayerPrefs and static flags such as Time.timeScale. Contacts come
 * from Body objects placed where they overlap a script's collider. Errors captures Console.Error,
 * where the stub reports exceptions thrown by scripts, so a case can assert that a run logged
 * none.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: these cases run one at a time, each from an empty scene and empty prefs.
public class GameTests {
	/// <summary>
	/// xUnit builds a new instance for every case, so Reset empties the scene and prefs, restores
	/// time, pause and level flags and reseeds Random to 0 before each one.
	/// </summary>
	public GameTests() => Engine.Reset();

	static T Add<T>(string tag = "Untagged") where T : Component, new() => new GameObject(typeof(T).Name) { tag = tag }.AddComponent<T>();
	static Text Label(string text) { var t = Add<Text>(); t.text = text; return t; }
	static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
	/// <summary>
	/// Quarter-second steps: at timeScale 1, four frames make one second, so Frames(80) advances
	/// Time.time by 20.
	/// </summary>
	static void Frames(int count) { for (int i = 0; i < count; i++) Engine.Frame(0.25f); }
	static StringWriter Errors() { var log = new StringWriter(); Console.SetError(log); return log; }
	static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 1e-3);
	/// <summary>
	/// A Rigidbody with a 0.1 collider counts for contacts; at the default y of 0 it overlaps any
	/// collider at the origin, while y = -100 parks it out of reach as a template.
	/// </summary>
	static GameObject Body(string tag, float y = 0) {
		var o = new GameObject(tag) { tag = tag };
		o.transform.position = new Vector3(0, y, 0);
		o.AddComponent<Rigidbody>();
		o.AddComponent<Collider>().radius = 0.1f;
		return o;
	}
	[Fact]
	public void Click_turns_to_the_touch_and_fires_on_every_fifth_touched_frame() {
		var turret = Add<click>();
		turret.transform.position = new Vector3(5, 0, 0);
		turret.gameObject.AddComponent<AudioSource>();
		turret.bullet = Body("Bullet", -100);
		var camera = Add<Camera>("MainCamera");
		camera.transform.position = new Vector3(0, 10, -10);
		camera.transform.LookAt(new GameObject("origin").transform);
		Engine.Frame(0.02f);
		Assert.Equal(1, Count("Bullet"));
		Near(new Vector3(0, 0, 1), turret.transform.forward);
		for (int frame = 1; frame <= 200; frame++) {
			Input.AddTouch(new Vector2(Screen.width / 2, Screen.height / 2));
			Engine.Frame(0.02f);
			// Fires on the first touched frame and on every fifth after it: frames 1 to 5 expect 2
			// bullets, template included, frame 6 expects 3, and frame 200 expects 2 + 39 = 41.
			Assert.Equal(2 + (frame - 1) / 5, Count("Bullet"));
		}
		var bullet = GameObject.FindGameObjectsWithTag("Bullet")[^1];
		// The screen centre looks along the camera's line to the origin, so the turret at x = 5
		// turns to face -x.
		Near(new Vector3(-1, 0, 0), turret.transform.forward);
		Near(new Vector3(-30, 0, 0), bullet.GetComponent<Rigidbody>().velocity);
		// The last shot came on frame 196: it spawns 1.2 units ahead of the turret, at x = 3.8,
		// then physics moves it 30 × 0.02 = 0.6 on that frame and on each of the four after, 3 in
		// all.
		Near(new Vector3(5 - 1.2f - 0.6f * 5, 0, 0), bullet.transform.position);
		Assert.True(turret.GetComponent<AudioSource>().isPlaying);
	}

	[Fact]
	public void Shoot_fires_a_bullet_every_frame() {
		var gun = Add<shoot>();
		gun.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 0));
		gun.bullet = Body("Bullet", -100);
		// Zero steps keep bullets where they spawn: two frames add two copies, the last one unit
		// ahead along +x.
		Engine.Frame(0);
		Engine.Frame(0);
		var bullet = GameObject.FindGameObjectsWithTag("Bullet")[^1];
		Assert.Equal(3, Count("Bullet"));
		Near(new Vector3(1, 0, 0), bullet.transform.position);
		Near(new Vector3(40, 0, 0), bullet.GetComponent<Rigidbody>().velocity);
	}

	/// <summary>
	/// Each row gives the saved level and the number of bullets the kill takes: levels 0 and 1 take
	/// 8, level 5 takes 2. The kill turns the score 4 into 5, which replaces a saved top of 0 but
	/// not of 9.
	/// </summary>
	[Theory]
	[InlineData(0, 8, 0, 5)]
	[InlineData(1, 8, 0, 5)]
	[InlineData(2, 7, 0, 5)]
	[InlineData(3, 5, 0, 5)]
	[InlineData(4, 4, 0, 5)]
	[InlineData(5, 2, 9, 9)]
	public void Death_takes_the_levels_number_of_bullets_then_scores(int level, int health, int top, int newTop) {
		PlayerPrefs.SetInt("level", level);
		PlayerPrefs.SetInt("score", top);
		var score = Label("4");
		var enemy = Add<death>("Enemy");
		enemy.gameObject.AddComponent<Collider>();
		(enemy.text, enemy.sound, enemy.fx) = (score.gameObject, Add<AudioSource>().gameObject, Add<ParticleSystem>().gameObject);
		// A coin body touching the enemy on the first frame must not count as a hit: the effect
		// stays off.
		Body("Coin");
		Engine.Frame(0);
		Assert.False(enemy.fx.GetComponent<ParticleSystem>().isPlaying);
		for (int hit = 1; hit <= health; hit++) {
			Assert.Equal(1, Count("Enemy"));
			// Each new bullet at the origin touches the enemy's 0.5 collider; the pair then stays
			// in the engine's contact set, so each bullet hits only once.
			Body("Bullet");
			Engine.Frame(0);
		}
		Assert.Equal("5", score.text);
		Assert.Equal(newTop, PlayerPrefs.GetInt("score"));
		Assert.True(enemy.sound.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0, Count("Enemy"));
		Assert.Equal(health - 1, Count("Bullet"));
	}

	/// <summary>
	/// An enemy body shows game over, hides the player object and removes the base; a bullet leaves
	/// all three as they were.
	/// </summary>
	[Theory]
	[InlineData("Enemy", true)]
	[InlineData("Bullet", false)]
	public void Life_ends_the_game_when_an_enemy_reaches_the_base(string tag, bool over) {
		var home = Add<life>("Base");
		home.gameObject.AddComponent<Collider>();
		(home.gameover, home.PlayerObject) = (new GameObject("gameover"), new GameObject("turret"));
		home.gameover.SetActive(false);
		Body(tag);
		Engine.Frame(0);
		Assert.Equal(over, home.gameover.activeSelf);
		Assert.Equal(!over, home.PlayerObject.activeSelf);
		Assert.Equal(over ? 0 : 1, Count("Base"));
	}

	/// <summary>
	/// Each row runs one frame of step 1, so the position equals the speed per second: a score of 9
	/// gives 0.3, 10 gives 0.4, up to 0.9 at 70.
	/// </summary>
	[Theory]
	[InlineData("9", 0.3f)]
	[InlineData("10", 0.4f)]
	[InlineData("20", 0.5f)]
	[InlineData("30", 0.6f)]
	[InlineData("40", 0.7f)]
	[InlineData("55", 0.8f)]
	[InlineData("70", 0.9f)]
	public void Move_walks_to_the_base_faster_as_the_score_rises(string score, float speed) {
		var walker = Add<move>();
		walker.score = Label(score).gameObject;
		walker.track = new GameObject("base");
		walker.track.transform.position = new Vector3(10, 0, 0);
		Engine.Frame(1);
		Near(new Vector3(speed, 0, 0), walker.transform.position);
		Near(new Vector3(1, 0, 0), walker.transform.forward);
		// With timeScale 0 the engine's deltaTime is 0, so the second frame must not move the
		// walker.
		Time.timeScale = 0;
		Engine.Frame(1);
		Near(new Vector3(speed, 0, 0), walker.transform.position);
	}

	/// <summary>
	/// Starting from the one template, 65 frames (16.25 s) bring the count to the row's number: a
	/// score of 0 asks for 5 enemies, 65 asks for 10.
	/// </summary>
	[Theory]
	[InlineData("0", 5)]
	[InlineData("15", 6)]
	[InlineData("30", 7)]
	[InlineData("40", 8)]
	[InlineData("50", 9)]
	[InlineData("65", 10)]
	public void Spawn_keeps_the_number_of_enemies_the_score_asks_for(string score, int number) {
		var spawner = Add<spawn>();
		spawner.score = Label(score).gameObject;
		spawner.pos = new[] { new GameObject("left"), new GameObject("right") };
		spawner.pos[1].transform.position = new Vector3(5, 0, 0);
		new GameObject("enemy") { tag = "Enemy" };
		Frames(4);
		Assert.Equal(1, Count("Enemy"));
		Frames(1);
		Assert.Equal(2, Count("Enemy"));
		Frames(60);
		Assert.Equal(number, Count("Enemy"));
		Assert.Contains(GameObject.FindGameObjectsWithTag("Enemy"), e => e.transform.position.x == 5);
		// With every enemy gone there is nothing left to copy; eight more frames must not log any
		// exception.
		foreach (var enemy in GameObject.FindGameObjectsWithTag("Enemy")) GameObject.Destroy(enemy);
		var log = Errors();
		Frames(8);
		Assert.Equal("", log.ToString());
	}

	[Fact]
	public void SpawnCoins_adds_a_coin_twenty_seconds_after_one_is_missing() {
		var point = new GameObject("coin point");
		point.transform.position = new Vector3(3, 0, 0);
		Add<SpawnCoins>().pos = new[] { point };
		new GameObject("coin") { tag = "Coin" };
		// One coin stays alone for 80 frames (20 s); frame 81, at Time.time 20.25, adds a second
		// one at the only coin point, x = 3, and 200 more frames add none.
		Frames(80);
		Assert.Equal(1, Count("Coin"));
		Frames(1);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Coin")[1].transform.position.x);
		Frames(200);
		Assert.Equal(2, Count("Coin"));
		foreach (var coin in GameObject.FindGameObjectsWithTag("Coin")) GameObject.Destroy(coin);
		var log = Errors();
		Frames(200);
		Assert.Equal("", log.ToString());
	}

	/// <summary>
	/// The coin's trigger collider makes the engine send OnTriggerEnter; a bullet raises the label
	/// and the saved coins by one and removes both coin and bullet, while an enemy changes nothing.
	/// </summary>
	[Theory]
	[InlineData("Bullet", true)]
	[InlineData("Enemy", false)]
	public void Win_collects_the_coin_a_bullet_passes_through(string tag, bool collected) {
		PlayerPrefs.SetInt("coins", 3);
		var coin = Add<win>("Coin");
		coin.text = Label("7").gameObject;
		coin.gameObject.AddComponent<Collider>().isTrigger = true;
		Body(tag);
		Engine.Frame(0);
		Assert.Equal(collected ? "8" : "7", coin.text.GetComponent<Text>().text);
		Assert.Equal(collected ? 4 : 3, PlayerPrefs.GetInt("coins"));
		Assert.Equal(collected ? 0 : 1, Count("Coin"));
		Assert.Equal(collected ? 0 : 1, Count(tag));
	}

	[Fact]
	public void DestroyOnCollision_removes_the_object_on_any_collision() {
		Add<DestroyOnCollision>("Bullet").gameObject.AddComponent<Collider>();
		// This bullet has no Rigidbody, so on its own it touches nothing; the Untagged body brings
		// the contact that removes it.
		Engine.Frame(0);
		Assert.Equal(1, Count("Bullet"));
		Body("Untagged");
		Engine.Frame(0);
		Assert.Equal(0, Count("Bullet"));
	}

	[Fact]
	public void Lookat_faces_main_at_its_start() {
		var looker = Add<lookat>();
		looker.main = new GameObject("main");
		looker.main.transform.position = new Vector3(3, 0, 4);
		Engine.Frame(0);
		// (3, 0, 4) has length 5, so facing it gives the unit forward (0.6, 0, 0.8).
		Near(new Vector3(0.6f, 0, 0.8f), looker.transform.forward);
	}

	[Fact]
	public void Position_stands_at_the_bottom_left_corner_five_units_ahead() {
		Add<Camera>("MainCamera").transform.position = new Vector3(1, 2, 3);
		var corner = Add<position>();
		Engine.Frame(0);
		// With the default 60° field of view, the half-height five units ahead is 5 × tan 30° ≈
		// 2.89, and the half-width is that times 1280 / 720; the identity rotation puts the corner
		// at z = 3 + 5.
		float half = 5 * MathF.Tan(MathF.PI / 6);
		Near(new Vector3(1 - half * Screen.width / Screen.height, 2 - half, 8), corner.transform.position);
	}

	[Theory]
	[InlineData("GoToMain", "Main")]
	[InlineData("upgrades", "UPgrade")]
	[InlineData("OpenFirstScene", "First")]
	[InlineData("About", "About")]
	public void AdMenu_buttons_load_their_levels(string button, string level) {
		Add<AdMenu>().gameObject.SendMessage(button);
		Assert.Equal(level, Application.loadedLevelName);
	}

	/// <summary>
	/// Starting from 5 coins, only a finished ad adds 10; every outcome writes its own line to
	/// Console.Error.
	/// </summary>
	[Theory]
	[InlineData(ShowResult.Finished, 15, "The ad was successfully shown.")]
	[InlineData(ShowResult.Skipped, 5, "The ad was skipped before reaching the end.")]
	[InlineData(ShowResult.Failed, 5, "The ad failed to be shown.")]
	public void Rewarded_ad_pays_ten_coins_when_watched_to_the_end(ShowResult outcome, int coins, string line) {
		var console = Errors();
		Advertisement.outcome = outcome;
		PlayerPrefs.SetInt("coins", 5);
		Add<AdMenu>().ShowRewardedAd();
		Assert.Equal(coins, PlayerPrefs.GetInt("coins"));
		Assert.Contains(line, console.ToString());
	}

	[Fact]
	public void CoinCounterText_shows_the_saved_coins_every_frame() {
		var text = Add<CoinCounterText>().gameObject.AddComponent<Text>();
		PlayerPrefs.SetInt("coins", 7);
		Engine.Frame(0);
		Assert.Equal("7", text.text);
		PlayerPrefs.SetInt("coins", 8);
		Engine.Frame(0);
		Assert.Equal("8", text.text);
	}

	[Fact]
	public void Score_and_top_labels_show_the_score_and_the_saved_top_score() {
		var label = Add<score>();
		label.scores = Label("3").gameObject;
		var scoreText = label.gameObject.AddComponent<Text>();
		var topText = Add<top>().gameObject.AddComponent<Text>();
		PlayerPrefs.SetInt("score", 9);
		Engine.Frame(0);
		Assert.Equal("Score: 3", scoreText.text);
		Assert.Equal("Top score = 9", topText.text);
	}

	static up Upgrades() {
		var screen = Add<up>();
		screen.gameObject.AddComponent<Image>();
		screen.text = Label("").gameObject;
		(screen.Level2Sprite, screen.Level3Sprite, screen.Level4Sprite, screen.Level5Sprite) = (new Sprite(), new Sprite(), new Sprite(), new Sprite());
		return screen;
	}

	[Theory]
	[InlineData(2, "Upgarde 250 ")]
	[InlineData(3, "Upgarde 500 ")]
	[InlineData(4, "Upgarde 1000 ")]
	[InlineData(5, "No More Upgardes")]
	public void Up_shows_the_level_and_the_next_price(int level, string label) {
		var screen = Upgrades();
		PlayerPrefs.SetInt("level", level);
		Engine.Frame(0);
		Assert.Same(new[] { screen.Level2Sprite, screen.Level3Sprite, screen.Level4Sprite, screen.Level5Sprite }[level - 2], screen.GetComponent<Image>().sprite);
		Assert.Equal(label, screen.text.GetComponent<Text>().text);
	}

	/// <summary>
	/// Levels 2, 3 and 4 cost 250, 500 and 1000, using up all the coins in these rows; level 0 goes
	/// to 2 for 100; 249 coins, or level 5, leaves both prefs as they were.
	/// </summary>
	[Theory]
	[InlineData(0, 1000, 2, 900)]
	[InlineData(2, 250, 3, 0)]
	[InlineData(3, 500, 4, 0)]
	[InlineData(4, 1000, 5, 0)]
	[InlineData(2, 249, 2, 249)]
	[InlineData(5, 5000, 5, 5000)]
	public void Upgarde_buys_one_level_for_its_price(int level, int coins, int newLevel, int newCoins) {
		var screen = Upgrades();
		PlayerPrefs.SetInt("level", level);
		PlayerPrefs.SetInt("coins", coins);
		screen.upgarde();
		Assert.Equal(newLevel, PlayerPrefs.GetInt("level"));
		Assert.Equal(newCoins, PlayerPrefs.GetInt("coins"));
	}

	[Fact]
	public void Pausing_stops_time_and_sound_and_again_resumes_them() {
		var button = Add<pause>();
		button.PauseScreen = new GameObject("pause screen");
		// The first frame runs Start; each pausing() call then flips all three: the screen,
		// timeScale between 0 and 1, and AudioListener.pause.
		Engine.Frame(0);
		foreach (var paused in new[] { true, false }) {
			button.pausing();
			Assert.Equal(paused, button.PauseScreen.activeSelf);
			Assert.Equal(paused ? 0 : 1, Time.timeScale);
			Assert.Equal(paused, AudioListener.pause);
		}
	}

	[Fact]
	public void Load_fades_in_and_loads_the_first_level() {
		Time.timeScale = 0;
		AudioListener.pause = true;
		var fader = Add<load>();
		fader.fadeout = new Texture2D();
		// timeScale is still 0 when this frame works out deltaTime, so alpha stays at 1 even
		// though load restores time and sound during the frame.
		Engine.Frame(0.5f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Equal(1, GUI.color.a);
		Engine.Frame(0.5f);
		// Each half-second frame fades by 0.4, 0.8 per second: 1, then 0.6, 0.2 and finally
		// clamped at 0.
		Assert.Equal(0.6f, GUI.color.a, 3);
		Engine.Frame(0.5f);
		Engine.Frame(0.5f);
		Assert.Equal(0, GUI.color.a);
		// BeginFade(1) returns 0.8, and the next frame raises alpha from 0 to 0.4.
		Assert.Equal(0.8f, fader.BeginFade(1));
		Engine.Frame(0.5f);
		Assert.Equal(0.4f, GUI.color.a, 3);
		Time.timeScale = 0;
		AudioListener.pause = true;
		// After ResetAndLoadFirst, the next frame takes alpha from 0.4 back to 0.
		fader.ResetAndLoadFirst();
		Assert.Equal("First", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.False(AudioListener.pause);
		Engine.Frame(0.5f);
		Assert.Equal(0, GUI.color.a, 3);
	}

	[Theory]
	[InlineData("escape", "Main")]
	[InlineData("space", null)]
	public void Escape_goes_back_to_the_main_menu(string key, string level) {
		// Engine.Reset inside the loop runs each of the four scripts alone; any key other than
		// escape leaves loadedLevelName null.
		foreach (var add in new Func<MonoBehaviour>[] { () => Add<back>(), () => Add<EscapeToMain>(), () => Add<EscapeToMainAlt>(), () => Add<EscapeToMainBackup>() }) {
			Engine.Reset();
			add();
			Input.PressKey(key);
			Engine.Frame(0);
			Assert.Equal(level, Application.loadedLevelName);
		}
	}

	[Theory]
	[InlineData("escape", true)]
	[InlineData("space", false)]
	public void Exit_quits_on_escape(string key, bool quits) {
		Add<exit>();
		Input.PressKey(key);
		Engine.Frame(0);
		Assert.Equal(quits, Application.quitting);
	}
}
