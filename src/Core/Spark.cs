/*
 * Wraps the GameSparks client so the rest of the game reaches its back-end through static calls
 * that hand back model objects. Initialize subscribes to the SDK's availability event, and Ready
 * turns true once that event reports the SDK is available. Each request method builds a GameSparks
 * request, mostly a LogEventRequest named by one of the event-key constants below with its
 * arguments as attributes, and sends it. In the response callback the method either converts the
 * returned data into a model through that model's FromData, or passes the failure to LogError.
 * LogError delivers a model that carries only an Error, so callers handle success and failure in
 * the same callback. No request method here reads Ready before sending.
 */
using UnityEngine;
using System;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using EvneTec.Infra.Singleton;
using EvneTec.ForgingFighters.Model;
using EvneTec.ForgingFighters.ErrorHandling;

namespace EvneTec.ForgingFighters.Core
{
    /// <summary>
    /// SPARK is the back-end server used in this project <para/>
    /// For more information visit http://www.gamesparks.net/
    /// </summary>
    public static class Spark
    {
        #region PRIVATE CONSTANTS
        /// <summary>
        /// Server event short codes. Every constant except GooglePlayPurchaseKey is passed to
        /// SetEventKey and also serves as the request name in logs, so each string must match the
        /// event defined on the server. GooglePlayPurchaseKey only names log lines, because that
        /// purchase is sent with GooglePlayBuyGoodsRequest, which takes no event key.
        /// </summary>
        private static readonly string AttributePurchaseKey = "ATTRIBUTE_PURCHASE";
        private static readonly string AcceptOfflineCoinsKey = "ACCEPT_OFFLINE_COINS";
        private static readonly string BattleKey = "BATTLE";
        private static readonly string BattleFinishedKey = "BATTLE_FINISHED";
        private static readonly string UnfinishedBattleKey = "GET_UNFINISHED_BATTLE";
        private static readonly string BattleListClearKey = "BATTLE_LIST_CLEAR";
        private static readonly string BattleListKey = "BATTLE_LIST";
        private static readonly string ReplayKey = "BATTLE_REPLAY";
        private static readonly string BetaTesterAgreementKey = "BETA_TESTER_AGREEMENT";
        private static readonly string BetaTesterAgreedKey = "BETA_TESTER_AGREED";
        private static readonly string BetaRewardKey = "BETA_REWARD_GET_PRIZES";
        private static readonly string CreateFighterKey = "FIGHTER_CREATE";
        private static readonly string GetFighterCreationKey = "FIGHTER_CREATION_DATA";
        private static readonly string GetFighterDataKey = "FIGHTER_DATA";
        private static readonly string GamePropertiesKey = "GAME_PROPERTIES";
        private static readonly string InventoryItemListKey = "INVENTORY_ITEM_LIST";
        private static readonly string InventoryUseItemKey = "INVENTORY_ITEM_USE";
        private static readonly string InventorySellItemKey = "INVENTORY_ITEM_SELL";
        private static readonly string RemoveEquipmentKey = "INVENTORY_EQUIPMENT_REMOVE";
        private static readonly string ShopItemListKey = "SHOP_ITEM_LIST";
        private static readonly string MarketItemListKey = "MARKET_ITEM_LIST";
        private static readonly string MarketItemPurchaseKey = "MARKET_ITEM_PURCHASE";
        private static readonly string TrainingDataKey = "TRAINING_DATA";
        private static readonly string TrainingStartKey = "TRAINING_START";
        private static readonly string TrainingCheckKey = "TRAINING_CHECK";
        private static readonly string TrainingFinishKey = "TRAINING_FINISH";
        private static readonly string OpponentListKey = "OPPONENT_LIST";
        private static readonly string CheckEnergyKey = "ENERGY_CHECK";
        private static readonly string GooglePlayPurchaseKey = "GOOGLE_PLAY_PURCHASE";
        private static readonly string HideHeadgearKey = "HIDE_HEADGEAR";
        private static readonly string InitialInventoryKey = "TUTORIAL_INITIAL_INVENTORY";
        #endregion

