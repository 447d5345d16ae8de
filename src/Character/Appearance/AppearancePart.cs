/*
 * Base asset for a face or hair part: a list of sprites, each tagged with the AppearanceSlot it
 * fills on the skeleton.
 */
using System;
using UnityEngine;

namespace EvneTec.ForgingFighters.Character.Appearance {
    public abstract class AppearancePart : ScriptableObject {
        public AppearanceAttachment[] Attachments;
    }

    [Serializable]
    public class AppearanceAttachment {
        public Sprite Sprite;
        public AppearanceSlot Slot;
    }

}
