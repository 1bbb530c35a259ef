// Stand-in for Unity's UI (UnityEngine.UI): the widgets the scripts touch; draws nothing.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }
    public class Text : Graphic { public string text = ""; public Font font; }
    public class Image : Graphic { public Sprite sprite; }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        // A disabled, inactive or destroyed button takes no click.
        public bool Click()
        {
            if (!this || !enabled || !gameObject.activeInHierarchy) return false;
            onClick.Invoke();
            return true;
        }
    }

    public class Slider : MonoBehaviour
    {
        float v;
        public float value { get { return v; } set { v = Mathf.Clamp01(value); } }
    }

    public class InputField : MonoBehaviour { public string text = ""; }
    public class Outline : MonoBehaviour { }
    public class RectMask2D : MonoBehaviour { }

    public struct UIVertex
    {
        public Vector3 position;
    }

    public class VertexHelper
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        public int currentVertCount { get { return verts.Count; } }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = verts[i]; }
        /// <summary>
        /// The color and uv0 arguments are dropped and only the position is kept, unlike Unity,
        /// which stores all three on the vertex.
        /// </summary>
        public void AddVert(Vector3 position, Color color, Vector2 uv0) { verts.Add(new UIVertex { position = position }); }
    }
}
