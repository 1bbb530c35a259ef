/*
 * Chooses the rectangle a UI effect is mapped over, based on EffectArea. It is the graphic's rect,
 * a unit rect for per-character effects, or the bounding box of the mesh's current vertices for
 * Fit. It can then be stretched to an aspect ratio.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Coffee.UIExtensions
{
    public static class EffectAreaExtensions
    {
        static readonly Rect rectForCharacter = new Rect(0, 0, 1, 1);

        public static Rect GetEffectArea(this EffectArea area, VertexHelper vh, Graphic graphic, float aspectRatio = -1)
        {
            Rect rect = new Rect();

            switch (area)
            {
                case EffectArea.RectTransform:
                    rect = graphic.rectTransform.rect;
                    break;

                case EffectArea.Character:
                    rect = rectForCharacter;
                    break;

                case EffectArea.Fit:
                    UIVertex vertex = new UIVertex();

                    // Bounds start inverted so the first vertex sets them. With no vertices the
                    // rect stays inverted, with min at MaxValue and max at MinValue.
                    float min = float.MaxValue;
                    rect.yMin = min;
                    rect.xMin = min;
                    min = float.MinValue;
                    rect.yMax = min;
                    rect.xMax = min;

                    for (int i = 0; i < vh.currentVertCount; i++)
                    {
                        vh.PopulateUIVertex(ref vertex, i);
                        rect.xMin = Mathf.Min(rect.xMin, vertex.position.x);
                        rect.yMin = Mathf.Min(rect.yMin, vertex.position.y);
                        rect.xMax = Mathf.Max(rect.xMax, vertex.position.x);
                        rect.yMax = Mathf.Max(rect.yMax, vertex.position.y);
                    }
                    break;

                default:
                    rect = graphic.rectTransform.rect;
                    break;
            }

            // Adjust ratio.
            if (0 < aspectRatio)
            {
                // Only a positive aspectRatio applies; the default -1 skips this. A 100×200 rect
                // with ratio 1 becomes 200 wide, and a 300×100 rect with ratio 2 becomes 150 high.
                // Setting width or height keeps xMin and yMin fixed.
                if (rect.width < rect.height)
                {
                    rect.width = rect.height * aspectRatio;
                }
                else
                {
                    rect.height = rect.width / aspectRatio;
                }
            }

            return rect;
        }
    }
}