        #region PUBLIC FIELDS
        /// <summary>
        /// Returns TRUE if connection with SPARK server is established, FALSE if not
        /// </summary>
        public static bool Ready;
        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Only subscribes; Ready is assigned nowhere but the handler below, so it stays at its
        /// default false until the SDK raises the event with true. The subscription has to be in
        /// place before the SDK raises that event, or this class never sees it.
        /// </summary>
        internal static void Initialize()
        {
            GS.GameSparksAvailable += OnGameSparksAvailable;
        }

        private static void OnGameSparksAvailable(bool available)
        {
            // On a false report the timeout error is shown, but the handler stays subscribed, so a
            // later true report can still set Ready.
            if (!available)
            {
                // Time-out from SPARK
                Game.Instance.ShowError(Error.GetError(ErrorCode.TIMEOUT));
                return;
            }
            // Unsubscribing on the first true report means Ready is set once, and nothing in this
            // class sets it back to false afterwards.
            GS.GameSparksAvailable -= OnGameSparksAvailable;
            Ready = true;
        }

        #endregion

        #region OWN MEETHODS

        private static void LogSuccess(string requestName, GSTypedResponse response)
        {
        }

        /// <summary>
        /// Turns a failed response into a model that carries only an Error and hands it to the
        /// callback. When "error" is absent or empty, the numeric "code" is cast straight to
        /// ErrorCode. When no code is present either, UNKNOW_ERROR is used. When "error" is
        /// present, only "timeout" gets its own code and every other string becomes
        /// UNKNOW_ERROR. If callback is null the failure is only written to the log.
        /// </summary>
        private static void LogError<T>(string requestName, GSTypedResponse response,
            Action<T> callback) where T : BaseModel, new()
        {
            Debug.LogError(requestName + " FAILED:\n" + response.Errors.JSON);
            // Get error
            GSData data = response.Errors;
            ErrorCode code;
            // Worked cases: errors {"error":"timeout"} give TIMEOUT; {"error":"other"} gives
            // UNKNOW_ERROR and ignores any "code"; {"code":N} with no "error" gives (ErrorCode)N;
            // an empty error object gives UNKNOW_ERROR.
            string error = data.GetString("error");
            if (string.IsNullOrEmpty(error))
            {
                // The cast does not check whether the number is a defined ErrorCode; a server code
                // outside the enum reaches Error.GetError as a raw value and falls back there.
                code = (ErrorCode)(data.GetInt("code") ?? (int)ErrorCode.UNKNOW_ERROR);
            }
            else
            {
                switch (error)
                {
                    case "timeout":
                        code = ErrorCode.TIMEOUT;
                        break;
                    default:
                        code = ErrorCode.UNKNOW_ERROR;
                        break;
                }
            }
 
            if (callback != null)
            {
                // new T() is why the method requires a parameterless constructor. Only Error is
                // set, so every other field of the delivered model keeps its default, and callers
                // must check Error before reading any data from it.
                T model = new T();
                model.Error = Error.GetError((int)code);
                callback(model);
            }
        }

        /// <summary>
        /// Adapts a callback that also takes a double, so request methods with two-argument
        /// callbacks can share the mapping above. The failure model is delivered together with 0
        /// for that second value.
        /// </summary>
        private static void LogError<T>(string requestName, GSTypedResponse response,
                    Action<T, double> callback) where T : BaseModel, new()
        {
            LogError<T>(requestName, response,
                (model => callback(model, 0)));
        }

        #endregion

