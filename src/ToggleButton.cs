/*
 * A Toggle that keeps its pressed tint or pressed sprite while on and restores the normal look
 * when off, using the sprite captured in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

internal class ToggleButton :  Toggle
{
	private Sprite normalSprite;
	
	protected override void Awake()
	{
		base.Awake();
		normalSprite = ((Image)targetGraphic).sprite;
		
		onValueChanged.AddListener(value =>
		{
			switch (transition)
			{
			case Transition.ColorTint:
				image.color = isOn ? colors.pressedColor : colors.normalColor;
				break;
			case Transition.SpriteSwap:
				image.sprite = isOn ? spriteState.pressedSprite : normalSprite;
				break;
			default:
				break;
			}
		});
	}
}
