// Stand-in for the GameSparks SDK's GameSparks.Api.Responses: typed responses read from the
// response JSON.
using GameSparks.Core;

namespace GameSparks.Api.Responses
{
    /// <summary>
    /// Answer to a LogEventRequest.
    /// </summary>
    public class LogEventResponse : GSTypedResponse
    {
    }

    /// <summary>
    /// Answer to a RegistrationRequest.
    /// </summary>
    public class RegistrationResponse : GSTypedResponse
    {
    }

    /// <summary>
    /// Answer to a sign-in request.
    /// </summary>
    public class AuthenticationResponse : GSTypedResponse
    {
        public string DisplayName => response.GetString("displayName");
    }

    /// <summary>
    /// The player's account: owned virtual goods (short code to count) and script data.
    /// </summary>
    public class AccountDetailsResponse : GSTypedResponse
    {
        public GSData VirtualGoods => response.GetGSData("virtualGoods");
    }

    /// <summary>
    /// Answer to a ConsumeVirtualGoodRequest.
    /// </summary>
    public class ConsumeVirtualGoodResponse : GSTypedResponse
    {
    }

    /// <summary>
    /// Answer to a purchase: the goods bought and the currencies added.
    /// </summary>
    public class BuyVirtualGoodResponse : GSTypedResponse
    {
        public GSEnumerable<_Boughtitem> BoughtItems
        {
            get
            {
                var list = response.GetGSDataList("boughtItems") ?? new System.Collections.Generic.List<GSData>();
                return new GSEnumerable<_Boughtitem>(list.ConvertAll(Create<_Boughtitem>));
            }
        }

        public long? Currency1Added => response.GetLong("currency1Added");

        public long? Currency2Added => response.GetLong("currency2Added");

        /// <summary>
        /// One bought good.
        /// </summary>
        public class _Boughtitem : GSTypedResponse
        {
            public long? Quantity => response.GetLong("quantity");

            public string ShortCode => response.GetString("shortCode");
        }
    }
}
