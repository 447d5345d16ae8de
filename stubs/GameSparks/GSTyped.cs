// Stand-in for the GameSparks SDK's typed request and response bases (GameSparks.Core): a request
// builds its JSON, goes to the server stand-in and gets its typed response on a later frame.
using System;

namespace GameSparks.Core
{
    /// <summary>
    /// A response (or message) read from its JSON.
    /// </summary>
    public abstract class GSTypedResponse
    {
        protected GSData response = new GSData();

        internal static T Create<T>(GSData data) where T : GSTypedResponse, new() => new T { response = data };

        public string JSONString => response.JSON;

        public bool HasErrors => response.ContainsKey("error");

        public GSData Errors => response.GetGSData("error");

        public GSData ScriptData => response.GetGSData("scriptData");
    }

    /// <summary>
    /// A request: setters fill its JSON (with "@class"), Send hands it to the server stand-in.
    /// </summary>
    public abstract class GSTypedRequest<IN, OUT> where IN : GSTypedRequest<IN, OUT> where OUT : GSTypedResponse, new()
    {
        protected readonly GSRequestData request = new GSRequestData();

        protected GSTypedRequest(string requestClass)
        {
            request.AddString("@class", requestClass);
        }

        protected IN Set(string key, object value)
        {
            request.BaseData[key] = value;
            return (IN)this;
        }

        /// <summary>
        /// The key the server stand-in answers by: the request class (LogEventRequest: the event key).
        /// </summary>
        protected virtual string Key => request.GetString("@class");

        public void Send(Action<OUT> callback)
        {
            GameSparksServer.Send(Key, request.JSON, data => callback?.Invoke(GSTypedResponse.Create<OUT>(data)));
        }
    }
}
