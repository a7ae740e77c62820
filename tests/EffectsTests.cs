using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EffectsTests
{
	/// <summary>J11: the helper turns gravity to (0,-150,0) and a body falls faster than before.</summary>
	[Fact]
	public void GravitySlopeHelperMakesBodiesFallFaster()
	{
		Engine.Reset();
		float Fall()
		{
			var body = new GameObject("Body");
			body.transform.position = new Vector3(0f, 100f, 0f);
			body.AddComponent<Rigidbody>();
			Engine.Activate(body);
			Engine.Run(0.5f);
			return 100f - body.transform.position.y;
		}
		float before = Fall();
		var helper = new GameObject("GravitySlopeHelper");
		helper.AddComponent<GravitySlopeHelper>();
		Engine.Activate(helper);
		Engine.Frame();
		Assert.Equal(new Vector3(0f, -150f, 0f), Physics.gravity);
		Assert.True(Fall() > before * 10f);
	}
}
