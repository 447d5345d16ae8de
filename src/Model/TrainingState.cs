/*
 * Parses the server replies that start and finish training. Both results embed a TrainStateModel,
 * which records the state, the remaining time and the attribute being trained. It is read from
 * "trainingState" on start and from "state" on finish. Starting also returns the energy and wallet
 * after costs; finishing returns the updated attributes, the duration and the attribute that was
 * trained.
 */
using System;
using GameSparks.Core;

namespace EvneTec.ForgingFighters.Model
{
    public class TrainingStartResultModel : BaseModel
    {
        public EnergyModel Energy;
        public WalletModel Wallet;
        public TrainStateModel State;

        public static TrainingStartResultModel FromData(GSData data) {
            return new TrainingStartResultModel{
                Energy = EnergyModel.FromData(data.GetGSData("energy")),
                Wallet = WalletModel.FromData(data.GetGSData("wallet")),
                State = TrainStateModel.FromData(data.GetGSData("trainingState")),
            };
        }
    }

    public class TrainStateModel : BaseModel 
    {
        public TrainState State;
        public int RemainingTime;
        public FighterAttribute Attribute;

        /// <summary>
        /// Every key is optional: a missing state, time or attribute becomes 0, and the enums take
        /// their member with value 0.
        /// </summary>
        public static TrainStateModel FromData(GSData data) {
            return new TrainStateModel {
                State = (TrainState)(data.GetInt("state") ?? 0),
                RemainingTime = data.GetInt("remainingTime") ?? 0,
                Attribute = (FighterAttribute)(data.GetInt("attribute") ?? 0),
            };
        }
    }

    public class TrainingFinishResultModel : BaseModel
    {
        public AttributeGroupModel Attributes;
        public TrainStateModel State;
        public long Duration;
        public FighterAttribute TrainedAttribute;

        /// <summary>
        /// Unlike TrainStateModel, duration and attribute must be present, because their nullable
        /// results are cast without a fallback.
        /// </summary>
        public static TrainingFinishResultModel FromData(GSData data) {
            return new TrainingFinishResultModel {
                State = TrainStateModel.FromData(data.GetGSData("state")),
                Attributes = AttributeGroupModel.FromData(data.GetGSData("attributes")),
                Duration = (long)data.GetLong("duration"),
                TrainedAttribute = (FighterAttribute)data.GetInt("attribute"),
            };
        }
    }
}
