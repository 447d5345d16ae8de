/*
 * Maps each ActionID to the Spine animation name and loop flag that FighterAnimator plays. Some
 * actions share a clip: Attack and Counter both play "attack", and TakeDamage and
 * TakeCounterDamage both play "take_damage".
 */
using System.Collections.Generic;

namespace EvneTec.ForgingFighters.Character {
    public class ActionAnimationItem {
        public string Name;
        public bool Loop;
    }
    
    public static class ActionAnimation {
        /// <summary>
        /// Only Idle loops; every other entry plays once. An ActionID with no entry here makes
        /// FighterAnimator's lookup throw KeyNotFoundException.
        /// </summary>
        public static readonly Dictionary<ActionID, ActionAnimationItem> Animations = new() {
            {ActionID.Attack,           new ActionAnimationItem{Name = "attack",       Loop = false}},
            {ActionID.Counter,          new ActionAnimationItem{Name = "attack",       Loop = false}},
            {ActionID.Base,             new ActionAnimationItem{Name = "base",         Loop = false}},
            {ActionID.BaseIdle,         new ActionAnimationItem{Name = "base_idle",    Loop = false}},
            {ActionID.Death,            new ActionAnimationItem{Name = "defeat",       Loop = false}},
            {ActionID.Dodge,            new ActionAnimationItem{Name = "dodge",        Loop = false}},
            {ActionID.Idle,             new ActionAnimationItem{Name = "idle",         Loop = true }},
            {ActionID.Retreat,          new ActionAnimationItem{Name = "retreat",      Loop = false}},
            {ActionID.Sprint,           new ActionAnimationItem{Name = "sprint",       Loop = false}},
            {ActionID.TakeDamage,       new ActionAnimationItem{Name = "take_damage",  Loop = false}},
            {ActionID.TakeCounterDamage,new ActionAnimationItem{Name = "take_damage",  Loop = false}},
            {ActionID.Victory,          new ActionAnimationItem{Name = "victory",      Loop = false}},
        };
    }
}
