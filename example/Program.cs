/*
 * Drives the built scene from the console: builds it, runs it for 0.1 seconds, prints the screen,
 * then reads one command per line until input ends or quit is typed. Each line splits into a
 * command word and an argument. A word naming a ButtonManager method, given an integer argument,
 * presses that button.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: does the engine's part for the main scene. Builds it, runs its frames and takes the
/// player's typed commands, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        MainScene.Build();
        EngineHost.Run(0.1f);
        Console.Write(MainScene.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // At most two parts, the command word and the rest with its spaces; leading and
            // trailing spaces are trimmed first.
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            string argument = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "quit":
                    return;
                case "screen":
                    Console.Write(MainScene.Screen());
                    break;
                case "wait":
                    // The invariant culture keeps the dot as decimal separator even after the
                    // language changer switches the thread culture, so wait 2.5 means two and a
                    // half seconds.
                    EngineHost.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "drive":
                    GameManager.instance.VehicleSpecsInstance.GetComponent<RCC_CarControllerV3>().speed =
                        float.Parse(argument, CultureInfo.InvariantCulture);
                    break;
                case "goto":
                    // Moves the player's car onto any active object found by name, such as
                    // FuelBox.
                    GameObject target = GameObject.Find(argument);
                    if (target == null)
                        Console.WriteLine("No object named " + argument);
                    else
                        GameManager.instance.VehicleSpecsInstance.transform.position = target.transform.position;
                    break;
                default:
                    // A public ButtonManager method named by the first word is called with the
                    // integer on the scene's ButtonManager, then the engine advances by one fixed
                    // step.
                    var button = typeof(ButtonManager).GetMethod(words[0]);
                    if (button == null || !int.TryParse(argument, out int number))
                    {
                        Console.WriteLine("Commands: <ButtonManager method> <number>, drive <km/h>, goto <object>, wait <seconds>, screen, quit");
                        break;
                    }
                    button.Invoke(UnityEngine.Object.FindObjectOfType<ButtonManager>(), new object[] { number });
                    EngineHost.Step(EngineHost.FixedDeltaTime);
                    break;
            }
        }
    }
}
