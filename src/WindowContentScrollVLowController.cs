using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A scroll view whose tiles sit in its scroll view object, one under the other, tileOffetY apart.
/// </summary>
public class WindowContentScrollVLowController : WindowContentScrollVController
{
	public GameObject scrollView;
	public float tileOffetY;

	protected override Transform TilesPlace
	{
		get { return scrollView.transform; }
	}

	protected override ScrollRect ScrollRect
	{
		get { return scrollView.GetComponent<ScrollRect>(); }
	}

	public override void Init(WindowController _window, WindowTabContentScrollV _content)
	{
		base.Init(_window, _content);
		for (int i = 0; i < TilesPlace.childCount; i++)
		{
			TilesPlace.GetChild(i).localPosition = new Vector3(0f, -i * tileOffetY, 0f);
		}
	}
}
