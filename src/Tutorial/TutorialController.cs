/*
 * Base for tutorial steps. Listen starts watching for the step's trigger, and Flag holds the bits
 * that TutorialManager tests against its State value.
 */
using System;
using EvneTec.Infra.Core;
using EvneTec.Infra.Singleton;
using UnityEngine.Events;

namespace EvneTec.ForgingFighters.Tutorial
{
    [Serializable]
    public abstract class TutorialController
    {
        public abstract void Listen();

        public uint Flag;
    }
}
