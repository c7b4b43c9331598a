/*
 * Plays the game through Engine as the host does, in frames of 0.05 s. Play resets input, seeds
 * Random, loads the game and clicks the title at the origin, then returns the player. Run holds
 * keys over a number of frames and then releases them. Spawn and All add prefab clones and find
 * them by their "(Clone)" names. Engine.live, Input.held, Time.time and Application.isPlaying are
 * static and shared by all tests, so every test begins with Load, whose LoadLevel empties the live
 * list and the timers.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

// Each test plays the game as Game.Load() joins it, in frames of 0.05 s.
public class GameTests {
	static GameObject Play(){
		Input.held.Clear();
		// A fixed seed makes the Random draws repeat from run to run.
		Random.seed = 1;
		Game.Load();
		Engine.Click(new Vector2(0, 0));
		return GameObject.Find("Player");
	}
	static void Run(int frames, params KeyCode[] keys){
		Input.held.UnionWith(keys);
		for (int i = 0; i < frames; i++) Engine.Step(.05f);
		Input.held.Clear();
	}
	static GameObject Spawn(string prefab, float x, float y) => (GameObject)Object.Instantiate(Resources.Load(prefab), new Vector3(x, y, 0), new Quaternion());
	static GameObject[] All(string name) => Engine.live.Where(g => g.name == name+"(Clone)").ToArray();

	[Fact]
	public void ClickOnTitleLoadsProtoLevel1(){
		Game.Load();
		Assert.NotNull(GameObject.Find("Title"));
		Engine.Click(new Vector2(0, 0));
		Assert.NotNull(GameObject.Find("Player"));
		Assert.Null(GameObject.Find("Title"));
	}

	[Fact]
	public void TitleGlowsThreeStepsUpThenFalls(){
		Game.Load();
		Material title = GameObject.Find("Title").GetComponent<GUIText>().material;
		// Each step is 0.11 s; the red channel starts from the .4 set in Load.
		Assert.Equal(new[]{.5, .6, .7, .6, .5}, new[]{1, 2, 3, 4, 5}.Select(i => { Engine.Step(.11f); return Math.Round(title.color.r, 2); }));
	}

	[Fact]
	public void WAndSSetVelocityAlongFacingAAndDSpinOppositeWays(){
		GameObject player = Play();
		PlayerScript ship = player.GetComponent<PlayerScript>();
		Rigidbody2D body = player.GetComponent<Rigidbody2D>();
		Run(1, KeyCode.W);
		Assert.Equal(ship.Speed, body.velocity.y);
		Run(1, KeyCode.S);
		Assert.Equal(-ship.Speed, body.velocity.y);
		Run(1, KeyCode.A);
		Assert.Equal(-ship.TurnSpeed, body.angularVelocity);
		Run(2, KeyCode.D);
		Assert.Equal(ship.TurnSpeed, body.angularVelocity);
	}

	[Fact]
	public void SpaceFiresAheadAlongFacingAtMostOncePerFireDelay(){
		GameObject player = Play();
		// Upwards (-1,0) gives an angle of atan2(1,0) = 90°, and Transform.up turns that back into
		// (-1,0), so the player faces -x, as the position and velocity checks expect.
		player.transform.rotation = Quaternion.LookRotation(Vector3.forward, new Vector3(-1, 0, 0));
		// Twenty frames make 1 s, so no more than 1/FireDelay shots fit.
		Run(20, KeyCode.Space);
		GameObject[] shots = All("ProjectileMover");
		Assert.InRange(shots.Length, 2, 1/player.GetComponent<PlayerScript>().FireDelay);
		Assert.True(shots[0].transform.position.x < -.5f && shots[0].GetComponent<Rigidbody2D>().velocity.x < 0);
	}

	[Fact]
	public void AShotTouchingThePlayerSpinsItHitTorqueOnce(){
		GameObject player = Play();
		Spawn("ProjectileMover", 0, -.5f);
		Run(1);
		Assert.Equal(player.GetComponent<PlayerScript>().HitTorque, player.GetComponent<Rigidbody2D>().angularVelocity);
	}

	[Fact]
	public void EnemyShowsHealthShootsAtPlayerAndDiesOfShots(){
		Play();
		GameObject enemy = Spawn("Enemy_Arm", 20, 0);
		TextMesh health = enemy.GetComponentInChildren<TextMesh>();
		Run(1);
		Assert.Equal("3", health.text);
		// Together with the frame before, 42 frames are 2.1 s, just past the enemy's FireDelay of
		// 2 set in Load, so one shot is expected.
		Run(41);
		Assert.True(All("ProjectileMover").Single().GetComponent<Rigidbody2D>().velocity.x < 0);
		GameObject shot = Spawn("ProjectileMover", enemy.transform.position.x, -.3f);
		Run(1);
		Assert.Equal("2", health.text);
		Assert.DoesNotContain(shot, Engine.live);
		for (int i = 0; i < 2; i++){
			Spawn("ProjectileMover", enemy.transform.position.x, -.3f);
			Run(1);
		}
		Assert.DoesNotContain(enemy, Engine.live);
	}

	[Fact]
	public void EnemyIsPushedTowardAFarPlayerAndAwayWithinOneUnit(){
		Play();
		Rigidbody2D far = Spawn("Enemy_Arm", 5, 0).GetComponent<Rigidbody2D>();
		Rigidbody2D near = Spawn("Enemy_Arm", .9f, 0).GetComponent<Rigidbody2D>();
		Run(1);
		Assert.True(far.velocity.x < 0 && near.velocity.x > 0);
	}

	[Fact]
	public void EverySpawnDelayACrackOpensNearThePlayerAndAnEnemyEmergesASecondLater(){
		Play();
		// 43 frames are 2.15 s, just past spawnDelay 2; 19 more reach 3.1 s, and 40 after that
		// reach 5.1 s, when the first crack is still alive and a second one has opened.
		Run(43);
		GameObject crack = All("Crack").Single();
		Assert.InRange(crack.transform.position.magnitude, 0, 1);
		Assert.Equal(.5f, crack.GetComponent<Animation>()["Crack"].speed);
		Assert.Empty(All("Enemy_Arm"));
		Run(19);
		Assert.Equal(crack.transform.position, All("Enemy_Arm").Single().transform.position);
		Run(40);
		Assert.Equal(2, All("Crack").Length);
	}

	[Fact]
	public void OneBossWith100HealthComesAfterTheEnemiesAreGone(){
		Play();
		Run(150);
		foreach (GameObject enemy in All("Enemy_Arm")) Object.Destroy(enemy);
		Run(10);
		GameObject boss = All("Enemy_Arm").Single();
		Assert.Equal("100", boss.GetComponentInChildren<TextMesh>().text);
		Assert.NotNull(boss.GetComponent<BossScript>());
		// The prefab keeps Health 3, so the boss's 100 has to be set on its clone alone.
		Assert.Equal(3, Resources.Load<GameObject>("Enemy_Arm").GetComponent<EnemyScript>().Health);
	}

	[Fact]
	public void EscapeQuits(){
		Play();
		// Reset, because an earlier test may have quit.
		Application.isPlaying = true;
		Run(1, KeyCode.Escape);
		Assert.False(Application.isPlaying);
	}

	[Fact]
	public void ShotsAndCracksAreGoneTenSecondsAfterTheyAreMade(){
		Play();
		GameObject[] made = { Spawn("ProjectileMover", 0, 5), Spawn("Crack", 5, 5) };
		// 199 frames are 9.95 s and 201 frames are 10.05 s, on either side of the ten-second
		// lifetime.
		Run(199);
		Assert.All(made, g => Assert.Contains(g, Engine.live));
		Run(2);
		Assert.All(made, g => Assert.DoesNotContain(g, Engine.live));
	}

	[Fact]
	public void ThePlayerTouchingTheWallIsSentLeftAtItsSpeed(){
		GameObject player = Play();
		// The player's .2 reach plus the wall's 1 exceeds the 1 unit between (4,0) and (5,0), so
		// they start out touching.
		player.transform.position = new Vector3(4, 0, 0);
		Run(1);
		Assert.Equal(-player.GetComponent<PlayerScript>().Speed, player.GetComponent<Rigidbody2D>().velocity.x);
	}

	[Fact]
	public void ShotsOnContactStayAtTheWallAndMergeUpToLevelFour(){
		Play();
		GameObject atWall = Spawn("ProjectileMover", 4, -.5f), big = Spawn("ProjectileMover", -5, 0);
		Run(1);
		Assert.Contains(atWall, Engine.live);
		for (int level = 2; level <= 5; level++){
			Spawn("ProjectileMover", -5, big.transform.position.y);
			Run(1);
			Assert.Equal(2, All("ProjectileMover").Length);
			// Each new shot lands on the big one, so the count stays at two (the big shot and the
			// wall shot) while the scale climbs 2, 3, 4, 4.
			Assert.Equal(Math.Min(level, 4), big.transform.localScale.x);
		}
	}
}
