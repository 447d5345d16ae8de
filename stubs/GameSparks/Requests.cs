// Stand-in for the GameSparks SDK's GameSparks.Api.Requests: the requests the game sends, with
// their setters writing the request JSON.
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
    /// <summary>
    /// Runs a server event; the server stand-in answers it by its event key.
    /// </summary>
    public class LogEventRequest : GSTypedRequest<LogEventRequest, LogEventResponse>
    {
        public LogEventRequest() : base(".LogEventRequest") { }

        protected override string Key => request.GetString("eventKey");

        public LogEventRequest SetEventKey(string eventKey) => Set("eventKey", eventKey);

        public LogEventRequest SetEventAttribute(string key, int value) => Set(key, (double)value);

        public LogEventRequest SetEventAttribute(string key, string value) => Set(key, value);

        public LogEventRequest SetEventAttribute(string key, GSRequestData value) => Set(key, value.BaseData);
    }

    /// <summary>
    /// Creates a player account.
    /// </summary>
    public class RegistrationRequest : GSTypedRequest<RegistrationRequest, RegistrationResponse>
    {
        public RegistrationRequest() : base(".RegistrationRequest") { }

        public RegistrationRequest SetDisplayName(string displayName) => Set("displayName", displayName);

        public RegistrationRequest SetUserName(string userName) => Set("userName", userName);

        public RegistrationRequest SetPassword(string password) => Set("password", password);
    }

    /// <summary>
    /// Signs in with user name and password.
    /// </summary>
    public class AuthenticationRequest : GSTypedRequest<AuthenticationRequest, AuthenticationResponse>
    {
        public AuthenticationRequest() : base(".AuthenticationRequest") { }

        public AuthenticationRequest SetUserName(string userName) => Set("userName", userName);

        public AuthenticationRequest SetPassword(string password) => Set("password", password);
    }

    /// <summary>
    /// Asks for the signed-in player's account.
    /// </summary>
    public class AccountDetailsRequest : GSTypedRequest<AccountDetailsRequest, AccountDetailsResponse>
    {
        public AccountDetailsRequest() : base(".AccountDetailsRequest") { }
    }

    /// <summary>
    /// Uses up a virtual good the player owns.
    /// </summary>
    public class ConsumeVirtualGoodRequest : GSTypedRequest<ConsumeVirtualGoodRequest, ConsumeVirtualGoodResponse>
    {
        public ConsumeVirtualGoodRequest() : base(".ConsumeVirtualGoodRequest") { }

        public ConsumeVirtualGoodRequest SetShortCode(string shortCode) => Set("shortCode", shortCode);

        public ConsumeVirtualGoodRequest SetQuantity(long quantity) => Set("quantity", (double)quantity);
    }

    /// <summary>
    /// Buys a virtual good with a currency.
    /// </summary>
    public class BuyVirtualGoodsRequest : GSTypedRequest<BuyVirtualGoodsRequest, BuyVirtualGoodResponse>
    {
        public BuyVirtualGoodsRequest() : base(".BuyVirtualGoodsRequest") { }

        public BuyVirtualGoodsRequest SetShortCode(string shortCode) => Set("shortCode", shortCode);

        public BuyVirtualGoodsRequest SetCurrencyType(long currencyType) => Set("currencyType", (double)currencyType);

        public BuyVirtualGoodsRequest SetQuantity(long quantity) => Set("quantity", (double)quantity);
    }

    /// <summary>
    /// Hands a store purchase (signed data and signature) to the server.
    /// </summary>
    public class GooglePlayBuyGoodsRequest : GSTypedRequest<GooglePlayBuyGoodsRequest, BuyVirtualGoodResponse>
    {
        public GooglePlayBuyGoodsRequest() : base(".GooglePlayBuyGoodsRequest") { }

        public GooglePlayBuyGoodsRequest SetSignature(string signature) => Set("signature", signature);

        public GooglePlayBuyGoodsRequest SetSignedData(string signedData) => Set("signedData", signedData);
    }

    /// <summary>
    /// Signs in with a Google Play server auth code.
    /// </summary>
    public class GooglePlayConnectRequest : GSTypedRequest<GooglePlayConnectRequest, AuthenticationResponse>
    {
        public GooglePlayConnectRequest() : base(".GooglePlayConnectRequest") { }

        public GooglePlayConnectRequest SetCode(string code) => Set("code", code);

        public GooglePlayConnectRequest SetRedirectUri(string redirectUri) => Set("redirectUri", redirectUri);

        public GooglePlayConnectRequest SetDisplayName(string displayName) => Set("displayName", displayName);
    }
}
