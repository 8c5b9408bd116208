// Stand-in for the ProCamera2D camera add-on (Com.LuisPedroFonseca.ProCamera2D): follow, numeric/trigger boundaries (clamp the camera centre), shake.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    [Serializable]
    public class CameraTarget
    {
        public Transform TargetTransform;
        public Vector2 TargetOffset;
    }

    public class ProCamera2D : MonoBehaviour
    {
        public List<CameraTarget> CameraTargets = new List<CameraTarget>();
        public float HorizontalFollowSmoothness = 0.15f, VerticalFollowSmoothness = 0.15f;
        [NonSerialized] internal Vector2 shakeOffset;
        [NonSerialized] Vector2 center;
        [NonSerialized] bool hasCenter;

        /// <summary>
        /// resetSize and resetExtensions are ignored in this stub.
        /// </summary>
        public void Reset(bool centerOnTargets = true, bool resetSize = true, bool resetExtensions = true)
        {
            Vector2 p = transform.position;
            center = centerOnTargets && Target(out Vector2 t) ? t : p;
            hasCenter = true;
            Apply();
        }

        bool Target(out Vector2 pos)
        {
            pos = default(Vector2);
            if (CameraTargets.Count == 0 || CameraTargets[0].TargetTransform == null) return false;
            pos = (Vector2)CameraTargets[0].TargetTransform.position + CameraTargets[0].TargetOffset;
            return true;
        }

        static float Follow(float from, float to, float smooth, float dt) { return smooth <= 0 ? to : from + (to - from) * Mathf.Clamp01(dt / smooth); }

        void Update()
        {
            if (!hasCenter) { center = transform.position; hasCenter = true; }
            if (Target(out Vector2 t))
            {
                float dt = Time.deltaTime;
                center.x = Follow(center.x, t.x, HorizontalFollowSmoothness, dt);
                center.y = Follow(center.y, t.y, VerticalFollowSmoothness, dt);
            }
            Apply();
        }

        void Apply()
        {
            Vector2 c = center;
            ProCamera2DNumericBoundaries b = GetComponent<ProCamera2DNumericBoundaries>();
            if (b != null && b.enabled)
            {
                // Boundaries clamp the camera centre in this stub; ProCamera2D keeps the visible
                // edges of the view inside them.
                c.x = Clamp(c.x, b.UseLeftBoundary ? b.LeftBoundary : float.MinValue, b.UseRightBoundary ? b.RightBoundary : float.MaxValue);
                c.y = Clamp(c.y, b.UseBottomBoundary ? b.BottomBoundary : float.MinValue, b.UseTopBoundary ? b.TopBoundary : float.MaxValue);
            }
            center = c;
            transform.position = new Vector3(c.x + shakeOffset.x, c.y + shakeOffset.y, transform.position.z);
        }

        static float Clamp(float v, float min, float max) { return min > max ? (min + max) / 2 : Math.Max(min, Math.Min(max, v)); }
    }

    public class ProCamera2DNumericBoundaries : MonoBehaviour
    {
        public bool UseLeftBoundary = true, UseRightBoundary = true, UseTopBoundary = true, UseBottomBoundary = true;
        public float LeftBoundary = -10, RightBoundary = 10, TopBoundary = 10, BottomBoundary = -10;
        [NonSerialized] public ProCamera2DTriggerBoundaries CurrentBoundariesTrigger;
    }

    public class ProCamera2DTriggerBoundaries : MonoBehaviour
    {
        public bool UseLeftBoundary = true, UseRightBoundary = true, UseTopBoundary = true, UseBottomBoundary = true;
        public float LeftBoundary = -10, RightBoundary = 10, TopBoundary = 10, BottomBoundary = -10;

        public void SetBoundaries()
        {
            ProCamera2DNumericBoundaries b = Camera.main != null ? Camera.main.GetComponent<ProCamera2DNumericBoundaries>() : FindObjectOfType<ProCamera2DNumericBoundaries>();
            if (b == null) return;
            Vector3 p = transform.position;
            b.UseLeftBoundary = UseLeftBoundary; b.LeftBoundary = p.x + LeftBoundary;
            b.UseRightBoundary = UseRightBoundary; b.RightBoundary = p.x + RightBoundary;
            b.UseTopBoundary = UseTopBoundary; b.TopBoundary = p.y + TopBoundary;
            b.UseBottomBoundary = UseBottomBoundary; b.BottomBoundary = p.y + BottomBoundary;
            b.CurrentBoundariesTrigger = this;
        }
    }

    public class ProCamera2DShake : MonoBehaviour
    {
        public float Duration = 0.3f, Strength = 0.2f;
        [NonSerialized] float left;

        /// <summary>
        /// The preset is ignored in this stub and every shake uses Duration and Strength;
        /// ProCamera2D shakes with the chosen preset's settings.
        /// </summary>
        public void Shake(int presetIndex) { left = Duration; }

        void Update()
        {
            ProCamera2D cam = GetComponent<ProCamera2D>();
            if (cam == null) return;
            left = Math.Max(0, left - Time.deltaTime);
            cam.shakeOffset = left > 0 ? UnityEngine.Random.insideUnitCircle * Strength * (left / Duration) : Vector2.zero;
        }
    }

    public class ProCamera2DForwardFocus : MonoBehaviour
    {
        /// <summary>
        /// Forward focus, limit distance and transition effects do nothing in this stub, unlike in
        /// ProCamera2D.
        /// </summary>
        public float LeftFocus = 0.25f, RightFocus = 0.25f;
    }

    public class ProCamera2DLimitDistance : MonoBehaviour { }

    public class ProCamera2DTransitionsFX : MonoBehaviour { }
}
