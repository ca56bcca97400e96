/*
 * Forwards UI button clicks to GameManager. Each method passes its int argument unchanged to one
 * GameManager handler through GameManager.instance, which casts it to that screen's button enum.
 * The static instance must therefore be set before any click.
 */
using UnityEngine;

public class ButtonManager : MonoBehaviour
{
    public void BeginStateButton(int itemNumber)
    {
        Debug.Log(itemNumber);

        // The number is the enum position in GameManager.BeginStateButtons, for example 1 for
        // Garage.
        GameManager.instance.BSMethod(itemNumber);
    }
    public void SettingsStateButton(int itemNumber)
    {
        GameManager.instance.PauseStateMethod(itemNumber);
    }

    public void GarageStateButton(int itemNumber)
    {
        GameManager.instance.GSMethod(itemNumber);
    }

    public void SettingStateButton(int itemNumber)
    {
        GameManager.instance.SSMethod(itemNumber);
    }

    public void StoreStateButton(int itemNumber)
    {
        GameManager.instance.StoreStateMethod(itemNumber);
    }

    public void GameplayStateButton(int itemNumber)
    {
        GameManager.instance.GamePlayStateMethod(itemNumber);
    }

    public void PauseGameStateButton(int itemNumber)
    {
        GameManager.instance.PauseStateMethod(itemNumber);
    }
}
