/*
 * Shows timed on-screen text messages, coloured by feedback kind, on one of two UI Text elements.
 * Each timed call starts its own coroutine that sets the text, shows the element, waits, then
 * hides it. FeedbackSystem uses the large text for two seconds, and SmallTextFeedback uses the
 * small text for three. ContinuosFeedBack shows the large text with no timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

using DG.Tweening;


public partial class FeedbackManager : Singleton<FeedbackManager>
{

    public enum FeedbackType { Normal, Reward, Penalty, Warning, Notification, Unlock }

    public enum TextType { Small, Normal }
    public enum ScoreType { Drift, AirTime, None}

    public UnityEngine.UI.Text CanvasText;

    public UnityEngine.UI.Text SmallText;

    public string TextToShow;
    /// <summary>
    /// Indexed 0, 1 and 2 for Normal, Reward and Penalty, so at least three colours are needed.
    /// </summary>
    public Color[] GradientLooks;

    public GameObject ScoringCanvasElement;
    public TextMeshProUGUI ScoringHeader, ScoringFactor, ScoringPoints;
    public UnityEngine.UI.Image ScoringFill;

    /// <summary>
    /// The display time in seconds for FeedbackSystem.
    /// </summary>
    private float feedbackTime = 2;


    public IEnumerator FeedbackEnumerator( float _waitTime , FeedbackType _feedback , string _text ,  TextType _type)
    {
        // The same element chosen here is the one coloured below and then shown, so colour and
        // text always land together.
        UnityEngine.UI.Text shownText = _type == TextType.Small ? SmallText : CanvasText;
        // Warning, Notification and Unlock have no case, so they keep whatever colour the element
        // last had.
        switch (_feedback)
        {
            case FeedbackType.Normal:
                shownText.color = GradientLooks[0];
                break;

            case FeedbackType.Reward:
                shownText.color = GradientLooks[1];
                break;
            case FeedbackType.Penalty:
                shownText.color = GradientLooks[2];
                break;
        }


        // A TextType other than Small or Normal matches neither branch, so only the colour
        // changes.
        if (_type == TextType.Small)
        {
            SmallText.text = _text;
            SmallText.gameObject.SetActive(true);

            yield return new WaitForSeconds(_waitTime);

            SmallText.gameObject.SetActive(false);
        }
        else if(_type == TextType.Normal)
        {
            CanvasText.text = _text;
            CanvasText.gameObject.SetActive(true);

            yield return new WaitForSeconds(_waitTime);

            CanvasText.gameObject.SetActive(false);
        }  
    }


    public void FeedbackSystem(FeedbackType _feedback , string _text)
    {
        StartCoroutine(FeedbackEnumerator(feedbackTime , _feedback, _text , TextType.Normal));
    }

    public void SmallTextFeedback(FeedbackType _feedback, string _text)
    {
        StartCoroutine(FeedbackEnumerator( 3 , _feedback, _text, TextType.Small));
    }

    public void ContinuosFeedBack(string _text)
    {
        // This stays visible until the end of a Normal coroutine or other code hides CanvasText.
        CanvasText.text = _text;
        CanvasText.gameObject.SetActive(true);
    }


}
