/*
 * Runs configurable iTween animations, with distances given as fractions of the screen's world
 * width and height from ScreenResolutionHandler. StartMoveAnimation, started a frame after Start
 * when playType is OnStart, moves, scales or offsets every listed object. It then begins a
 * back-and-forth sequence on this object. OnAnimComplete counts completions and sends
 * movEndFunction to movEndGameObj when the count equals the number of listed objects.
 */
using UnityEngine;
using System.Collections;

public class MoveAnimationHandler : MonoBehaviour
{

    public AnimationType animType = AnimationType.None;
    public ConsiderX considerX = ConsiderX.No;
    public ConsiderY considerY = ConsiderY.No;
    public ConsiderZ considerZ = ConsiderZ.No;
    public Vector3 movVector;
    /// <summary>
    /// Total duration in seconds: the main move takes totalTime - 2, and each wobble step takes the
    /// remaining 2.
    /// </summary>
    public float totalTime;
    public float timeToMoveAgain;
    private float timeToMove;
    public float delay;
    public GameObject[] gameObjsToMov;
    public GameObject movEndGameObj;
    public string movEndFunction;
    public iTween.EaseType easeType;
    public float startingTime;
    /// <summary>
    /// Counts OnAnimComplete calls from every tween that names it as its callback.
    /// </summary>
    private int callBackCount;
    private bool isObjectDead;
    public PlayType playType;
    private float screenWidth;
    private float screenHeight;
    // Use this for initialization
    void Start()
    {
        isObjectDead = false;
        timeToMove = totalTime - 2f;
        // Runs Start on the Root object's ScreenResolutionHandler directly, so the static screen
        // sizes are filled before they are read; a Root object with that component must exist.
        GameObject.Find("Root").GetComponent<ScreenResolutionHandler>().Start();
        screenWidth = ScreenResolutionHandler.screenWorldWidth;
        screenHeight = ScreenResolutionHandler.screenWorldHeight;
        // An empty list falls back to animating this object alone.
        if (gameObjsToMov.Length == 0)
        {
            gameObjsToMov = new GameObject[1];
            gameObjsToMov[0] = this.gameObject;

        }
        StartCoroutine(moveObjects());

    }

    IEnumerator moveObjects()
    {
        yield return new WaitForSeconds(0);

        if (playType == PlayType.OnStart)
        {
            StartMoveAnimation();
        }






    }


    public void StartMoveAnimation()
    {
        isObjectDead = false;
        timeToMove = totalTime - 2f;
        screenWidth = ScreenResolutionHandler.screenWorldWidth;
        screenHeight = ScreenResolutionHandler.screenWorldHeight;

        if (gameObjsToMov.Length == 0)
        {
            gameObjsToMov = new GameObject[1];
            gameObjsToMov[0] = this.gameObject;

        }

        // Each axis is added only when its Consider flag is Yes. For example, with a screen width
        // of 20 and movVector.x of 0.5, x is 10. z is scaled by screen height.
        Hashtable settings = new Hashtable();
        if (considerX == ConsiderX.Yes)
        {
            settings.Add("x", screenWidth * movVector.x);
        }

        if (considerY == ConsiderY.Yes)
        {

            settings.Add("y", screenHeight * movVector.y);
        }

        if (considerZ == ConsiderZ.Yes)
        {

            settings.Add("z", screenHeight * movVector.z);
        }

        // One Hashtable is built once and passed to the tween of every listed object.
        settings.Add("time", timeToMove);
        settings.Add("delay", delay);
        settings.Add("oncomplete", "OnAnimComplete");
        settings.Add("oncompletetarget", this.gameObject);
        settings.Add("easetype", easeType);

        for (int i = 0; i < gameObjsToMov.Length; i++)
        {
            GameObject tempGameObject = gameObjsToMov[i];
            switch (animType)
            {
                case AnimationType.MoveTo:
                    iTween.MoveTo(tempGameObject, settings);
                    break;

                case AnimationType.MoveBy:
                    iTween.MoveBy(tempGameObject, settings);
                    break;
                case AnimationType.ScaleTo:
                    iTween.ScaleTo(tempGameObject, settings);
                    break;
                // None leaves the objects untouched and, below, skips the back animation.
                default:
                    break;
            }

        }
        // The back animation moves this object, so it runs once for all the objects moved.
        if (animType != AnimationType.None)
        {
            StartCoroutine(ObjectMoveBackAnimation());
        }

    }
    public void MoveObjectAnim(float time, float movX)
    {
        moveObjectToAnimate(time, movX);
    }

