// Stand-in for Spine.Unity.SkeletonGraphic, Spine.AnimationState and Spine.TrackEntry (Spine runtime): keeps the animation it was set to.
using System.Collections.Generic;

namespace Spine
{
    public class TrackEntry
    {
        public string AnimationName { get; internal set; }
    }

    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> m_Tracks = new Dictionary<int, TrackEntry>();

        /// <summary>
        /// Any animation name is accepted and loop is ignored here, unlike Spine, which throws for
        /// an animation that is not in the skeleton data.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry();
            entry.AnimationName = animationName;
            m_Tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return m_Tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic
    {
        private Spine.AnimationState m_AnimationState;

        public Spine.AnimationState AnimationState
        {
            get
            {
                if (m_AnimationState == null)
                {
                    m_AnimationState = new Spine.AnimationState();
                }
                return m_AnimationState;
            }
        }
    }
}
