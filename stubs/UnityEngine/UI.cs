// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems): graphics with colours and a
// vertex stream that mesh effects modify, Text, Image, Selectable, Button, ScrollRect and the
// Shadow/Outline effects. It draws nothing. Not Unity's code.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
	/// <summary>
	/// Imitates Unity's UI graphics, controls and shadow effects without drawing; a graphic's
	/// vertex stream is a unit quad passed through its mesh effects.
	/// </summary>
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public struct UIVertex
	{
		public Vector3 position;
		public Color32 color;
	}

	public class VertexHelper
	{
		readonly List<UIVertex> stream = new List<UIVertex>();

		public VertexHelper(List<UIVertex> _stream) { stream.AddRange(_stream); }
		public void GetUIVertexStream(List<UIVertex> _stream) { _stream.AddRange(stream); }
		public void Clear() { stream.Clear(); }
		public void AddUIVertexTriangleStream(List<UIVertex> _verts) { stream.AddRange(_verts); }
	}

	public abstract class Graphic : UIBehaviour
	{
		[field: SerializeField] public virtual Color color { get; set; } = Color.white;

		// The triangle stream last built: one quad, then what the mesh effects made of it
		public List<UIVertex> vertices { get; } = new List<UIVertex>();

		public virtual void SetVerticesDirty()
		{
			// The stream is rebuilt at once here, where Unity only marks the graphic dirty and
			// rebuilds it at the next canvas update.
			var lQuad = new List<UIVertex>();
			foreach (var lP in new[] { (0f, 0f), (0f, 1f), (1f, 1f), (1f, 1f), (1f, 0f), (0f, 0f) })
				lQuad.Add(new UIVertex { position = new Vector3(lP.Item1, lP.Item2), color = color });
			var lHelper = new VertexHelper(lQuad);
			foreach (BaseMeshEffect lEffect in GetComponents<BaseMeshEffect>()) lEffect.ModifyMesh(lHelper);
			vertices.Clear();
			lHelper.GetUIVertexStream(vertices);
		}
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		[field: SerializeField] public virtual string text { get; set; } = string.Empty;
		[field: SerializeField] public int fontSize { get; set; } = 14;
		[field: SerializeField] public bool resizeTextForBestFit { get; set; }
		[field: SerializeField] public int resizeTextMaxSize { get; set; } = 40;

		// Best fit takes the font size, no larger than the best-fit maximum
		public TextGenerator cachedTextGenerator
		{
			get { return new TextGenerator { fontSizeUsedForBestFit = System.Math.Min(fontSize, resizeTextMaxSize) }; }
		}
	}

	public class Image : MaskableGraphic
	{
		[field: SerializeField] public Sprite sprite { get; set; }
		[field: SerializeField] public float fillAmount { get; set; } = 1f;
	}

	public struct ColorBlock
	{
		public Color normalColor { get; set; }
		public Color disabledColor { get; set; }
		public static ColorBlock defaultColorBlock
		{
			get { return new ColorBlock { normalColor = Color.white, disabledColor = new Color(0.784f, 0.784f, 0.784f, 0.502f) }; }
		}
	}

	public class Selectable : UIBehaviour
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }
		protected enum SelectionState { Normal, Highlighted, Pressed, Selected, Disabled }

		[SerializeField] bool m_Interactable = true;
		[field: SerializeField] public Transition transition { get; set; } = Transition.ColorTint;
		[field: SerializeField] public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;

		public bool interactable
		{
			get { return m_Interactable; }
			set
			{
				if (m_Interactable == value) return;
				m_Interactable = value;
				DoStateTransition(value ? SelectionState.Normal : SelectionState.Disabled, false);
			}
		}

		public bool IsInteractable() { return m_Interactable; }

		protected virtual void DoStateTransition(SelectionState _state, bool _instant) { }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
	}

	public class ScrollRect : UIBehaviour
	{
		[field: SerializeField] public float verticalNormalizedPosition { get; set; } = 1f;
		public Vector2 velocity { get; set; }
		public virtual void StopMovement() { velocity = new Vector2(0f, 0f); }
	}

	public abstract class BaseMeshEffect : UIBehaviour
	{
		protected Graphic graphic { get { return GetComponent<Graphic>(); } }
		public abstract void ModifyMesh(VertexHelper _vh);
	}

	// Draws one copy of the vertices, moved by the effect distance, in the effect colour, below them
	public class Shadow : BaseMeshEffect
	{
		[field: SerializeField] public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
		[field: SerializeField] public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);

		public override void ModifyMesh(VertexHelper _vh)
		{
			var lVerts = new List<UIVertex>();
			_vh.GetUIVertexStream(lVerts);
			var lResult = new List<UIVertex>();
			foreach (UIVertex lV in lVerts)
				lResult.Add(new UIVertex { position = lV.position + (Vector3)effectDistance, color = effectColor });
			lResult.AddRange(lVerts);
			_vh.Clear();
			_vh.AddUIVertexTriangleStream(lResult);
		}
	}

	/// <summary>
	/// Outline adds one offset copy here, as Shadow does, while Unity's Outline adds four, one per
	/// diagonal direction.
	/// </summary>
	public class Outline : Shadow { }
}
