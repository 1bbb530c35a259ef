// Stand-in for the Coffee.UIExtensions (UIEffect) library parts the demo uses: the EffectArea enum and a captured image that remembers it captured (renders nothing).
using System;
using UnityEngine;

namespace Coffee.UIExtensions
{
    public enum EffectArea { RectTransform, Character, Fit }

    public class UIEffectCapturedImage : MonoBehaviour
    {
        public bool captured;

        public void Capture()
        {
            Console.WriteLine("capture");
            captured = true;
        }
    }
}
