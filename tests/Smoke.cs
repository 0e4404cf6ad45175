using UnityEngine;
using Xunit;

public class Smoke
{
    [Fact]
    public void Boots()
    {
        Engine.UnloadScene();
        Scene.Build();
        for (int i = 0; i < 70; i++) Engine.RunFrame();
        Assert.Equal(GameState.Logo, Core.Instance.gameState);
    }
}
