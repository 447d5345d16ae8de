/*
 * Calls Listen on every tutorial whose Flag shares no bit with the assigned State, and destroys
 * its own GameObject when there are none.
 */
using EvneTec.Infra.Core;
using EvneTec.Infra.Singleton;
using Sirenix.OdinInspector;
using UnityEngine;

namespace EvneTec.ForgingFighters.Tutorial
{
    public class TutorialManager : SerializedMonoBehaviour
    {
        public uint State
        {
            set
            {
                var anyListening = false;

                foreach (var tutorial in Tutorials)
                {
                    // e.g. State 5 (bits 1 and 4) with Flags 1, 2 and 4 starts only the Flag 2
                    // tutorial. A Flag of 0 never shares a bit, so that tutorial always listens,
                    // and each assignment calls Listen again.
                    if ((value & tutorial.Flag) != 0)
                    {
                        continue;
                    }

                    tutorial.Listen();
                    anyListening = true;
                }

                if (!anyListening)
                {
                    Destroy(gameObject);
                }
            }
        }

        public TutorialController[] Tutorials;
    }
}
