using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EffectsTests
{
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
}
