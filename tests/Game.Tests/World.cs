using System;
using System.IO;
using System.Reflection;
using EvneTec.ForgingFighters.Battle;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.OpponentList;
using EvneTec.ForgingFighters.Store;
using GameSparks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvneTec.ForgingFighters.Tests
{
    /// <summary>
    /// Base of every test: the engine stand-in is one world, so each test starts from a reset world,
    /// a reset server stand-in and the game's static state as a new process has it.
    /// </summary>
    public abstract class World
    {
        protected World()
        {
            GameSparksServer.Reset();
            // Saved options, credentials and cached game properties stay with their own test, in a
            // folder of the tests' own, whatever GAME_DATA_PATH the user has set.
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(AppContext.BaseDirectory, "persistent"));
            if (Directory.Exists(Application.persistentDataPath))
                Directory.Delete(Application.persistentDataPath, true);
            EngineHost.Reset();
            Spark.Ready = false;
            SharedData.Set(BattleController.BattleDataKey, null);
            Clear(typeof(OpponentListController), "_lastList");
            Clear(typeof(FighterController), "_inventoryModel");
            Clear(typeof(FighterController), "_marketModel");
            Clear(typeof(StoreManager), "_storeController");
            Clear(typeof(StoreManager), "_storeExtensionProvider");
        }

        private static void Clear(Type type, string field)
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        }
    }
}
