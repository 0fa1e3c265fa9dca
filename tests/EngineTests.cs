/*
 * Drives two game scripts frame by frame through the engine: an explosion built alone in a scene
 * registered under number 100, and the falling tiles of level 6 with a saved profile. Each test
 * steps time with Engine.Run or Game.Until and then reads component state.
 */
using UnityEngine;
using Xunit;

public class EngineTests
{
	[Fact]
	public void ExplosionHoldsThenFadesAndIsDestroyed()
	{
		GameObject explosion = null;
		// The lambda keeps the created object so the test can watch it. The later checks on
		// explosion == null count on a destroyed GameObject comparing equal to null.
		Engine.Scenes[100] = () =>
		{
			explosion = new GameObject("explosion");
			explosion.AddComponent<tk2dSprite>();
			explosion.AddComponent<explosionScript>();
		};
		Game.Start(100);
		var sprite = explosion.GetComponent<tk2dSprite>();
		// The sprite must still be fully opaque at 0.3 s. The fade must begin within the next 0.3
		// s, and the object must be gone within a further 0.6 s.
		Engine.Run(0.3f);
		Assert.Equal(1f, sprite.color.a);
		Assert.True(Game.Until(() => sprite.color.a < 1, 0.3f));
		Assert.True(explosion != null);
		Assert.True(Game.Until(() => explosion == null, 0.6f));
		Assert.True(sprite.color.a <= 0.01f);
	}

	[Fact]
	public void FallingTilesRestAtTheCellCentresAndBecomeSelectable()
	{
		Game.Start(6, Game.Profile);
		var controller = Game.Find<ControllerLightningNew>("Controller");
		Assert.True(Game.Until(Board.Full, 3));
		// The extra 1.1 s after the board is full lets the tiles settle before each one is checked
		// to lie within 1e-4 of its cell centre.
		Engine.Run(1.1f);
		for (int col = 0; col < 7; col++)
			for (int row = 0; row < 8; row++)
			{
				GameObject tile = controller.dummies[col, row];
				Vector3 centre = Board.Centre(col, row);
				Assert.InRange(tile.transform.position.x - centre.x, -1e-4f, 1e-4f);
				Assert.InRange(tile.transform.position.y - centre.y, -1e-4f, 1e-4f);
				Assert.Equal(0, tile.rigidbody.velocity.y);
				Assert.False(tile.GetComponent<colorID>().selectablitylock);
			}
	}
}