        #region LOGIN / REGISTER METHODS REQUESTS
        /// <summary>
        /// Creates a new SPARK user
        /// </summary>
        /// <param name="name">Name of the user</param>
        /// <param name="username">Username</param>
        /// <param name="password">Password</param>
        /// <param name="callback">Callbacl called when the request is finished. If success, BaseModle.Empty</param>
        public static void Register(string name, string username, string password, Action<BaseModel> callback)
        {
            // Uses the SDK's built-in registration request, not a custom event, so the server
            // answers with its own error keys rather than the "error"/"code" pair LogError
            // expects; those keys are checked first below.
            new RegistrationRequest()
                .SetDisplayName(name)
                .SetUserName(username)
                .SetPassword(password)
                .Send((response) =>
                {
                // Success carries no data back to the caller; the callback only receives
                // BaseModel.Empty as a signal that registration went through.
                if (!response.HasErrors)
                    {
                        LogSuccess("Register", response);
                        if (callback != null)
                            callback(BaseModel.Empty);
                        return;
                    }

                    // Check USERNAME duplicity
                    string errorUserName = response.Errors.GetString("USERNAME");
                    // Only when no "USERNAME" entry is present, or it is empty, does the generic
                    // "error"/"code" mapping in LogError decide the error.
                    if (string.IsNullOrEmpty(errorUserName))
                    {
                        LogError<BaseModel>("Register", response, callback);
                    }
                    else
                    {
                        Debug.LogError("Register FAILED\n" + errorUserName);
                        // Example: USERNAME = "TAKEN" gives USERNAME_ALREADY_TAKEN; any other
                        // non-empty value gives UNKNOW_ERROR. This branch logs and builds the
                        // error model itself instead of going through LogError.
                        ErrorCode code = errorUserName == "TAKEN" ? ErrorCode.USERNAME_ALREADY_TAKEN : ErrorCode.UNKNOW_ERROR;
                        if (callback != null)
                            callback(new BaseModel() { Error = Error.GetError(code) });
                    }
                });
        }

        /// <summary>
        /// Login a SPARK user
        /// </summary>
        /// <param name="username">Username</param>
        /// <param name="password">Password</param>
        /// <param name="callback">Callbacl called when the request is finished. If success, BaseModel.Empty</param>
        public static void Login(string username, string password, Action<BaseModel> callback)
        {
            // Uses the SDK's built-in authentication request; its failures report a "DETAILS"
            // entry, which is examined before falling back to LogError.
            new AuthenticationRequest().SetUserName(username).SetPassword(password).Send((response) =>
            {
                if (!response.HasErrors)
                {
                    LogSuccess("Login", response);
                    if (callback != null)
                        callback(BaseModel.Empty);
                    return;
                }

                // Check error details
                string details = response.Errors.GetString("DETAILS");
                // With no "DETAILS" entry, or an empty one, the failure is mapped by LogError from
                // "error" or "code".
                if (string.IsNullOrEmpty(details))
                {
                    LogError<BaseModel>("Login", response, callback);
                }
                else
                {
                    Debug.LogError("Login FAILED\n" + details);
                    ErrorCode code;
                    // Example: DETAILS = "UNRECOGNISED" gives LOGIN_UNRECOGNISED, "LOCKED" gives
                    // LOGIN_LOCKED, and any other non-empty text gives UNKNOW_ERROR.
                    switch (details)
                    {
                        case "UNRECOGNISED":
                            code = ErrorCode.LOGIN_UNRECOGNISED;
                            break;
                        case "LOCKED":
                            code = ErrorCode.LOGIN_LOCKED;
                            break;
                        default:
                            code = ErrorCode.UNKNOW_ERROR;
                            break;
                    }

                    if (callback != null)
                        callback(new BaseModel() { Error = Error.GetError(code) });
                }
            });
        }
        #endregion

        #region REQUESTS

        #region FIGHTER
        /// <summary>
        /// Sends the event with no attributes. On success the model is built from the "result"
        /// object inside ScriptData; most event requests below read that same "result" shape, while
        /// a few read ScriptData itself or a differently named object.
        /// </summary>
        public static void GetGameProperties(Action<GamePropertiesModel> callback)
        {
            new LogEventRequest().SetEventKey(Spark.GamePropertiesKey).Send((response) =>
            {
                if (!response.HasErrors)
                {
                    LogSuccess(Spark.GamePropertiesKey, response);
                    if (callback != null)
                        callback(GamePropertiesModel.FromData(response.ScriptData.GetGSData(
                            "result")));
                    return;
                }

                LogError<GamePropertiesModel>(Spark.GamePropertiesKey, response, callback);
            });
        }

        /// <summary>
        /// Gets account info
        /// </summary>
        /// <param name="callback">Callback that needs a PlayerAccountModel</param>
        public static void GetAccountDetails(Action<PlayerAccountModel> callback)
        {
            // Uses the SDK's built-in account-details request instead of a custom event, so the
            // whole response, not a script-data object, is handed to PlayerAccountModel.FromData.
            new AccountDetailsRequest().Send((response) =>
            {
                if (!response.HasErrors)
                {
                    LogSuccess("AccountDetails", response);
                    if (callback != null)
                        callback(PlayerAccountModel.FromData(response));
                    return;
                }

                LogError<PlayerAccountModel>("AccountDetails", response, callback);
            });
        }