    /// <summary>
    /// Moves this object by movX screen widths over the given time with no delay; its completion
    /// also reaches OnAnimComplete.
    /// </summary>
    public void moveObjectToAnimate(float time, float movX)
    {
        Hashtable settings = new Hashtable();
        if (considerX == ConsiderX.Yes)
        {
            settings.Add("x", screenWidth * movX);
        }

        if (considerY == ConsiderY.Yes)
        {

            settings.Add("y", screenHeight * movVector.y);
        }

        if (considerZ == ConsiderZ.Yes)
        {

            settings.Add("z", screenHeight * movVector.z);
        }

        settings.Add("time", time);
        settings.Add("delay", 0);
        settings.Add("oncomplete", "OnAnimComplete");
        settings.Add("oncompletetarget", this.gameObject);
        settings.Add("easetype", easeType);

        iTween.MoveBy(this.gameObject, settings);

    }

    public void MoveBikeIn(float time, float movX)
    {
        moveBikeInCenter(time, movX);
    }

    /// <summary>
    /// Moves this object to the absolute x of screenWidth × movX with easeOutCubic. It sets no
    /// oncomplete, so it adds nothing to callBackCount.
    /// </summary>
    public void moveBikeInCenter(float time, float movX)
    {
        Hashtable settings = new Hashtable();
        if (considerX == ConsiderX.Yes)
        {
            settings.Add("x", screenWidth * movX);
        }

        if (considerY == ConsiderY.Yes)
        {

            settings.Add("y", screenHeight * movVector.y);
        }

        settings.Add("time", time);
        settings.Add("delay", 0);
        settings.Add("oncompletetarget", this.gameObject);
        settings.Add("easetype", iTween.EaseType.easeOutCubic);

        iTween.MoveTo(this.gameObject, settings);
    }
    /// <summary>
    /// Trace with totalTime 10, so timeToMove 8. This object moves by movVector.x widths over 8 s,
    /// then 5 s pass. Three rounds follow: wait 1 s, move +0.3 width over 2 s, wait 1 s, move -0.3
    /// width over 2 s. A final -0.4 width move takes 3 s.
    /// </summary>
    IEnumerator ObjectMoveBackAnimation()
    {
        int i = 0;
        MoveObjectAnim(timeToMove, movVector.x);

        yield return new WaitForSeconds(timeToMove - 3);
        while (i < 3)
        {
            i++;
            yield return new WaitForSeconds(1);
            MoveObjectAnim(totalTime - timeToMove, .3f);
            yield return new WaitForSeconds(1);
            MoveObjectAnim(totalTime - timeToMove, -0.3f);
        }

        if (i >= 3)
        {
            MoveObjectAnim(3, -.4f);
        }






    }

    IEnumerator CheckIfObjectDead()
    {
        yield return new WaitForSeconds(30);
        isObjectDead = true;
    }

    /// <summary>
    /// Counting happens only when both a target object and a non-empty function name are set.
    /// </summary>
    public void OnAnimComplete()
    {
        if (movEndGameObj != null && movEndFunction != null && movEndFunction != string.Empty)
        {
            callBackCount++;
            if (callBackCount == gameObjsToMov.Length)
            {
                movEndGameObj.SendMessage(movEndFunction);
            }
        }
    }


    public enum AnimationType
    {
        MoveTo,
        MoveBy,
        ScaleTo,
        None

    }
    public enum ConsiderX
    {
        Yes,
        No
    }
    public enum ConsiderY
    {
        Yes,
        No,

    }

    public enum ConsiderZ
    {
        Yes,
        No
    }

    public enum PlayType
    {
        OnStart,
        Custom

    }


}
