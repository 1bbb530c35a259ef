// Stand-in for Unity's UI (UnityEngine.UI): the widgets the scripts touch; draws nothing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }
    public class MaskableGraphic : Graphic { }
    public class Text : MaskableGraphic { public string text = ""; public Font font; }
    public class Image : MaskableGraphic { public Sprite sprite; }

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
        float v, min, max = 1;
        public float minValue { get { return min; } set { min = value; this.value = v; } }
        public float maxValue { get { return max; } set { max = value; this.value = v; } }
        public float value { get { return v; } set { v = Mathf.Clamp(value, min, max); } }
    }

    public class InputField : MonoBehaviour { public string text = ""; }
    public class Outline : MonoBehaviour { }
    public class RectMask2D : MonoBehaviour { }

    public struct UIVertex
    {
        public Vector3 position, normal;
        public Vector4 tangent;
        public Color color;
        public Vector2 uv0;
    }

    public class VertexHelper : IDisposable
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        public int currentVertCount { get { return verts.Count; } }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = verts[i]; }
        public void AddVert(UIVertex v) { verts.Add(v); }
        public void AddVert(Vector3 position, Color color, Vector2 uv0) { verts.Add(new UIVertex { position = position, color = color, uv0 = uv0 }); }
        public void Dispose() { }
    }
}
