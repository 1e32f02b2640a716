using System.Linq;
using SWS;
using UnityEngine;
using Xunit;

// The engine state is static: one test at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FreeModeTests
{
    [Fact]
    public void ThirteenPrisonersRunAndNoMoreSpawn()
    {
        Scenes.Free();
        Scenes.Load();
        Engine.Run(13);

        var runners = Object.FindObjectsOfType<splineMove>();
        Assert.Equal(13, runners.Length);
        Assert.Equal(5, runners.Select(r => r.pathContainer).Distinct().Count());
        Assert.All(runners, r =>
        {
            Assert.True(r.GetComponent<Animation>().IsPlaying("run"));
            Assert.Equal(r.pathContainer.transform.GetChild(0).position.x, r.transform.position.x);
            Assert.True(r.transform.position.z > 0);
        });

        Engine.Run(1);
        Assert.Equal(13, Object.FindObjectsOfType<splineMove>().Length);
    }
}