        /// <summary>
        /// Gets available fighter creation data
        /// </summary>
        /// <param name="callback">Callback that needs a FighterCreationModel</param>
        public static void GetFighterCreation(Action<FighterCreationModel> callback)
        {
            // Unlike most event requests here, the success path passes all of ScriptData to
            // FighterCreationModel.FromData rather than its "result" child.
            new LogEventRequest().SetEventKey(GetFighterCreationKey).Send((response) =>
            {
                if (!response.HasErrors)
                {
                    LogSuccess(GetFighterCreationKey, response);
                    if (callback != null)
                        callback(FighterCreationModel.FromData(response.ScriptData));
                    return;
                }

                LogError<FighterCreationModel>(GetFighterCreationKey, response, callback);
            });
        }

        /// <summary>
        /// Gets own fighter data
        /// </summary>
        /// <param name="callback">Callback that needs a FighterModel</param>
        public static void GetFighterData(Action<FighterModel> callback)
        {
            // Sends no attributes; the server answers with the current player's fighter inside the
            // "result" object of ScriptData.
            new LogEventRequest().SetEventKey(GetFighterDataKey).Send((response) =>
            {
                if (!response.HasErrors)
                {
                    LogSuccess(GetFighterDataKey, response);
                    if (callback != null)
                        callback(FighterModel.FromData(response.ScriptData.GetGSData(
                            "result")));
                    return;
                }

                LogError<FighterModel>(GetFighterDataKey, response, callback);
            });
        }

        /// <summary>
        /// Creates current fighter
        /// </summary>
        /// <param name="fighterName">Name of the fighter</param>
        /// <param name="origin">Index of the race choosed</param>
        /// <param name="appearance">JSON with the appearance options of the fighter</param>
        /// <param name="voice">Index of the voice</param>
        /// <param name="callback">Callback that needs a FighterInfoModel</param>
        public static void CreateFighter(string fighterName, int origin, GSRequestData appearance,
            int voice, Action<FighterInfoModel> callback)
        {
            // fighterName must not be null, because Trim and ToLower run on it while the request
            // is being built, before anything is sent. Example: "  Bob " is sent as "bob". origin
            // and voice go out as plain integers, and appearance is attached as a nested data
            // object.
            new LogEventRequest().SetEventKey(CreateFighterKey)
                .SetEventAttribute("NAME", fighterName.Trim().ToLower())
                .SetEventAttribute("ORIGIN", origin)
                .SetEventAttribute("APPEARANCE", appearance)
                .SetEventAttribute("VOICE", voice)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(CreateFighterKey, response);
                        if (callback != null)
                            callback(FighterInfoModel.FromData(response.ScriptData.GetGSData(
                                "result")));
                        return;
                    }

