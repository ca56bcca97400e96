/*
 * Singleton that writes the three stored best scores (Drifting, AirTime, High Speed) into their
 * text fields at Start and whenever UpdateScore is called. TweenScore plays the tween on one of
 * those fields.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class UIManager : Singleton<UIManager>
{
   public TextMeshProUGUI Drift;
   public TextMeshProUGUI Airtime;
   public TextMeshProUGUI HighSpeed;

   public void UpdateScore() {
      Drift.text = PlayerPrefsManager.GetBestScore("Drifting").ToString();
      Airtime.text = PlayerPrefsManager.GetBestScore("AirTime").ToString();
      HighSpeed.text = PlayerPrefsManager.GetBestScore("High Speed").ToString();

   }

   /// <summary>
   /// The key must match one of the three strings used in UpdateScore, and any other value does
   /// nothing. Each text object needs a DOTweenAnimation component.
   /// </summary>
   public void TweenScore(string _type) {
      switch (_type) {
         case "Drifting":
            Drift.GetComponent<DOTweenAnimation>().DOPlayForward();
            break;
         case "AirTime":
            Airtime.GetComponent<DOTweenAnimation>().DOPlayForward();
            break;
         case "High Speed":
            HighSpeed.GetComponent<DOTweenAnimation>().DOPlayForward();
            break;
         default: break;
      }
   }
   // Start is called before the first frame update
   void Start() {
      UpdateScore();
   }
}
