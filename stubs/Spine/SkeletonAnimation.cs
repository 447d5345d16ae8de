// Stand-in for the Spine Unity runtime: the skeleton data asset and the SkeletonAnimation component, plus the colour extension.
using System;
using UnityEngine;

namespace Spine.Unity
{
    /// <summary>
    /// The asset a SkeletonAnimation is built from; the host sets <see cref="SkeletonData"/>.
    /// </summary>
    public class SkeletonDataAsset : ScriptableObject
    {
        public SkeletonData SkeletonData;

        public SkeletonData GetSkeletonData(bool quiet)
        {
            return SkeletonData;
        }
    }

    /// <summary>
    /// Holds a skeleton built from <see cref="skeletonDataAsset"/>. Needs a MeshRenderer beside it.
    /// </summary>
    [RequireComponent(typeof(MeshRenderer))]
    public class SkeletonRenderer : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;

        [NonSerialized]
        public Skeleton skeleton;

        /// <summary>
        /// Builds the skeleton (and state) from the asset, unless already built and not overwriting.
        /// </summary>
        public virtual void Initialize(bool overwrite)
        {
            if (skeleton != null && !overwrite)
                return;
            skeleton = new Skeleton(skeletonDataAsset.GetSkeletonData(false));
        }

        /// <summary>
        /// Each instance gets its own skeleton, so copies never share the original's.
        /// </summary>
        protected virtual void Awake()
        {
            Initialize(true);
        }
    }

    /// <summary>
    /// A skeleton with animation tracks, advanced each frame by scaled time.
    /// </summary>
    public class SkeletonAnimation : SkeletonRenderer
    {
        [NonSerialized]
        public Spine.AnimationState state;

        public Spine.AnimationState AnimationState
        {
            get { return state; }
        }

        public override void Initialize(bool overwrite)
        {
            if (skeleton != null && !overwrite)
                return;
            base.Initialize(overwrite);
            state = new Spine.AnimationState(skeleton.Data);
        }

        public void Update(float deltaTime)
        {
            state?.Update(deltaTime);
        }

        private void Update()
        {
            Update(Time.deltaTime);
        }
    }

    /// <summary>
    /// Unity-side helpers on Spine objects.
    /// </summary>
    public static class SkeletonExtensions
    {
        public static void SetColor(this RegionAttachment attachment, Color color)
        {
            attachment.R = color.r;
            attachment.G = color.g;
            attachment.B = color.b;
            attachment.A = color.a;
        }
    }
}
