using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with no stored preferences and the same random draws.
public abstract class Jogo : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

    protected Jogo()
    {
        PlayerPrefs.FilePath = prefs;
        UnityEngine.Random.InitState(7);
    }

    public void Dispose() => File.Delete(prefs);

    protected static T Um<T>() => Engine.Find<T>().First();
}
