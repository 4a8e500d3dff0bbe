using UnityEngine;
using Xunit;

public class JobTests : GameTest
{
    [Fact]
    public void LaunchShowsTheMenuWithItsMusicAndTheVrAnswer()
    {
        Launch();
        Assert.Equal("Start", Text("ContinueButtonLabel"));
        Assert.Equal("MenuMusic", AudioManager._this.music.clip.name);
        Assert.Equal("Your device cannot use VR Mode", Text("Question"));
        Assert.Empty(Engine.Errors);
    }
}
