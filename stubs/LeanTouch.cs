// Stand-in for the Lean Touch add-on (namespace Lean), which no registry serves: own code written
// from its one caller. A LeanTouch in the scene follows the touches and raises OnFingerSwipe when a
// finger that moved far enough is lifted.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
    public class LeanFinger
    {
        public Vector2 StartScreenPosition, ScreenPosition;
        public Ray GetStartRay() => Camera.main.ScreenPointToRay(StartScreenPosition);
    }

    public class LeanTouch : MonoBehaviour
    {
        public static event Action<LeanFinger> OnFingerSwipe;
        /// <summary>Pixels a finger must travel for its lift to count as a swipe.</summary>
        public float SwipeThreshold = 50;
        readonly Dictionary<int, LeanFinger> fingers = new Dictionary<int, LeanFinger>();

        void Update()
        {
            foreach (var touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                    fingers[touch.fingerId] = new LeanFinger { StartScreenPosition = touch.position, ScreenPosition = touch.position };
                else if (fingers.TryGetValue(touch.fingerId, out var finger))
                {
                    finger.ScreenPosition = touch.position;
                    if (touch.phase != TouchPhase.Ended) continue;
                    fingers.Remove(touch.fingerId);
                    if ((finger.ScreenPosition - finger.StartScreenPosition).magnitude >= SwipeThreshold)
                        OnFingerSwipe?.Invoke(finger);
                }
            }
        }

        internal static void Reset() => OnFingerSwipe = null;
    }
}
