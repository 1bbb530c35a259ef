/*
 * Button handlers for an effect demo scene. They enable the mask at start, set Time.timeScale, and
 * trigger Open, Close or Capture on panel animators. They also switch this object's Canvas between
 * overlay and camera modes.
 */
using UnityEngine;
using UnityEngine.Sprites;
using UnityEngine.UI;

namespace Coffee.UIExtensions
{
    public class UIEffect_Demo : MonoBehaviour
    {
        [SerializeField]
        private RectMask2D mask;

        private void Start()
        {
            if (mask)
            {
                mask.enabled = true;
            }
        }

        //--------------------------------------------------
        // for UI buttons
        //--------------------------------------------------
        public void SetTimeScale(float scale)
        {
            Time.timeScale = scale;
        }

        public void Open(Animator anim)
        {
            // The child UIEffectCapturedImage captures before the panel is activated and the
            // "Open" trigger fires.
            anim.GetComponentInChildren<UIEffectCapturedImage>().Capture();
            anim.gameObject.SetActive(true);
            anim.SetTrigger("Open");
        }

        public void Close(Animator anim)
        {
            anim.SetTrigger("Close");
        }

        public void Capture(Animator anim)
        {
            anim.GetComponentInChildren<UIEffectCapturedImage>().Capture();
            anim.SetTrigger("Capture");
        }

        public void SetCanvasOverlay(bool isOverlay)
        {
            // Needs a Canvas on this same GameObject.
            GetComponent<Canvas>().renderMode = isOverlay ? RenderMode.ScreenSpaceOverlay : RenderMode.ScreenSpaceCamera;
        }
    }
}
