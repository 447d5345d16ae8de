/*
 * Holds the player's two balances, coins and xCoins, as returned in the purchase, sell and
 * training replies.
 */
using GameSparks.Core;
using UnityEngine;

namespace EvneTec.ForgingFighters.Model
{
    public class WalletModel : BaseModel
    {
        public int Coins;
        public int XCoins;

        /// <summary>
        /// Both keys must be present, because a missing one makes the nullable cast throw.
        /// </summary>
        public static WalletModel FromData(GSData data)
        {
            return new WalletModel
            {
                Coins = (int)data.GetInt("coins"),
                XCoins = (int)data.GetInt("xCoins"),
            };
        }
    }
}
