using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RopeTests
{
    [Fact]
    public void J15_KeysPushTheBodyAtAccelerationInTheNormalizedDirection()
    {
        Engine.UnloadScene();
        var rope = new GameObject("Rope");
        var body = rope.AddComponent<Rigidbody>();
        rope.AddComponent<WrapRopePlayerController>().acceleration = 50;

        Input.held.UnionWith(new[] { KeyCode.W, KeyCode.D });
        Engine.RunFrame(0.1f);
        Assert.Equal(5 / Mathf.Sqrt(2), body.velocity.x, 3);
        Assert.Equal(5 / Mathf.Sqrt(2), body.velocity.y, 3);

        Input.held.Clear();
        Input.held.UnionWith(new[] { KeyCode.A, KeyCode.D });
        Engine.RunFrame(0.1f);
        Assert.Equal(5 / Mathf.Sqrt(2), body.velocity.x, 3);
    }
}
