using UnityEngine;
using Xunit;

public class SmokeTests : LevelTest
{
    [Fact]
    public void RunRightMovesThePlayerAlongTheGround()
    {
        Build();
        Frames(1);
        Hold("Right", 1f);
        Assert.True(player.transform.position.x > 3f);
        Assert.Equal(0.5f, player.transform.position.y, 1);
    }
}
