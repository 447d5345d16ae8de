/*
 * Tutorial step that waits for the "Battle" scene to unload, then requests the initial inventory
 * from the server. When the response arrives, it stops listening and turns on the shop
 * notification.
 */
using System;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.Notification;
using EvneTec.Infra.Core;
using EvneTec.Infra.Singleton;
using UnityEngine;

namespace EvneTec.ForgingFighters.Tutorial
{
    [Serializable]
    public class FirstEquipmentTutorial : TutorialController
    {
        public override void Listen()
        {
            Debug.Log("Listening for Tutorial First Equipment");
            SimpleSingleton<Flipflop>.Instance.SceneManager.SceneUnloaded.AddListener(OnSceneUnloaded);
        }

        private void OnSceneUnloaded(string sceneName)
        {
            if (sceneName != "Battle")
            {
                return;
            }

            // The listener stays attached until the response arrives, so each Battle unload before
            // then sends another request.
            Spark.GetInitialInventory(OnInitialInventory);
        }

        private void OnInitialInventory(BaseModel model)
        {
            Debug.Log("Initial inventory received! Check your inventory");
            SimpleSingleton<Flipflop>.Instance.SceneManager.SceneUnloaded.RemoveListener(OnSceneUnloaded);
            SimpleSingleton<Game>.Instance.Notification.SetActive(NotificationType.Shop, true);
        }
    }
}
