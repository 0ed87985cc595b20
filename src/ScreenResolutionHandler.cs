/*
 * Stretches the object horizontally by the ratio of the current aspect ratio to the design ratio.
 * It then records the world width and height spanned by the four edge markers in static fields for
 * other code to read.
 */
using UnityEngine;

public class ScreenResolutionHandler : MonoBehaviour {

	// Use this for initialization

    float defaultRatio = Constant.SCREEN_WIDTH / Constant.SCREEN_HEIGHT;

    public Transform up;
    public Transform down;
    public Transform left;
    public Transform right;

    static public float screenWorldWidth = 0;
    static public float screenWorldHeight = 0;

	public void Start () {
        float currentRatio = (float)Screen.width / (float)Screen.height;
        // If the design ratio were 1.5 and the screen were 2000 by 1000, then 2.0 / 1.5 gives a
        // scale of about 1.33.
        float scaleFactor = currentRatio / defaultRatio;

        Vector3 originalScale = transform.localScale;

        transform.localScale = new Vector3(scaleFactor, originalScale.y, originalScale.z);



        CalculateWorldDimensions();

    }

    void CalculateWorldDimensions()
    {
        // The statics keep their previous values, 0 at first, unless all four markers are
        // assigned.
        if (up != null && down != null && left != null && right != null)   
        {
            screenWorldWidth = Mathf.Abs(right.position.x - left.position.x);
            screenWorldHeight = Mathf.Abs(up.position.y - down.position.y);
        }
    }



}
