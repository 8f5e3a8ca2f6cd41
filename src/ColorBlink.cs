/*
 * Blinks an image: Activate4Object adds or toggles the component, enabling it takes the image's
 * present colour as its default, and turning it off can put that colour back.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Blinks an object's image between its colour and the blink colour, half a period each.
/// </summary>
[RequireComponent(typeof(Image))]
public class ColorBlink : MonoBehaviour
{
	public const float BLINK_PERIOD = 1f;

	public Color blinkColor = new Color(1f, 0.85f, 0.3f, 1f);

	protected Image image;
	protected Color defaultColor;
	protected bool restoreColor;
	protected float timer;

	public static void Activate4Object(GameObject _go, bool _value, bool _restoreColor)
	{
		ColorBlink lBlink = _go.GetComponent<ColorBlink>();
		if (!lBlink)
		{
			if (!_value)
			{
				return;
			}
			lBlink = _go.AddComponent<ColorBlink>();
		}
		lBlink.restoreColor = _restoreColor;
		lBlink.enabled = _value;
	}

	void OnEnable()
	{
		image = GetComponent<Image>();
		defaultColor = image.color;
		timer = 0f;
	}

	void OnDisable()
	{
		if (restoreColor)
		{
			image.color = defaultColor;
		}
	}

	void Update()
	{
		timer += Time.deltaTime;
		// With a period of 1, a timer of 0.3 shows the blink colour and 0.7 the default.
		image.color = timer % BLINK_PERIOD < BLINK_PERIOD / 2f ? blinkColor : defaultColor;
	}
}
