// Stand-in for the Spine runtime: skeleton data, slots, skins with their attachments, and animation tracks, kept as plain data (nothing is drawn).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Spine
{
    /// <summary>
    /// A growable list, enumerable in order.
    /// </summary>
    public class ExposedList<T> : IEnumerable<T>
    {
        private readonly List<T> _items = new List<T>();

        public int Count { get { return _items.Count; } }

        public T this[int index] { get { return _items[index]; } }

        public void Add(T item)
        {
            _items.Add(item);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// A named animation of the given length in seconds.
    /// </summary>
    public class Animation
    {
        public Animation(string name, float duration)
        {
            Name = name;
            Duration = duration;
        }

        public string Name { get; }

        public float Duration { get; }
    }

    /// <summary>
    /// The setup data of a slot: its index, name and the attachment it shows in the setup pose
    /// (null for none).
    /// </summary>
    public class SlotData
    {
        public SlotData(int index, string name)
        {
            Index = index;
            Name = name;
        }

        public int Index { get; }

        public string Name { get; }

        public string AttachmentName { get; set; }
    }

    /// <summary>
    /// What a skeleton is made from. The host builds it: slots in order (SlotData index = position),
    /// skins (the customizer looks up "template") and animations.
    /// </summary>
    public class SkeletonData
    {
        public string Name { get; set; }

        public ExposedList<SlotData> Slots { get; } = new ExposedList<SlotData>();

        public ExposedList<Skin> Skins { get; } = new ExposedList<Skin>();

        public Skin DefaultSkin { get; set; }

        public ExposedList<Animation> Animations { get; } = new ExposedList<Animation>();

        /// <summary>
        /// Adds a slot at the next index.
        /// </summary>
        public SlotData AddSlot(string name, string attachmentName = null)
        {
            var slot = new SlotData(Slots.Count, name) { AttachmentName = attachmentName };
            Slots.Add(slot);
            return slot;
        }

        public Skin FindSkin(string skinName)
        {
            if (DefaultSkin != null && DefaultSkin.Name == skinName)
                return DefaultSkin;
            foreach (var skin in Skins)
            {
                if (skin.Name == skinName)
                    return skin;
            }
            return null;
        }

        public Animation FindAnimation(string animationName)
        {
            foreach (var animation in Animations)
            {
                if (animation.Name == animationName)
                    return animation;
            }
            return null;
        }
    }

    /// <summary>
    /// Something shown in a slot, found by name in a skin.
    /// </summary>
    public abstract class Attachment
    {
        protected Attachment(string name)
        {
            Name = name;
        }

        public string Name { get; }

        /// <summary>
        /// A copy of this attachment.
        /// </summary>
        public abstract Attachment Copy();

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A textured quad: the sprite it shows (placeholder art) and its tint (1,1,1,1 keeps the sprite's colours).
    /// </summary>
    public class RegionAttachment : Attachment
    {
        public RegionAttachment(string name) : base(name)
        {
        }

        public UnityEngine.Sprite Sprite { get; set; }

        public float R { get; set; } = 1;

        public float G { get; set; } = 1;

        public float B { get; set; } = 1;

        public float A { get; set; } = 1;

        public override Attachment Copy()
        {
            return new RegionAttachment(Name) { Sprite = Sprite, R = R, G = G, B = B, A = A };
        }
    }

    /// <summary>
    /// Attachments keyed by slot index and attachment name.
    /// </summary>
    public class Skin
    {
        public Skin(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public Dictionary<(int SlotIndex, string Name), Attachment> Attachments { get; } = new Dictionary<(int SlotIndex, string Name), Attachment>();

        public void AddAttachment(int slotIndex, string name, Attachment attachment)
        {
            Attachments[(slotIndex, name)] = attachment;
        }

        /// <summary>
        /// Null when the skin has none under that key.
        /// </summary>
        public Attachment GetAttachment(int slotIndex, string name)
        {
            Attachment attachment;
            Attachments.TryGetValue((slotIndex, name), out attachment);
            return attachment;
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A slot of a skeleton and the attachment it shows now.
    /// </summary>
    public class Slot
    {
        public Slot(SlotData data)
        {
            Data = data;
        }

        public SlotData Data { get; }

        public Attachment Attachment { get; set; }
    }

    /// <summary>
    /// One instance of a skeleton: its slots and current skin.
    /// </summary>
    public class Skeleton
    {
        public Skeleton(SkeletonData data)
        {
            Data = data;
            foreach (var slotData in data.Slots)
                Slots.Add(new Slot(slotData));
            SetSlotsToSetupPose();
        }

        public SkeletonData Data { get; }

        public ExposedList<Slot> Slots { get; } = new ExposedList<Slot>();

        public Skin Skin { get; private set; }

        /// <summary>
        /// With no previous skin, each slot takes the new skin's attachment named by its setup
        /// attachment; otherwise slots keep theirs until SetSlotsToSetupPose.
        /// </summary>
        public void SetSkin(Skin newSkin)
        {
            if (newSkin != null && Skin == null)
            {
                for (var i = 0; i < Slots.Count; i++)
                {
                    var name = Slots[i].Data.AttachmentName;
                    var attachment = name == null ? null : newSkin.GetAttachment(i, name);
                    if (attachment != null)
                        Slots[i].Attachment = attachment;
                }
            }
            Skin = newSkin;
        }

        /// <summary>
        /// Each slot shows its setup attachment, from the current skin or else the default skin.
        /// </summary>
        public void SetSlotsToSetupPose()
        {
            for (var i = 0; i < Slots.Count; i++)
            {
                var name = Slots[i].Data.AttachmentName;
                Slots[i].Attachment = name == null ? null : GetAttachment(i, name);
            }
        }

        public void SetToSetupPose()
        {
            SetSlotsToSetupPose();
        }

        public Attachment GetAttachment(int slotIndex, string attachmentName)
        {
            var attachment = Skin?.GetAttachment(slotIndex, attachmentName);
            return attachment ?? Data.DefaultSkin?.GetAttachment(slotIndex, attachmentName);
        }

        /// <summary>
        /// -1 when there is no slot of that name.
        /// </summary>
        public int FindSlotIndex(string slotName)
        {
            for (var i = 0; i < Slots.Count; i++)
            {
                if (Slots[i].Data.Name == slotName)
                    return i;
            }
            return -1;
        }
    }

    /// <summary>
    /// An animation playing or queued on a track. Delay counts from the start of the entry before it.
    /// </summary>
    public class TrackEntry
    {
        public Animation Animation { get; internal set; }

        public bool Loop { get; internal set; }

        public float Delay { get; internal set; }

        public float TrackTime { get; internal set; }

        public TrackEntry Next { get; internal set; }

        public override string ToString()
        {
            return Animation.Name;
        }
    }

    /// <summary>
    /// Tracks of animations: each track has a current entry and a queue that follows it.
    /// </summary>
    public class AnimationState
    {
        private readonly SkeletonData _data;
        private readonly List<TrackEntry> _tracks = new List<TrackEntry>();

        public AnimationState(SkeletonData data)
        {
            _data = data;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < _tracks.Count ? _tracks[trackIndex] : null;
        }

        /// <summary>
        /// Plays the animation now, dropping what was playing and queued on the track.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            var entry = NewEntry(animationName, loop, 0);
            while (_tracks.Count <= trackIndex)
                _tracks.Add(null);
            _tracks[trackIndex] = entry;
            return entry;
        }

        /// <summary>
        /// Queues the animation after the track's last entry. A delay of 0 or less counts from that
        /// entry's end (a looping one's current loop); an empty track plays it now.
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var last = GetCurrent(trackIndex);
            if (last == null)
                return SetAnimation(trackIndex, animationName, loop);
            while (last.Next != null)
                last = last.Next;
            if (delay <= 0)
            {
                var duration = last.Animation.Duration;
                if (duration <= 0)
                    delay += last.TrackTime;
                else if (last.Loop)
                    delay += duration * (1 + (int)(last.TrackTime / duration));
                else
                    delay += duration;
            }
            var entry = NewEntry(animationName, loop, Math.Max(0, delay));
            last.Next = entry;
            return entry;
        }

        public void ClearTracks()
        {
            _tracks.Clear();
        }

        /// <summary>
        /// Advances every track; a queued entry becomes current once its delay has passed.
        /// </summary>
        public void Update(float delta)
        {
            for (var i = 0; i < _tracks.Count; i++)
            {
                var current = _tracks[i];
                if (current == null)
                    continue;
                current.TrackTime += delta;
                while (current.Next != null && current.TrackTime >= current.Next.Delay)
                {
                    current.Next.TrackTime = current.TrackTime - current.Next.Delay;
                    current = current.Next;
                }
                _tracks[i] = current;
            }
        }

        private TrackEntry NewEntry(string animationName, bool loop, float delay)
        {
            var animation = _data.FindAnimation(animationName);
            if (animation == null)
                throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
            return new TrackEntry { Animation = animation, Loop = loop, Delay = delay };
        }
    }
}
