using UnityEngine;
using Xunit;

public class HostTests : ProjectTest {
	[Fact]
	public void scriptBuildsShowsAndPlaysAScene() {
		string output = host("create truck", "create truck/body", "add truck WbVehicle", "add truck/body BoxCollider",
			"tree", "show truck/body BoxCollider", "play 3", "mods");
		Assert.Contains("truck [Default]: Transform, WbVehicle", output);
		Assert.Contains("  body [Default]: Transform, BoxCollider", output);
		Assert.Contains("size = (1.0, 1.0, 1.0)", output);
		Assert.Contains("played 3 frames", output);
		Assert.Contains("mods: []", output);
		Assert.DoesNotContain("Error", output);
		Assert.Equal(Host.find("truck").transform, Host.find("truck/body").transform.parent);
	}
}
