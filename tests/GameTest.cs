using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

// The engine is static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh run with the example's scenes registered and records what the game logs.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();

    protected GameTest()
    {
        Engine.Reset();
        Scenes.Register();
        Application.logMessageReceived += Record;
    }

    public void Dispose() => Application.logMessageReceived -= Record;
    void Record(string condition, string stackTrace, LogType type) => Log.Add(condition);

    /// <summary>Loads a scene and steps one frame, so every Start has run.</summary>
    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    protected static string ActiveScene => SceneManager.GetActiveScene().name;

    protected static UnityEvent Event(UnityAction action)
    {
        var unityEvent = new UnityEvent();
        unityEvent.AddListener(action);
        return unityEvent;
    }
}
