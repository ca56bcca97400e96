using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour {

    public Transform cube;
    public float duration = 4f;
 
    /// <summary>
    /// A coroutine Start lets the sequence begin one second after the scene starts.
    /// </summary>
    IEnumerator Start () {
        yield return new WaitForSeconds(1);

        Sequence sq = DOTween.Sequence();

        //Move in X axis relative to it's initial position
        sq.Append(cube.DOMoveX(6, duration).SetRelative().SetEase(Ease.OutBack));
        //Insert the rotation and ping pong
        sq.Insert(0, cube.DORotate(new Vector3(0, 45, 0), duration / 2).SetLoops(2, LoopType.Yoyo).SetEase(Ease.Linear));
        //Insert the color cahge when only half way in
        sq.Insert(duration / 2, cube.GetComponent<Renderer>().material.DOColor(Color.yellow, duration / 2));

        // !!!!   IMPORTANT //
        //This sequence can be used as a "dummy" so we can ping pong it as we wish.
        sq.SetLoops(-1, LoopType.Yoyo);

	}
	
}
