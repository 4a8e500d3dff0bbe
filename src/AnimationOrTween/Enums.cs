namespace AnimationOrTween
{
    /// <summary>
    /// Direction tells the AnimationOrTween script which way to animate.
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// The sign gives the play direction, so Forward and Reverse can be used as multipliers;
        /// Toggle flips the current direction.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    /// <summary>
    /// What to do with the disabled objects?
    /// </summary>
    public enum DisableCondition
    {
        /// <summary>
        /// Values match Direction: objects are disabled after finishing in the direction with the
        /// same sign.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    /// <summary>
    /// What to do with the disabled objects?
    /// </summary>
    public enum EnableCondition
    {
        /// <summary>
        /// Says how a disabled target is handled when a tween is triggered on it.
        /// </summary>
        DoNothing = 0,
        EnableThenPlay,
        IgnoreDisabledState,
    }

    /// <summary>
    /// Which event will trigger the tween?
    /// </summary>
    public enum Trigger
    {
        /// <summary>
        /// Plain events fire on either state; True and False variants fire only on that state of
        /// the event.
        /// </summary>
        OnClick = 0,
        OnHover = 1,
        OnPress = 2,
        OnHoverTrue = 3,
        OnHoverFalse = 4,
        OnPressTrue = 5,
        OnPressFalse = 6,
        OnActivate = 7,
        OnActivateTrue = 8,
        OnActivateFalse = 9,
        OnDoubleClick = 10,
        OnSelect = 11,
        OnSelectTrue = 12,
        OnSelectFalse = 13,
    }
}
