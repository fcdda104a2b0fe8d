using UnityEngine;

public class OpenUrl : MonoBehaviour {

    public string andoidURL;
    public string iosURL;

    void OnClick()
    {
        // Called by NGUI on click; opens iosURL on iOS and andoidURL elsewhere.
        Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? iosURL : andoidURL);
    }
}
