// Builds the play scene ("First") from the game's scripts and runs it on the engine stand-in; only the input is made up.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Every GameObject joins the static scene list as it is built, so each object made here is live at
// once and first runs on the next Engine.Frame.
GameObject Make(string name, Vector3 at = default, string tag = "Untagged") {
	var o = new GameObject(name) { tag = tag };
	o.transform.position = at;
	return o;
}
Text Label(string name, string text) { var t = Make(name).AddComponent<Text>(); t.text = text; return t; }
// Colliders are spheres: two touch when their centres are closer than the sum of their radii, and
// only if at least one of the two has a Rigidbody.
Collider Sphere(GameObject o, float radius) { var c = o.AddComponent<Collider>(); c.radius = radius; return c; }

var turret = Make("Turret");
var camera = Make("Main Camera", new Vector3(0, 8, -8), "MainCamera");
camera.AddComponent<Camera>();
camera.transform.LookAt(turret.transform);
turret.AddComponent<AudioSource>();
// The bullet template sits 100 units below the scene so it touches nothing; click copies it, and
// each copy gets its own Rigidbody, collider and DestroyOnCollision.
var bullet = Make("Bullet", new Vector3(0, -100, 0), "Bullet");
bullet.AddComponent<Rigidbody>();
Sphere(bullet, 0.1f);
bullet.AddComponent<DestroyOnCollision>();
turret.AddComponent<click>().bullet = bullet;

var scoreText = Label("Score", "0");
var scoreLabel = Label("Score label", "");
scoreLabel.gameObject.AddComponent<score>().scores = scoreText.gameObject;
var topLabel = Label("Top score label", "");
topLabel.gameObject.AddComponent<top>();
var coinLabel = Label("Coin counter", "");
coinLabel.gameObject.AddComponent<CoinCounterText>();

var home = Make("Base");
Sphere(home, 0.5f);
var baseLife = home.AddComponent<life>();
// The game-over object starts hidden; life shows it when an enemy reaches the base, and the frame
// loop below stops as soon as it is active.
baseLife.gameover = Make("Game over");
baseLife.gameover.SetActive(false);
baseLife.PlayerObject = turret;

var enemy = Make("Enemy", new Vector3(0, 0, 14), "Enemy");
var walk = enemy.AddComponent<move>();
(walk.score, walk.track) = (scoreText.gameObject, home);
var hits = enemy.AddComponent<death>();
hits.text = scoreText.gameObject;
hits.sound = Make("Death sound").AddComponent<AudioSource>().gameObject;
hits.fx = Make("Hit effect").AddComponent<ParticleSystem>().gameObject;
enemy.AddComponent<Rigidbody>();
Sphere(enemy, 1);
GameObject.Instantiate(enemy, new Vector3(-30, 0, 0), Quaternion.identity); // out of the line of fire: the spawner copies live enemies
var spawner = Make("Spawner").AddComponent<spawn>();
spawner.score = scoreText.gameObject;
// Three spawn points at x = -1, 0 and 1 on the enemy's row, z = 14, each marked with a
// PositionMarker.
spawner.pos = new[] { -1, 0, 1 }.Select(x => Make("Spawn point", new Vector3(x, 0, 14))).ToArray();
foreach (var point in spawner.pos) point.AddComponent<PositionMarker>();

var coin = Make("Coin", new Vector3(30, 0, 0), "Coin");
coin.AddComponent<win>().text = Label("Coin text", "0").gameObject;
// A trigger collider, so a bullet reaching the coin makes the engine send OnTriggerEnter, which
// win handles, rather than OnCollisionEnter.
Sphere(coin, 0.5f).isTrigger = true;
Make("Coin spawner").AddComponent<SpawnCoins>().pos = new[] { Make("Coin point", new Vector3(0, 0, 5)), Make("Coin point", new Vector3(0, 0, 8)) };
Make("Fader").AddComponent<load>().fadeout = new Texture2D();

// Fixed 1/50 s steps: the loop allows 60 / step = 3000 frames, one simulated minute, unless the
// game ends first.
const float step = 1 / 50f;
for (int frame = 1; frame <= 60 / step && !baseLife.gameover.activeSelf; frame++) {
	Input.AddTouch(new Vector2(Screen.width / 2, Screen.height * 0.75f)); // where the enemies come from
	// Engine.Frame clears input when it ends, so the touch above lasts one frame and is added
	// again on every pass.
	Engine.Frame(step);
	// Every 50th frame is one simulated second, so the status line prints once per second.
	if (frame % 50 == 0)
		Console.WriteLine($"{Time.time:0}s  {scoreLabel.text}  {topLabel.text}  coins {coinLabel.text}  enemies {GameObject.FindGameObjectsWithTag("Enemy").Length}");
}
if (baseLife.gameover.activeSelf) Console.WriteLine("Game over: an enemy reached the base.");
Make("Back button").AddComponent<EscapeToMain>();
// The key lasts for the next frame only: that frame runs EscapeToMain's Update, then clears it;
// LoadLevel keeps every object, and only loadedLevelName records the change.
Input.PressKey("escape");
Engine.Frame(step);
Console.WriteLine($"Escape loaded the level \"{Application.loadedLevelName}\".");
