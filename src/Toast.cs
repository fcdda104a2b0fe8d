/*
 * Fades a toast's UILabel from opaque to clear over fadeTime seconds from Start, then destroys it.
 * SetText fetches the label and must run before the first Update. With fadeTime 1, alpha is 0.5
 * after half a second.
 */
using UnityEngine;

public class Toast : MonoBehaviour {

    public float fadeTime = 1;
    private float startTime;
    private UILabel label;

    void Start ()
    {
        startTime = Time.time;
    }

    void Update ()
    {
        float alpha = 1 - ((Time.time - startTime) / fadeTime);
        label.alpha = alpha;

        if(alpha <= 0)
        {
            Destroy(gameObject);
        }
    }

    public void SetText(string text)
    {
        label = GetComponent<UILabel>();
        label.text = text;
    }
}
