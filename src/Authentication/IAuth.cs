using System;

namespace EvneTec.ForgingFighters.Authentication
{
    /// <summary>
    /// Signs the player in; the callback gets success and, on failure, the error.
    /// </summary>
    public interface IAuth
    {
        void Authenticate(Action<bool, string> callback);
    }
}
