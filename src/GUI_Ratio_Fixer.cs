using UnityEngine;

/// <summary>
/// Adjusts a HUD element for screens whose aspect differs from the 1.779817 reference, by moving or
/// by stretching it.
/// </summary>
[System.Serializable]
public class GUI_Ratio_Fixer : MonoBehaviour {

    public bool fixPosition;
    public bool fixScale;
    
    public Vector2 defaultPos;

    public Camera hudCam;
    public float actualAspect;
    public float screenAspect;
    public float x;
    public float y;
    
	public void Awake () {

        hudCam = GameObject.Find("HUD_Camera").GetComponent(typeof(Camera)) as Camera;

	    // Aspect the HUD layout was designed for; 1.779817 is about 16:9.
	    actualAspect = 1.779817f;
        // Taken in Awake, so Start works from the element's position before any change.
        defaultPos = hudCam.WorldToScreenPoint(transform.localPosition);

    }
    
	//Main Function
	public void Start () {
	
        // Only a warning; with both flags set, neither adjustment is applied.
        if (fixScale == true && fixPosition == true) print ("Error : Both fixScale && fixPosition on " + "[" + gameObject.name + "]" + " selected." + "Please select only one." );

        if (fixPosition == false && fixScale == true) RefreshAspect();

        if (fixPosition == true && fixScale == false)
        {
            screenAspect = hudCam.aspect;
            float ratioDifference = screenAspect - actualAspect;
            
            // Moves left-half elements further left and right-half elements further right. With
            // aspect 2.0 and height 1080, difference about 0.22, a shift of about 119 px. An
            // element exactly at the center stays there.
            x = defaultPos.x;
            if (defaultPos.x < Screen.width * .5f)
                x = defaultPos.x - ratioDifference * Screen.height * .5f;

            if (defaultPos.x > Screen.width * .5f)
                x = defaultPos.x + ratioDifference * Screen.height * .5f;

            y = defaultPos.y;
            
            transform.localPosition = hudCam.ScreenToWorldPoint(new Vector2(x, y)) - (hudCam.GetComponent(typeof(Transform)) as Transform).localPosition;
        }

	}

    //Scale Objects Compare to Screen Ratio
    public void RefreshAspect()
    {
        screenAspect = hudCam.aspect;
        Vector3 scale = transform.localScale;
        // Width scales in proportion to the aspect ratio, e.g. 1.0 × 2.0 / 1.78 ≈ 1.12; calling it
        // again compounds the change.
        scale.x = screenAspect * transform.localScale.x / actualAspect;
        transform.localScale = scale;
    }


}
