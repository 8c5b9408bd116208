// Stand-in for the Spine skeletal animation runtime (Spine, Spine.Unity, Spine.Unity.Modules) with placeholder skeleton data.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class EventData { public string Name; public EventData(string name) { Name = name; } }

    public class Event
    {
        public EventData Data;
        public float Time;
        public Event(float time, EventData data) { Time = time; Data = data; }
    }

    public class Animation
    {
        public string Name;
        public float duration;
        public List<Event> Events = new List<Event>();
    }

    public class Skin { public string Name; public Skin(string name) { Name = name; } }

    public class SkeletonData
    {
        public List<Animation> Animations = new List<Animation>();
        public List<Skin> Skins = new List<Skin>();
        public Animation FindAnimation(string name) { return Animations.Find(a => a.Name == name); }
        public Skin FindSkin(string name) { return Skins.Find(s => s.Name == name); }
    }

    public class Skeleton
    {
        public SkeletonData data;
        public Skin Skin;
        public Skeleton(SkeletonData data) { this.data = data; }

        public void SetSkin(string skinName)
        {
            Skin s = data.FindSkin(skinName);
            if (s == null) throw new ArgumentException("Skin not found: " + skinName, "skinName");
            Skin = s;
        }
    }

    public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

    public class TrackEntry
    {
        public Animation Animation;
        public int TrackIndex;
        public bool Loop;
        public float trackTime;
        internal bool completed;
    }

    public class AnimationState
    {
        readonly SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        public event TrackEntryEventDelegate Event;
        public AnimationState(SkeletonData data) { this.data = data; }

        public TrackEntry GetCurrent(int trackIndex) { return trackIndex < tracks.Count ? tracks[trackIndex] : null; }
        public void ClearTrack(int trackIndex) { if (trackIndex < tracks.Count) tracks[trackIndex] = null; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation a = data.FindAnimation(animationName);
            if (a == null) throw new ArgumentException("Animation not found: " + animationName, "animationName");
            while (tracks.Count <= trackIndex) tracks.Add(null);
            TrackEntry e = new TrackEntry { Animation = a, TrackIndex = trackIndex, Loop = loop };
            tracks[trackIndex] = e;
            return e;
        }

        /// <summary>
        /// Advances each unfinished track and raises Event callbacks straight from Update, and no
        /// skeleton is posed; the Spine runtime raises its events while applying the state to a
        /// skeleton.
        /// </summary>
        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
                if (tracks[i] != null && !tracks[i].completed) Advance(tracks[i], delta);
        }

        void Advance(TrackEntry e, float dt)
        {
            float dur = e.Animation.duration, from = e.trackTime, to = from + dt;
            e.trackTime = to;
            bool loop = e.Loop && dur > 0;
            int c = loop ? (int)Math.Floor(from / dur) : 0;
            float lo = from - c * dur;
            for (int n = 0; n < 100; n++, c++, lo = 0)
            {
                float cs = c * dur;
                bool ends = to >= cs + dur;
                foreach (Event ev in e.Animation.Events.ToArray())
                {
                    if (ev.Time < lo || (ends ? ev.Time > dur : ev.Time >= to - cs)) continue;
                    Event?.Invoke(e, ev);
                    if (GetCurrent(e.TrackIndex) != e) return;
                }
                if (!ends) return;
                if (!loop) e.completed = true;
                if (!loop || GetCurrent(e.TrackIndex) != e) return;
            }
        }
    }
}

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SpineAttributeBase : Attribute
    {
        public SpineAttributeBase(string startsWith = "", string dataField = "", bool includeNone = true) { }
    }
    public class SpineEvent : SpineAttributeBase { public SpineEvent(string startsWith = "", string dataField = "", bool includeNone = true) : base(startsWith, dataField, includeNone) { } }
    public class SpineSkin : SpineAttributeBase { }
    public class SpineAnimation : SpineAttributeBase { }

    public class SkeletonDataAsset : ScriptableObject
    {
        [NonSerialized] readonly SkeletonData data = new SkeletonData();
        /// <summary>
        /// Returns the in-memory data filled through AddAnimation and AddSkin and ignores quiet,
        /// whereas the Spine asset parses its exported skeleton file.
        /// </summary>
        public SkeletonData GetSkeletonData(bool quiet) { return data; }

        /// <summary>
        /// Not a member of Spine's asset: animations get into the data only this way here; a later
        /// call with the same name replaces the earlier animation, and its events are kept sorted
        /// by time.
        /// </summary>
        public SkeletonDataAsset AddAnimation(string name, float duration, params (float time, string eventName)[] events)
        {
            Spine.Animation a = new Spine.Animation { Name = name, duration = duration };
            foreach (var ev in events) a.Events.Add(new Spine.Event(ev.time, new EventData(ev.eventName)));
            a.Events.Sort((x, y) => x.Time.CompareTo(y.Time));
            data.Animations.RemoveAll(x => x.Name == name);
            data.Animations.Add(a);
            return this;
        }

        public SkeletonDataAsset AddSkin(string name)
        {
            if (data.FindSkin(name) == null) data.Skins.Add(new Skin(name));
            return this;
        }
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        [SpineSkin] public string initialSkinName = "default";
        [NonSerialized] protected Skeleton skeleton;
        [NonSerialized] public bool valid;
        public Skeleton Skeleton { get { Initialize(false); return skeleton; } }

        protected virtual void Awake() { Initialize(false); }

        public virtual void Initialize(bool overwrite)
        {
            if (valid && !overwrite) return;
            valid = false;
            if (skeletonDataAsset == null) return;
            SkeletonData d = skeletonDataAsset.GetSkeletonData(false);
            skeleton = new Skeleton(d);
            if (!string.IsNullOrEmpty(initialSkinName) && initialSkinName != "default") skeleton.SetSkin(initialSkinName);
            valid = true;
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        [NonSerialized] Spine.AnimationState _state;
        [SerializeField] string _animationName;
        public bool loop;
        public float timeScale = 1;

        public Spine.AnimationState state { get { Initialize(false); return _state; } }

        public string AnimationName
        {
            get { TrackEntry e = state?.GetCurrent(0); return e == null ? null : e.Animation.Name; }
            set
            {
                Initialize(false);
                if (_state == null) { _animationName = value; return; }
                TrackEntry cur = _state.GetCurrent(0);
                if (cur != null && cur.Animation.Name == value) return;
                _animationName = value;
                if (string.IsNullOrEmpty(value)) _state.ClearTrack(0);
                else if (skeleton.data.FindAnimation(value) == null) Debug.LogWarning("Spine: no animation '" + value + "' in " + skeletonDataAsset.name);
                else _state.SetAnimation(0, value, loop);
            }
        }

        public override void Initialize(bool overwrite)
        {
            if (valid && !overwrite) return;
            base.Initialize(overwrite);
            if (!valid) return;
            _state = new Spine.AnimationState(skeleton.data);
            if (!string.IsNullOrEmpty(_animationName) && skeleton.data.FindAnimation(_animationName) != null) _state.SetAnimation(0, _animationName, loop);
        }

        protected virtual void Update()
        {
            Initialize(false);
            if (valid) _state.Update(Time.deltaTime * timeScale);
        }
    }

    public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
    }
}

namespace Spine.Unity.Modules
{
    public class SkeletonGhost : MonoBehaviour
    {
        /// <summary>
        /// Only holds the flag; no ghost images are drawn, unlike Spine's SkeletonGhost.
        /// </summary>
        public bool ghostingEnabled = true;
    }
}
