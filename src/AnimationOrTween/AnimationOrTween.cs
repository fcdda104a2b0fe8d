/*
 * Enumerations naming the input event that triggers a tween or animation, the direction it plays,
 * and whether its object is enabled first or disabled afterwards.
 */
namespace AnimationOrTween
{
    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse
    }

    public enum Direction
    {
        /// <summary>
        /// Reverse and Forward carry the signs -1 and 1, with Toggle as 0; DisableCondition uses
        /// the same signs.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }
    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }
    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