                    LogError<FighterInfoModel>(CreateFighterKey, response, callback);
                });
        }

        public static void AcceptOfflineCoins(Action<WalletModel> callback)
        {
            // On success the wallet model comes from the "result" object of ScriptData; a failure
            // is mapped by LogError like the other requests.
            new LogEventRequest().SetEventKey(AcceptOfflineCoinsKey)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(AcceptOfflineCoinsKey, response);
                        callback(WalletModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }

                    LogError<WalletModel>(AcceptOfflineCoinsKey, response, callback);
                });
        }

        /// <summary>
        /// Checks current energy
        /// </summary>
        /// <param name="callback">Callback that needs a energy model</param>
        public static void CheckEnergy(Action<EnergyModel> callback)
        {
            // Sends no attributes; the energy values come back in the "result" object of
            // ScriptData.
            new LogEventRequest().SetEventKey(CheckEnergyKey)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(CheckEnergyKey, response);
                        if (callback != null)
                            callback(EnergyModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }

                    LogError<EnergyModel>(CheckEnergyKey, response, callback);
                });
        }

        #endregion // FIGHTER

        #region OPPONENT & BATTLE
        public static void OpponentList(bool refresh, bool paid, Action<OpponentListModel> callback)
        {
            // The two flags go out as integers, 1 for true and 0 for false; MarketItemList encodes
            // its REFRESH and PAID flags the same way.
            new LogEventRequest().SetEventKey(OpponentListKey)
                .SetEventAttribute("REFRESH", refresh ? 1 : 0)
                .SetEventAttribute("PAID", paid ? 1 : 0)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(OpponentListKey, response);
                        if (callback != null)
                            callback(OpponentListModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }

                    LogError<OpponentListModel>(OpponentListKey, response, callback);
                });
        }

        /// <summary>
        /// Fights against the selected opponent by it's id
        /// </summary>
        /// <param name="id">Opponent's ID</param>
        /// <param name="callback">Callback that needs the battle resume</param>
        public static void Battle(string id, Action<BattleModel> callback)
        {
            // The opponent id travels in the "ITEM_ID" attribute, the same attribute name that the
            // inventory and market calls use for item ids.
            new LogEventRequest().SetEventKey(BattleKey)
                .SetEventAttribute("ITEM_ID", id).Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(BattleKey, response);
                        // Read from a "battle" object rather than "result"; GetUnfinishedBattle
                        // builds the same BattleModel type from "result" instead.
                        if (callback != null)
                            callback(BattleModel.FromData(response.ScriptData.GetGSData("battle")));
                        return;
                    }
                    LogError<BattleModel>(BattleKey, response, callback);
                });
        }

        public static void BattleFinished(Action<BattleResultModel> callback)
        {
            // Sends no attributes; the battle outcome comes back in the "result" object of
            // ScriptData.
            new LogEventRequest().SetEventKey(BattleFinishedKey)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(BattleFinishedKey, response);
                        if (callback != null)
                            callback(BattleResultModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }
                    LogError<BattleResultModel>(BattleFinishedKey, response, callback);
                });
        }

        public static void GetUnfinishedBattle(Action<BattleModel> callback)
        {
            // Returns a BattleModel just like Battle, but read from "result", so both can feed the
            // same battle display code.
            new LogEventRequest().SetEventKey(UnfinishedBattleKey)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(UnfinishedBattleKey, response);
                        if (callback != null)
                            callback(BattleModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }
                    LogError<BattleModel>(UnfinishedBattleKey, response, callback);
                });
        }

        public static void BattleList(Action<OfflineBattleListModel> callback)
        {
            // Like GetFighterCreation, the success path passes all of ScriptData to the model
            // instead of its "result" child.
            new LogEventRequest().SetEventKey(BattleListKey)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(BattleListKey, response);
                        if (callback != null)
                            callback(OfflineBattleListModel.FromData(response.ScriptData));
                        return;
                    }
                    LogError<OfflineBattleListModel>(BattleListKey, response, callback);
                });
        }

        public static void ClearBattleList(Action<BaseModel> callback)
        {
            // The success path reads no data from the response; the callback only receives
            // BaseModel.Empty.
            new LogEventRequest().SetEventKey(BattleListClearKey)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(BattleListClearKey, response);
                        if (callback != null)
                            callback(BaseModel.Empty);
                        return;
                    }
                    LogError<BaseModel>(BattleListClearKey, response, callback);
                });
        }

        public static void Replay(string id, Action<ReplayModel> callback)
        {
            // The replay id is sent in an "ID" attribute, not "ITEM_ID", and the replay is read
            // from a "replay" object in ScriptData.
            new LogEventRequest().SetEventKey(ReplayKey)
                .SetEventAttribute("ID", id)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(ReplayKey, response);
                        if (callback != null)
                            callback(ReplayModel.FromData(response.ScriptData.GetGSData("replay")));
                        return;
                    }
                    LogError<ReplayModel>(ReplayKey, response, callback);
                });
        }

        #endregion

        #region INVENTORY
        public static void InventoryItemList(Action<ItemListModel> callback)
        {
            // Sends no attributes; the inventory is read from the "result" object into the same
            // ItemListModel type that MarketItemList returns.
            new LogEventRequest().SetEventKey(InventoryItemListKey)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(InventoryItemListKey, response);
                        if (callback != null)
                            callback(ItemListModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }

                    LogError<ItemListModel>(InventoryItemListKey, response, callback);
                });
        }

        public static void UseItem(string itemID, Action<UseItemResultModel> callback)
        {
            // The item is named by its id in "ITEM_ID"; the outcome is parsed into a
            // UseItemResultModel, the same type RemoveEquipment returns.
            new LogEventRequest().SetEventKey(InventoryUseItemKey)
                .SetEventAttribute("ITEM_ID", itemID)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(InventoryUseItemKey, response);
                        if (callback != null)
                            callback(UseItemResultModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }
                    LogError<UseItemResultModel>(InventoryUseItemKey, response, callback);
                });
        }

        public static void SellItem(string itemID, Action<SellItemResultModel> callback)
        {
            // Same "ITEM_ID" attribute as UseItem; the sale outcome is read from the "result"
            // object of ScriptData.
            new LogEventRequest().SetEventKey(InventorySellItemKey)
                .SetEventAttribute("ITEM_ID", itemID)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(InventorySellItemKey, response);
                        if (callback != null)
                            callback(SellItemResultModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }
                    LogError<SellItemResultModel>(InventorySellItemKey, response, callback);
                });
        }

        public static void RemoveEquipment(EquipmentType equipmentType, Action<UseItemResultModel> callback)
        {
            // The equipment slot is sent as the enum's integer value, so the server's slot
            // numbering must follow the order of EquipmentType. The answer is parsed into the same
            // UseItemResultModel that UseItem returns.
            new LogEventRequest().SetEventKey(RemoveEquipmentKey)
                .SetEventAttribute("TYPE", (int)equipmentType)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(RemoveEquipmentKey, response);
                        if (callback != null)
                            callback(UseItemResultModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }
                    LogError<UseItemResultModel>(RemoveEquipmentKey, response, callback);
                });
        }

        #endregion // INVENTORY

        #region SHOP & MARKET
        public static void GetShopItems(Action<ShopItemsModel> callback)
        {
            // Sends no attributes; the shop list comes back in the "result" object of ScriptData.
            new LogEventRequest().SetEventKey(ShopItemListKey)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(ShopItemListKey, response);
                        if (callback != null)
                            callback(ShopItemsModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }

                    LogError<ShopItemsModel>(ShopItemListKey, response, callback);
                });
        }

        /// <summary>
        /// Gets all items who player can buy
        /// </summary>
        /// <param name="callback">Callback with item list as parameter</param>
        public static void MarketItemList(bool refresh, bool paid, Action<ItemListModel> callback)
        {
            // REFRESH and PAID are sent as 1 or 0, matching OpponentList; the answer is read into
            // an ItemListModel like the inventory list.
            new LogEventRequest().SetEventKey(MarketItemListKey)
                .SetEventAttribute("REFRESH", refresh ? 1 : 0)
                .SetEventAttribute("PAID", paid ? 1 : 0)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(MarketItemListKey, response);
                        if (callback != null)
                            callback(ItemListModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }

                    LogError<ItemListModel>(MarketItemListKey, response, callback);
                });
        }

        /// <summary>
        /// Purchases a item from the market
        /// </summary>
        /// <param name="itemID">Item Identifier to buy</param>
        /// <param name="callback">Callback when request with buy item result is ready</param>
        public static void PurchaseItem(string itemID, Action<PurchaseItemResultModel> callback)
        {
            // The market item is named by its id in "ITEM_ID", as in UseItem and SellItem.
            new LogEventRequest().SetEventKey(MarketItemPurchaseKey)
                .SetEventAttribute("ITEM_ID", itemID)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(MarketItemPurchaseKey, response);
                        if (callback != null)
                            callback(PurchaseItemResultModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }
                    LogError<PurchaseItemResultModel>(MarketItemPurchaseKey, response, callback);
                });
        }
        #endregion // SHOP & MARKET

        #region TRAINING CENTER
        public static void PurchaseAttribute(FighterAttribute attribute, Action<AttributePurchasingModel> callback)
        {
            // The attribute is sent as its enum integer value, so the server must number
            // attributes in the same order as FighterAttribute; TrainingStart sends the same
            // attribute value.
            new LogEventRequest().SetEventKey(AttributePurchaseKey)
                .SetEventAttribute("ATTRIBUTE", (int)attribute)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(AttributePurchaseKey, response);
                        if (callback != null)
                            callback(AttributePurchasingModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }
                    LogError<AttributePurchasingModel>(AttributePurchaseKey, response, callback);
                });
        }

        public static void GetTrainingData(Action<TrainingCenterModel> callback)
        {
            // Sends no attributes; the training-center state comes back in the "result" object of
            // ScriptData.
            new LogEventRequest().SetEventKey(TrainingDataKey)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(TrainingDataKey, response);
                        if (callback != null)
                            callback(TrainingCenterModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }
                    LogError<TrainingCenterModel>(TrainingDataKey, response, callback);
                });
        }

        public static void TrainingStart(FighterAttribute attribute, Action<TrainingStartResultModel> callback)
        {
            // The attribute to train is sent as the FighterAttribute integer value under
            // "ATTRIBUTE".
            new LogEventRequest().SetEventKey(TrainingStartKey)
                .SetEventAttribute("ATTRIBUTE", (int)attribute)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(TrainingStartKey, response);
                        if (callback != null)
                            callback(TrainingStartResultModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }
                    LogError<TrainingStartResultModel>(TrainingStartKey, response, callback);
                });
        }

        public static void TrainingCheck(Action<TrainStateModel> callback)
        {
            // Sends no attributes; the current training state is read from the "result" object of
            // ScriptData.
            new LogEventRequest().SetEventKey(TrainingCheckKey)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(TrainingCheckKey, response);
                        if (callback != null)
                            callback(TrainStateModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }
                    LogError<TrainStateModel>(TrainingCheckKey, response, callback);
                });
        }

        public static void TrainingFinish(Action<TrainingFinishResultModel> callback)
        {
            // Sends no attributes; the finish outcome is read from the "result" object of
            // ScriptData.
            new LogEventRequest().SetEventKey(TrainingFinishKey)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(TrainingFinishKey, response);
                        if (callback != null)
                            callback(TrainingFinishResultModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }
                    LogError<TrainingFinishResultModel>(TrainingFinishKey, response, callback);
                });
        }
        #endregion

        #region BETA TESTING
        public static void GetBetaTesterAgreement(Action<ServerTextModel> callback)
        {
            // The agreement text is read from the "result" object of ScriptData into a
            // ServerTextModel.
            new LogEventRequest().SetEventKey(BetaTesterAgreementKey)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(BetaTesterAgreementKey, response);
                        if (callback != null)
                            callback(ServerTextModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }
                    LogError<ServerTextModel>(BetaTesterAgreementKey, response, callback);
                });
        }

        public static void BetaTesterAgreed(Action<BaseModel> callback)
        {
            // The success path reads no data; the callback only receives BaseModel.Empty.
            new LogEventRequest().SetEventKey(BetaTesterAgreedKey)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(BetaTesterAgreedKey, response);
                        if (callback != null)
                            callback(BaseModel.Empty);
                        return;
                    }
                    LogError<BaseModel>(BetaTesterAgreedKey, response, callback);
                });
        }

        public static void BetaRewardConfirmation(Action<BetaRewardResultModel> callback)
        {
            // Sends no attributes; the reward outcome is read from the "result" object of
            // ScriptData.
            new LogEventRequest().SetEventKey(BetaRewardKey)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(BetaRewardKey, response);
                        if (callback != null)
                            callback(BetaRewardResultModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }
                    LogError<BetaRewardResultModel>(BetaRewardKey, response, callback);
                });
        }
        #endregion

        #region TUTORIAL
        public static void GetInitialInventory(Action<BaseModel> callback)
        {
            // Sends no attributes, and on success reads no data from the response; the callback
            // only receives BaseModel.Empty.
            new LogEventRequest().SetEventKey(InitialInventoryKey)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(InitialInventoryKey, response);
                        if (callback != null)
                            callback(BaseModel.Empty);
                        return;
                    }

                    LogError<BaseModel>(InitialInventoryKey, response, (Action<BaseModel>)null);
                });
        }
        #endregion

        #region DRESSING ROOM
        public static void HideHeadgear(bool hide, Action<HideHeadgearModel> callback)
        {
            // The flag is sent as 1 to hide and 0 to show; the server's answer is read from the
            // "result" object of ScriptData.
            new LogEventRequest().SetEventKey(HideHeadgearKey)
                .SetEventAttribute("HIDE", hide ? 1 : 0)
                .Send(response =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess(HideHeadgearKey, response);
                        if (callback != null)
                            callback(HideHeadgearModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }

                    LogError<HideHeadgearModel>(HideHeadgearKey, response, callback);
                });
        }
        #endregion

        #region OWN MONEY
        public static void ConsumeVirtualGood(string shortcode, int quantity, Action<ConsumeVirtualGoodModel> callback)
        {
            // Uses the SDK's built-in virtual-good request. The quantity is raised to at least 1
            // before sending: 0 or -3 becomes 1, while 5 stays 5.
            new ConsumeVirtualGoodRequest().SetShortCode(shortcode)
                .SetQuantity(Mathf.Max(1, quantity)).Send(response => {
                    if (!response.HasErrors)
                    {
                        LogSuccess("ConsumeVirtualGood", response);
                        if (callback != null)
                            callback(ConsumeVirtualGoodModel.FromData(response.ScriptData.GetGSData("result")));
                        return;
                    }
                    LogError<ConsumeVirtualGoodModel>("ConsumeVirtualGood", response, callback);
                });
        }

        public static void PurchaseVirtualGood(string shortcode, CurrencyType currency, int quantity, Action<PurchaseVirtualGoodModel> callback)
        {
            // The currency enum is sent as a long, so its values must match the server's currency
            // numbering. The quantity is clamped to at least 1 as in ConsumeVirtualGood, and on
            // success the whole response goes to FromData.
            new BuyVirtualGoodsRequest().SetShortCode(shortcode).SetCurrencyType((long)currency)
                .SetQuantity(Mathf.Max( 1, quantity)).Send(response =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess("PurchaseVirtualGood", response);
                        if (callback != null)
                            callback(PurchaseVirtualGoodModel.FromData(response));
                        return;
                    }

                    GSData responseData = response.Errors;
                    // currency2 is read only when currency1 is absent. Example: currency1 =
                    // "INSUFFICIENT_FUNDS" gives NOT_ENOUGH_MONEY; with no currency1 and currency2
                    // = "INSUFFICIENT_FUNDS" the result is the same; any other value falls through
                    // to LogError.
                    string error = responseData.GetString("currency1") ?? responseData.GetString("currency2");
                    // With a null callback this branch is skipped even for insufficient funds, so
                    // the failure is still logged by LogError further down.
                    if (!string.IsNullOrEmpty(error) && error == "INSUFFICIENT_FUNDS" && callback != null)
                    {
                        Debug.LogError("PurchaseVirtualGood FAILED:\n" + response.Errors.JSON);
                        callback(new PurchaseVirtualGoodModel() { Error = Error.GetError(ErrorCode.NOT_ENOUGH_MONEY) });
                        return;
                    }

                    LogError <PurchaseVirtualGoodModel>("PurchaseVirtualGood", response, callback);
                });
        }

        public static void GooglePlayPurchase(string signature, string signedData, Action<CurrencyPurchaseModel> callback)
        {
            // Logs the key as the request goes out; the purchase itself is sent as a
            // GooglePlayBuyGoodsRequest carrying the store's signature and signed data.
            Debug.Log(GooglePlayPurchaseKey);
            new GooglePlayBuyGoodsRequest().SetSignature(signature).SetSignedData(signedData).Send(response =>
            {
                if (!response.HasErrors)
                {
                    LogSuccess(GooglePlayPurchaseKey, response);
                    if (callback != null)
                        callback(CurrencyPurchaseModel.FromData(response));
                    return;
                }

                LogError<CurrencyPurchaseModel>(GooglePlayPurchaseKey, response, callback);
            });
        }

        #endregion

        #region DATA REQUESTS (GET)

        /// <summary>
        /// Sends "__TEST" with param in "VAR" and takes no callback, so no caller ever learns the
        /// outcome; a failure is written to the log through LogError.
        /// </summary>
        public static void SendTestEvent(string param)
        {
            new LogEventRequest().SetEventKey("__TEST").SetEventAttribute("VAR", param)
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        LogSuccess("test", response);
                        return;
                    }
                    LogError<BaseModel>("test", response, (Action<BaseModel>)null);
                });
        }

        #endregion
        #endregion
    }
}
