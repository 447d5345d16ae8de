/*
 * Checks how Spark picks an ErrorCode from a failed server answer. Each test stores an error body
 * for one request key, fires the matching Spark call and reads the Error on the model its callback
 * receives. The cases show the order of lookups: a request-specific field such as DETAILS,
 * USERNAME, currency1 or currency2 first, then the error name, then the numeric code. When none of
 * these is recognised, the result is UNKNOW_ERROR.
 */
using System;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.ErrorHandling;
using EvneTec.ForgingFighters.Model;
using GameSparks;
using UnityEngine;
using Xunit;

namespace EvneTec.ForgingFighters.Tests
{
    /// <summary>
    /// How Spark turns a failed server answer into the Error that its callback gets.
    /// </summary>
    public class SparkRuleTests : World
    {
        /// <summary>
        /// Answers the request's key with the error object and returns what the callback got.
        /// </summary>
        private static T Fail<T>(string key, string error, Action<Action<T>> send) where T : BaseModel
        {
            // The answer is stored before the request goes out, wrapped as the body's "error"
            // member, so the request meets it when it is sent.
            GameSparksServer.Respond(key, "{\"error\":" + error + "}");
            T result = null;
            send(model => result = model);
            // One engine tick lets the answer reach the callback, and the NotNull check fails the
            // test if the callback never ran.
            EngineHost.Tick(0.1f);
            Assert.NotNull(result);
            return result;
        }

        /// <summary>
        /// A non-empty error name wins over the code, so "boom" with code 5 gives UNKNOW_ERROR. An
        /// empty name falls through to the code, where 14 gives TRAINING_ANOTHER, and a missing or
        /// unmatched code gives UNKNOW_ERROR.
        /// </summary>
        [Theory]
        [InlineData("{\"error\":\"\",\"code\":14}", ErrorCode.TRAINING_ANOTHER)]
        [InlineData("{\"message\":\"no code\"}", ErrorCode.UNKNOW_ERROR)]
        [InlineData("{\"code\":42}", ErrorCode.UNKNOW_ERROR)]
        [InlineData("{\"error\":\"timeout\",\"code\":5}", ErrorCode.TIMEOUT)]
        [InlineData("{\"error\":\"boom\",\"code\":5}", ErrorCode.UNKNOW_ERROR)]
        public void LogErrorMapsErrorThenCodeThen99999(string error, ErrorCode expected)
        {
            var model = Fail<TrainingCenterModel>("TRAINING_DATA", error, Spark.GetTrainingData);

            Assert.Equal(expected, model.Error.Code);
            // A failed answer leaves the training cost at its default of 0.
            Assert.Equal(0, model.CoinCost);
        }

        /// <summary>
        /// A recognised DETAILS value settles the code. An unrecognised one such as EXPIRED gives
        /// UNKNOW_ERROR despite code 5, and only an empty DETAILS lets code 5 map to INVALID_NAME.
        /// </summary>
        [Theory]
        [InlineData("{\"DETAILS\":\"LOCKED\"}", ErrorCode.LOGIN_LOCKED)]
        [InlineData("{\"DETAILS\":\"EXPIRED\",\"code\":5}", ErrorCode.UNKNOW_ERROR)]
        [InlineData("{\"DETAILS\":\"\",\"code\":5}", ErrorCode.INVALID_NAME)]
        public void LoginMapsDetailsElseGeneralRules(string error, ErrorCode expected)
        {
            var model = Fail<BaseModel>(".AuthenticationRequest", error, callback => Spark.Login("rocky", "pw", callback));

            Assert.Equal(expected, model.Error.Code);
            // The callback gets a model of its own, not the shared BaseModel.Empty.
            Assert.NotSame(BaseModel.Empty, model);
        }

        /// <summary>
        /// A USERNAME value takes over, so "INVALID" gives UNKNOW_ERROR even beside a "timeout"
        /// error name.
        /// </summary>
        [Theory]
        [InlineData("{\"USERNAME\":\"INVALID\",\"error\":\"timeout\"}", ErrorCode.UNKNOW_ERROR)]
        [InlineData("{\"error\":\"timeout\"}", ErrorCode.TIMEOUT)]
        public void RegisterMapsUsernameElseGeneralRules(string error, ErrorCode expected)
        {
            var model = Fail<BaseModel>(".RegistrationRequest", error, callback => Spark.Register("Rocky", "rocky", "pw", callback));

            Assert.Equal(expected, model.Error.Code);
            Assert.NotSame(BaseModel.Empty, model);
        }

        /// <summary>
        /// currency1 is read first: "LIMIT" falls back to code 5 and gives INVALID_NAME, and an
        /// empty currency1 with no code gives UNKNOW_ERROR despite currency2. Only without
        /// currency1 does currency2's INSUFFICIENT_FUNDS give NOT_ENOUGH_MONEY.
        /// </summary>
        [Theory]
        [InlineData("{\"currency2\":\"INSUFFICIENT_FUNDS\",\"code\":5}", ErrorCode.NOT_ENOUGH_MONEY)]
        [InlineData("{\"currency1\":\"\",\"currency2\":\"INSUFFICIENT_FUNDS\"}", ErrorCode.UNKNOW_ERROR)]
        [InlineData("{\"currency1\":\"LIMIT\",\"code\":5}", ErrorCode.INVALID_NAME)]
        public void PurchaseVirtualGoodMapsCurrency1ThenCurrency2(string error, ErrorCode expected)
        {
            var model = Fail<PurchaseVirtualGoodModel>(".BuyVirtualGoodsRequest", error,
                callback => Spark.PurchaseVirtualGood("ENERGY_DRINK", CurrencyType.COINS, 0, callback));

            Assert.Equal(expected, model.Error.Code);
            // A quantity of 0 goes out as 1 in the first request recorded since the reset.
            Assert.Contains("\"quantity\":1", GameSparksServer.Sent[0].Json);
        }
    }
}
