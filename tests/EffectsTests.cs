using System;
using System.Linq;
using MagicalFX;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EffectsTests
{
	static GameObject Fresh(string name, Vector3 position)
	{
		Engine.Reset();
		var go = new GameObject(name);
		go.transform.position = position;
		return go;
	}

	/// <summary>J1: one push at Start along forward: 300 for one 0.02 s step on 1 kg is 6 per second.</summary>
	[Fact]
	public void AddForceForwardPushesTheBodyAlongItsForward()
	{
		GameObject bolt = Fresh("Bolt", Vector3.zero);
		bolt.transform.forward = Vector3.right;
		Rigidbody body = bolt.AddComponent<Rigidbody>();
		body.useGravity = false;
		bolt.AddComponent<FX_AddForceForward>();
		Engine.Activate(bolt);
		Engine.Run(1f);
		Assert.Equal(new Vector3(6f, 0f, 0f), body.velocity);
		Assert.InRange(bolt.transform.position.x, 5f, 6f);
	}

	/// <summary>J2: the spell's shaker shakes the registered camera around its start and the shake
	/// dies away; once the camera is gone a shake does nothing.</summary>
	[Fact]
	public void ShakeMovesTheRegisteredCameraAroundItsStartAndDiesAway()
	{
		GameScene scene = Scenes.Build(Scenes.Vitals);
		Transform cam = scene.FXCamera.transform;
		Vector3 home = cam.position;
		float most = 0f;
		for (int i = 0; i < 30; i++)
		{
			Engine.Frame();
			most = Math.Max(most, Vector3.Distance(cam.position, home));
			Assert.Equal(home.x, cam.position.x);
		}
		Assert.InRange(most, 0.05f, 0.5f);
		Engine.Run(3f);
		Assert.True(Vector3.Distance(cam.position, home) < 0.01f);

		UnityEngine.Object.Destroy(cam.gameObject);
		Engine.Frame();
		var shaker = new GameObject("Shaker");
		shaker.AddComponent<FX_ShakeCamera>();
		Engine.Activate(shaker);
		Engine.Frame();
	}

	/// <summary>J3: after its LifeTime the spell is gone and its sparks appear where it was; the
	/// sparks, with nothing to spawn, are destroyed after their own LifeTime.</summary>
	[Fact]
	public void LifeTimeRemovesTheObjectAndSpawnsWhatComesAfter()
	{
		GameScene scene = Scenes.Build(Scenes.Vitals);
		GameObject spell = scene.Spell;
		Engine.Run(2.9f);
		Assert.True(spell != null);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Sparks"));
		Vector3 at = spell.transform.position;
		Engine.Run(0.2f);
		Assert.True(spell == null);
		GameObject sparks = Assert.Single(GameObject.FindGameObjectsWithTag("Sparks"));
		Assert.True(Vector3.Distance(at, sparks.transform.position) < 0.5f);
		Engine.Run(1.1f);
		Assert.True(sparks == null);
	}

	/// <summary>J4: the random tilt fades back to the heading while the body moves at Speed.</summary>
	[Fact]
	public void MoverTurnsBackToItsHeadingWhileMovingAtSpeed()
	{
		GameObject bolt = Fresh("Bolt", Vector3.zero);
		bolt.AddComponent<Rigidbody>().isKinematic = true;
		FX_Mover mover = bolt.AddComponent<FX_Mover>();
		mover.Speed = 4f;
		mover.Noise = new Vector3(30f, 30f, 0f);
		Engine.Activate(bolt);
		Engine.Frame();
		Assert.True(Quaternion.Angle(bolt.transform.rotation, Quaternion.identity) > 0.01f);
		Engine.Run(1f);
		Assert.True(Quaternion.Angle(bolt.transform.rotation, Quaternion.identity) < 0.01f);
		Assert.InRange(bolt.transform.position.z, 3.5f, 4.05f);
	}

	/// <summary>J5: forward at Speed, with a jitter no wider than Noise per second on each axis.</summary>
	[Fact]
	public void MoverRandomJittersInsideItsNoise()
	{
		GameObject spark = Fresh("Spark", Vector3.zero);
		FX_MoverRandom mover = spark.AddComponent<FX_MoverRandom>();
		mover.Speed = 2f;
		mover.Noise = new Vector3(1f, 1f, 1f);
		Engine.Activate(spark);
		Engine.Run(1f);
		Vector3 p = spark.transform.position;
		Assert.NotEqual(0f, p.x);
		Assert.InRange(p.x, -1f, 1f);
		Assert.InRange(p.y, -1f, 1f);
		Assert.InRange(p.z, 0.9f, 3f);
	}

	/// <summary>J6: with Normal set the spell sits on the ground below at Offset, forward along the
	/// ground's normal; with no ground below it stays where it was, lifted by Offset.</summary>
	[Fact]
	public void PositionSitsOnTheGroundOrStaysWhereThereIsNone()
	{
		GameScene scene = Scenes.Build(Scenes.Vitals);
		var rune = new GameObject("Rune");
		rune.transform.position = new Vector3(300f, 5f, 0f);
		rune.AddComponent<FX_Position>().Normal = true;
		Engine.Activate(rune);
		Engine.Frame();
		Assert.Equal(new Vector3(-30f, 0.001f, 30f), scene.Spell.transform.position);
		Assert.Equal(Vector3.up, scene.Spell.transform.forward);
		Assert.Equal(new Vector3(300f, 5.001f, 0f), rune.transform.position);
	}

	/// <summary>J7, J8, J9: a turn within ±Rotation and a scale within ScaleMin..ScaleMax, once
	/// each; FX_Rotation then spins by Speed every fixed step.</summary>
	[Fact]
	public void RandomTurnAndScaleActOnceAndRotationSpinsEachFixedStep()
	{
		GameObject crystal = Fresh("Crystal", Vector3.zero);
		crystal.AddComponent<FX_RandomRotation>().Rotation = new Vector3(0f, 30f, 0f);
		FX_RandomScale scale = crystal.AddComponent<FX_RandomScale>();
		scale.ScaleMin = 2f;
		scale.ScaleMax = 3f;
		Engine.Activate(crystal);
		Engine.Frame();
		float turned = crystal.transform.eulerAngles.y;
		Assert.True(turned <= 30f || turned >= 330f);
		float size = crystal.transform.localScale.x;
		Assert.InRange(size, 2f, 3f);
		crystal.AddComponent<FX_Rotation>().Speed = new Vector3(0f, 1f, 0f);
		Engine.Run(0.5f);
		Assert.Equal(size, crystal.transform.localScale.x);
		Assert.InRange(Mathf.Repeat(crystal.transform.eulerAngles.y - turned, 360f), 24.5f, 25.5f);
	}

	/// <summary>J10: Number pieces, one unit apart, Distance ahead of the wall and centred on it.</summary>
	[Fact]
	public void RaisingWallRaisesItsPiecesCentredAhead()
	{
		GameScene scene = Scenes.Build(Scenes.Vitals);
		Engine.Run(0.1f);
		Vector3 wall = scene.Wall.transform.position;
		float[] xs = GameObject.FindGameObjectsWithTag("WallPiece").Select(p => p.transform.position.x).OrderBy(x => x).ToArray();
		Assert.Equal(new[] { -2f, -1f, 0f, 1f, 2f }, xs.Select(x => (float)Math.Round(x - wall.x, 3)));
		Assert.All(GameObject.FindGameObjectsWithTag("WallPiece"), p => Assert.Equal(wall.z + 2f, p.transform.position.z, 3));
	}

	/// <summary>J11: the scene's helper turns gravity to (0,-150,0) at its Start, and a body falls
	/// far faster than under the engine's gravity.</summary>
	[Fact]
	public void GravitySlopeHelperMakesBodiesFallFaster()
	{
		Scenes.Build(Scenes.Round);
		Assert.Equal(new Vector3(0f, -9.81f, 0f), Physics.gravity);
		Engine.Frame();
		Assert.Equal(new Vector3(0f, -150f, 0f), Physics.gravity);
		var body = new GameObject("Body");
		body.transform.position = new Vector3(0f, 100f, 0f);
		body.AddComponent<Rigidbody>();
		Engine.Activate(body);
		Engine.Run(0.2f);
		Assert.True(100f - body.transform.position.y > 2.5f);
	}

	/// <summary>J12: the firefly orbits its point about its up at speed degrees a second (clockwise
	/// seen from above); the drifter moves straight ahead at speed units a second.</summary>
	[Fact]
	public void OrbitTurnsAroundItsPointOrMovesStraight()
	{
		GameScene scene = Scenes.Build(Scenes.Vitals);
		Vector3 drifter = scene.Drifter.transform.position;
		Engine.Run(1f);
		Vector3 fromPoint = scene.Orbit.transform.position - scene.Orbit.point;
		Assert.True(Vector3.Distance(new Vector3(0f, 0f, -5f), fromPoint) < 0.01f);
		Assert.True(Vector3.Distance(drifter + new Vector3(0f, 0f, 2f), scene.Drifter.transform.position) < 0.01f);
	}
}
