using UnityEngine;
using Xunit;

public class EngineTests
{
	[Fact]
	public void ExplosionHoldsThenFadesAndIsDestroyed()
	{
		GameObject explosion = null;
		Engine.Scenes[100] = () =>
		{
			explosion = new GameObject("explosion");
			explosion.AddComponent<tk2dSprite>();
			explosion.AddComponent<explosionScript>();
		};
		Game.Start(100);
		var sprite = explosion.GetComponent<tk2dSprite>();
		Engine.Run(0.3f);
		Assert.Equal(1f, sprite.color.a);
		Assert.True(Game.Until(() => sprite.color.a < 1, 0.3f));
		Assert.True(explosion != null);
		Assert.True(Game.Until(() => explosion == null, 0.6f));
		Assert.True(sprite.color.a <= 0.01f);
	}
}
