/*
 * A Button that, when its transition is set to ColorTint, also applies the disabled or normal tint
 * to every Image found under it after the base transition runs.
 */
using UnityEngine.UI;
using UnityEngine;

public class ButtonCustom : Button
{
    protected void SetColorChildrenImage(Color _color)
    {
        Image[] imgs = GetComponentsInChildren<Image>();
        foreach (Image img in imgs)
        {
            img.color = _color;
        }
    }

    protected override void DoStateTransition(Selectable.SelectionState _state, bool _instant)
    {
		base.DoStateTransition(_state, _instant);
		// Only the Disabled and Normal states recolor the images, so after a Highlighted or
		// Pressed state they keep whichever of these two tints was last applied.
		if (_state == SelectionState.Disabled)
		{
            if (transition == Transition.ColorTint)
            {
                SetColorChildrenImage(colors.disabledColor);
            }
		}
        else if (_state == SelectionState.Normal && transition == Transition.ColorTint)
        {
            SetColorChildrenImage(colors.normalColor);
        }
    }
}
