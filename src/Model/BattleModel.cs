/*
 * Turns a battle response into three parts: the initial state, the ordered steps and the final
 * state. The initial state lists each fighter with hp, appearance, equipment and attributes. Each
 * step holds an action, an owner, optional properties and every fighter's hp. Each nested type's
 * FromData parses only its own sub-object.
 */
using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    /// <summary>
    /// Data of a battle. Works for real time and offline batllles.
    /// </summary>
    [System.Serializable]
    public class BattleModel : BaseModel
    {
        /// <summary>
        /// The state of the fighters before the battle.
        /// </summary>
        public InitialState InitialState;
        /// <summary>
        /// Steps of the battle.
        /// </summary>
        public BattleStep[] Steps;        
        /// <summary>
        /// The state of the fighters after the battle.
        /// </summary>
        public FinalState FinalState;

        /// <summary>
        /// Uncapsulate the response and creates a BattleModel object.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static BattleModel FromData(GSData data)
        {
            // "initialState" and "finalState" must be present, because those FromData methods
            // dereference their data without a null check; Steps is null when "steps" is absent.
            return new BattleModel
            {
                InitialState = InitialState.FromData(
                    data.GetGSData("initialState")),
                Steps = ParseList<BattleStep>(data.GetGSDataList("steps"), BattleStep.FromData),
                FinalState = FinalState.FromData(
                    data.GetGSData("finalState"))
            };
        }
    }

    /// <summary>
    /// Hp of one fighter as recorded in a step.
    /// </summary>
    [System.Serializable]
    public class FighterState
    {
        public int Hp;

        public static FighterState FromData(GSData data)
        {
            // "hp" is required; a missing value makes .Value throw.
            return new FighterState
            {
                Hp = data.GetInt("hp").Value
            };
        }
    }

    /// <summary>
    /// A fighter as it enters the battle, with looks, gear and attributes.
    /// </summary>
    [System.Serializable]
    public class BattleFighter
    {
        public int Hp;
        public string Name;
        public AppearanceModel Appearance;
        public EquipmentGroupModel Equipment;
        public AttributeGroupModel Attributes;
        public bool HideHeadgear;
        public int Voice;

        public static BattleFighter FromData(GSData data)
        {
            // "hp" is required. Appearance, equipment and attributes become null when absent.
            // HideHeadgear defaults to false and Voice to 0.
            return new BattleFighter
            {
                Hp = data.GetInt("hp").Value,
                Name = data.GetString("name"),
                Appearance = AppearanceModel.FromData(
                    data.GetGSData("appearance")),
                Equipment = EquipmentGroupModel.FromData(
                    data.GetGSData("equipment")),
                Attributes = AttributeGroupModel.FromData(
                    data.GetGSData("attributes")),
                HideHeadgear = data.GetBoolean("hideHeadgear") ?? false,
                Voice = data.GetInt("voice") ?? 0
            };
        }
    }

    /// <summary>
    /// The fighters as they stand before the first step.
    /// </summary>
    [System.Serializable]
    public class InitialState
    {
        public BattleFighter[] Fighters;

        public static InitialState FromData(GSData data)
        {
            // Fighters is null when the "fighters" list is absent.
            return new InitialState
            {
                Fighters = BaseModel.ParseList<BattleFighter>(data.GetGSDataList("fighters"), BattleFighter.FromData)
            };
        }
    }

    /// <summary>
    /// Winner and loser of the battle, both required integers.
    /// </summary>
    [System.Serializable]
    public class FinalState
    {
        public int Winner;
        public int Loser;

        public static FinalState FromData(GSData data)
        {
            return new FinalState
            {
                Winner = data.GetInt("winner").Value,
                Loser = data.GetInt("loser").Value
            };
        }
    }

    /// <summary>
    /// One action in the battle, with the optional details and the fighters' hp after it.
    /// </summary>
    [System.Serializable]
    public class BattleStep
    {
        public int Action;
        public int Owner;

        public static BattleStep FromData(GSData data)
        {
            // Read first so a missing object yields null Properties; StepProperties.FromData does
            // not accept null data.
            var properties = data.GetGSData("properties");

            return new BattleStep
            {
                Action = data.GetInt("action").Value,
                Owner = data.GetInt("owner").Value,
                Properties = properties != null ? StepProperties.FromData(properties) : null,
                Fighters = BaseModel.ParseList<FighterState>(data.GetGSDataList("fighters"), FighterState.FromData)
            };
        }

        /// <summary>
        /// These are ordinary fields set by the initializer in FromData, even though they are
        /// declared after it.
        /// </summary>
        public StepProperties Properties;
        public FighterState[] Fighters;
    }

    /// <summary>
    /// Optional details of a step; a missing flag means not critical, and missing damage means 0.
    /// </summary>
    [System.Serializable]
    public class StepProperties
    {
        public bool IsCritical;
        public int Damage;

        public static StepProperties FromData(GSData data)
        {
            return new StepProperties
            {
                IsCritical = data.GetBoolean("isCritical") ?? false,
                Damage = data.GetInt("damage") ?? 0
            };
        }
    }    
}
