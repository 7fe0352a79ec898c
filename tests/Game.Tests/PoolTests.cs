/*
 * Checks Pool.Destroy and Pool.Instantiate. A destroyed pooled instance is deactivated, then
 * reused and moved by the next Instantiate of its prefab. A further Instantiate makes a new
 * instance, and an object that never came from the pool is really destroyed.
 */
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class PoolTests
{
	[Fact]
	public void PoolReusesADestroyedInstance()
	{
		EngineLoop.Reset();
		Transform prefab = EngineLoop.MakePrefab(new GameObject("effect")).transform;

		Transform first = Pool.Instantiate(prefab, new Vector3(1f, 2f, 3f), Quaternion.identity);
		Pool.Destroy(first.gameObject);
		Assert.False(first.gameObject.activeSelf);
		Transform second = Pool.Instantiate(prefab, new Vector3(4f, 5f, 6f), Quaternion.identity);
		Assert.Same(first, second);
		Assert.True(second.gameObject.activeSelf);
		Assert.Equal(4f, second.position.x);
		Assert.NotSame(second, Pool.Instantiate(prefab));

		// what did not come from the pool is really destroyed
		GameObject plain = new GameObject("plain");
		Pool.Destroy(plain);
		// Unity removes destroyed objects at the end of a frame, hence the frame before the null
		// check.
		EngineLoop.Frame(0.02f);
		Assert.True(plain == null);
	}
}
