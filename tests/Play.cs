using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the start does: the main scene from empty PlayerPrefs, its buttons, the car, frames.
/// </summary>
public static class Play
{
    public static GameManager Game => GameManager.instance;

    /// <summary>Empty engine and PlayerPrefs; for a script that another scene holds.</summary>
    public static void Empty()
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
    }

    /// <summary>The main scene, started from empty PlayerPrefs (or kept ones).</summary>
    public static GameManager Start(bool keepPrefs = false)
    {
        EngineHost.Reset();
        if (!keepPrefs) PlayerPrefs.DeleteAll();
        MainScene.Build();
        EngineHost.Run(0.1f);
        return Game;
    }

    /// <summary>A ButtonManager method with its number, as a UI button calls it.</summary>
    public static void Press(string button, int number)
    {
        typeof(ButtonManager).GetMethod(button).Invoke(Object.FindObjectOfType<ButtonManager>(), new object[] { number });
        EngineHost.Step(EngineHost.FixedDeltaTime);
    }

    /// <summary>From the Begin menu: the Store's buttons, Back, then Play, running until the engine has started.</summary>
    public static void StoreThenFreeRoam(params int[] storeButtons)
    {
        Press("BeginStateButton", 2);
        foreach (int button in storeButtons) Press("StoreStateButton", button);
        Press("StoreStateButton", 0);
        Press("BeginStateButton", 0);
        Wait(1.5f);
    }

    public static GameObject Car => Game.VehicleSpecsInstance.gameObject;

    public static void Drive(float kmh) => Car.GetComponent<RCC_CarControllerV3>().speed = kmh;

    /// <summary>Puts the car where the named object is and runs a few physics steps.</summary>
    public static void Goto(string name)
    {
        Car.transform.position = GameObject.Find(name).transform.position;
        EngineHost.Run(0.1f);
    }

    public static void Wait(float seconds) => EngineHost.Run(seconds);
}
