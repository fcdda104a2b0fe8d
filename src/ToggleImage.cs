/*
 * Swaps a UIButton's normal sprite between two names as a toggle; the toggle does not change any
 * audio itself. The starting state is forced to false when AudioListener.volume is 0, so a saved
 * mute shows the "false" sprite.
 */
using UnityEngine;

public class ToggleImage : MonoBehaviour
{
    public string trueSpriteName;
    public string falseSpriteName;

    public UIButton button;

    public bool startingState = true;
    public bool State { get; private set; }

    void Start ()
    {
        State = startingState;

        // Menu.Awake sets this volume from the saved mute flag, and Awake runs before this Start.
        if(AudioListener.volume == 0)
        {
            State = false;
        }

        if (State)
        {
            button.normalSprite = trueSpriteName;
        }
        else
        {
            button.normalSprite = falseSpriteName;
        }
    }

    public void OnClick()
    {
        // Every click flips State and shows the matching sprite.
        State = !State;

        if (State)
        {
            button.normalSprite = trueSpriteName;
        }
        else
        {
            button.normalSprite = falseSpriteName;
        }
    }
}
