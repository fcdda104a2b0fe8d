using UnityEngine;

public class OpenUrl : MonoBehaviour {

    public string andoidURL;
    public string iosURL;

    void OnClick()
    {
        // Called by NGUI on click and opens andoidURL.
        Application.OpenURL(andoidURL);
    }
}
