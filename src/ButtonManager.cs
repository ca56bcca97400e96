using UnityEngine;

public class ButtonManager : MonoBehaviour
{
    public void BeginStateButton(int itemNumber)
    {
        Debug.Log(itemNumber);

        GameManager.BeginStateButtons currentButton = (GameManager.BeginStateButtons)itemNumber;

        GameManager.instance.BSMethod((int)currentButton);
    }
    public void SettingsStateButton(int itemNumber)
    {
        GameManager.PauseStateButtons currentButton = (GameManager.PauseStateButtons)itemNumber;

        GameManager.instance.PauseStateMethod((int)currentButton);
    }

    public void GarageStateButton(int itemNumber)
    {
        GameManager.GarageStateButtons currentButton = (GameManager.GarageStateButtons)itemNumber;

        GameManager.instance.GSMethod((int)currentButton);
    }

    public void SettingStateButton(int itemNumber)
    {
        GameManager.SettingsStateButtons currentButton = (GameManager.SettingsStateButtons)itemNumber;

        GameManager.instance.SSMethod((int)currentButton);
    }

    public void StoreStateButton(int itemNumber)
    {
        GameManager.StoreStateButtons currentButton = (GameManager.StoreStateButtons)itemNumber;

        GameManager.instance.StoreStateMethod((int)currentButton);
    }

    public void GameplayStateButton(int itemNumber)
    {
        GameManager.GamePlayStateButtons currentButton = (GameManager.GamePlayStateButtons)itemNumber;

        GameManager.instance.GamePlayStateMethod((int)currentButton);
    }

    public void PauseGameStateButton(int itemNumber)
    {
        GameManager.PauseStateButtons currentButton = (GameManager.PauseStateButtons)itemNumber;

        GameManager.instance.PauseStateMethod((int)currentButton);
    }
}
