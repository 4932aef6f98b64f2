using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One short test a job of shared/JOBS.md, played through the start's scenes with typed commands.
/// </summary>
public class JobTests
{
    public JobTests() => Host.Start();

    [Fact]
    public void Title_AnyKeyLoadsTheFirstLevel()
    {
        Host.Do("wait 5");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Host.Do("key");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }
}
