/*
 * Holds two parsers for a fighter. FighterInfoModel reads the profile: name, origin, appearance,
 * voice, offline coins, tutorial state, flags and beta reward. FighterModel reads progress and
 * state: reputation, rank, attributes, level and XP bounds, equipment, energy, training and
 * wallet. Keys read with .Value are required and throw when missing, while the rest fall back to
 * defaults or null.
 */
using EvneTec.ForgingFighters.Model;
using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    public class FighterInfoModel : BaseModel
    {
        public string Name;
        public Origin Origin;
        public AppearanceModel Appearance;
        public int Voice;
        public int OfflineCoins;
        public int TutorialState;
        public bool HasUnfinishedBattle;
        public bool AgreedWithBeta;
        public BetaRewardModel BetaReward;

        public static FighterInfoModel FromData(GSData data)
        {
            // Absent data yields null instead of an empty model.
            if(data == null)
                return null;

            var model = new FighterInfoModel();
            model.Name = data.GetString("name");
            // "origin" is required and is cast directly to Origin.
            model.Origin = (Origin)data.GetInt("origin").Value;
            model.Appearance = AppearanceModel.FromData(data.GetGSData("appearance"));
            model.Voice = data.GetInt("voice") ?? 0;
            model.OfflineCoins = data.GetInt("offlineCoins") ?? 0;
            model.TutorialState = data.GetInt("tutorialState") ?? 0;
            model.HasUnfinishedBattle = data.GetBoolean("hasUnfinishedBattle") ?? false;
            model.AgreedWithBeta = data.GetBoolean("agreedWithBeta") ?? false;
            // BetaReward is null when "betaReward" is absent.
            model.BetaReward = BetaRewardModel.FromData(data.GetGSData("betaReward"));
            return model;
        }
    }

    /// <summary>
    /// Data of a fighter.
    /// </summary>
    public class FighterModel : BaseModel
    {
        public int Reputation;
        public int Rank;
        public AttributeGroupModel Attributes;        
        public int FreeAttributePoints;
        public int Level;
        public int TotalXP;
        public int LastLevelXP;
        public int NextLevelXP;
        public EquipmentGroupModel Equipment;
        public bool HideHeadgear;
        public EnergyModel Energy;
        public TrainStateModel TrainingState;
        public WalletModel Wallet;

        /// <summary>
        /// Has no null check on data, unlike FighterInfoModel.FromData.
        /// </summary>
        public static FighterModel FromData(GSData data)
        {
            var model = new FighterModel();
            // Reputation, rank, level, both XP bounds and total XP are required; any missing one
            // makes .Value throw.
            model.Reputation = data.GetInt("reputation").Value;
            model.Rank = data.GetInt("rank").Value;
            model.Attributes = AttributeGroupModel.FromData(data.GetGSData("attributes"));
            model.FreeAttributePoints = data.GetInt("freeAttributePoints") ?? 0;
            model.Level = data.GetInt("level").Value;         
            model.LastLevelXP = data.GetInt("lastLevelXP").Value;
            model.NextLevelXP = data.GetInt("nextLevelXP").Value;
            // TotalXP comes from the key "xp", not "totalXP".
            model.TotalXP = data.GetInt("xp").Value;
            model.Equipment = EquipmentGroupModel.FromData(data.GetGSData("equipment"));
            // A missing flag means the headgear is shown.
            model.HideHeadgear = data.GetBoolean("hideHeadgear") ?? false;
            model.Energy = EnergyModel.FromData(data.GetGSData("energy"));
            model.TrainingState = TrainStateModel.FromData(data.GetGSData("trainingState"));
            model.Wallet = WalletModel.FromData(data.GetGSData("wallet"));
            return model;
        }
    }
}
