// Plain stand-in for the Unity engine: the components that src/ and the start use, holding their values only.
using System;

namespace UnityEngine
{
	public class AudioSource : Component
	{
		public float volume = 1, pitch = 1;
	}

	public class Renderer : Component
	{
		public int sortingLayerID, sortingOrder;
	}

	public class SpriteRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];
		public int numPositions
		{
			get { return positions.Length; }
			set { Array.Resize(ref positions, value); }
		}
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public class ParticleSystem : Component { }

	public class BoxCollider2D : Component
	{
		public Vector2 size = Vector2.one;
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Color color = Color.white;
	}

	public class Selectable : MonoBehaviour
	{
		/// <summary>
		/// Empty here; Unity's Selectable selects itself and enters its pressed state on pointer
		/// down.
		/// </summary>
		public virtual void OnPointerDown(EventSystems.PointerEventData eventData) { }
		public virtual void OnPointerUp(EventSystems.PointerEventData eventData) { }
	}
}
