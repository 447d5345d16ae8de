/*
 * Turns error codes into messages for the player, each paired with a flag for whether the code
 * should be shown too. A private table maps each known ErrorCode to its text and flag. The two
 * GetError overloads look a code up there and build a new Error from the entry. Integer codes not
 * defined in the enum fall back to UNKNOW_ERROR, while the enum overload uses the code as given.
 */
using System;
using System.Collections.Generic;

namespace EvneTec.ForgingFighters.ErrorHandling
{
    public class Error
    {
        public readonly ErrorCode Code;
        public readonly string Message;
        public readonly bool ShowCode;

        /// <summary>
        /// Private, so instances come only from GetError.
        /// </summary>
        private Error(ErrorCode code, string message, bool showCode)
        {
            Code = code;
            Message = message;
            ShowCode = showCode;
        }

        private class ErrorEntry
        {
            public readonly string Message;
            public readonly bool ShowCode;

            public ErrorEntry(string message, bool showCode)
            {
                Message = message;
                ShowCode = showCode;
            }
        }
        
        /// <summary>
        /// Every code that can reach GetError needs an entry here; a defined code with no entry
        /// makes the dictionary indexer throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<ErrorCode, ErrorEntry> Errors = new Dictionary<ErrorCode, ErrorEntry>
        {
            {ErrorCode.INVALID_PARAMETER, new ErrorEntry("Something is really wrong!", true)},
            {ErrorCode.INVALID_STATE, new ErrorEntry("Something is really wrong!", true)},
            {ErrorCode.NAME_ALREADY_TAKEN, new ErrorEntry("That name is not available. Choose another one even stronger!", false)},
            {ErrorCode.NAME_TOO_LONG, new ErrorEntry("Name is too long.", false)},
            {ErrorCode.INVALID_NAME, new ErrorEntry("That name can't be right.", false)},
            {ErrorCode.INVENTORY_FULL, new ErrorEntry("No more room for your fighter's stuff.", false)},
            {ErrorCode.INVENTORY_ITEM_NOT_FOUND, new ErrorEntry("The item you are trying to use doesn't exist!", false)},
            {ErrorCode.EQUIPMENT_NOT_EQUIPPED, new ErrorEntry("The equipment you trying to remove is not equipped.", false)},
            {ErrorCode.NOT_ENOUGH_MONEY, new ErrorEntry("Not enough money.", false)},
            {ErrorCode.INSUFFICIENT_AMOUNT, new ErrorEntry("The thing you're trying to use is over. Sorry.", true)},
            {ErrorCode.NO_ENERGY, new ErrorEntry("Your fighter is too tired.", false)},
            {ErrorCode.NOT_TRAINING, new ErrorEntry("You're traing to finish a training that isn't happening.", false)},
            {ErrorCode.TRAINING_IN_PROGRESS, new ErrorEntry("Training is still in progress.", false)},
            {ErrorCode.TRAINING_ANOTHER, new ErrorEntry("Another training session is in progress. Wait until it's finished to start another.", false)},
            {ErrorCode.LOGIN_UNRECOGNISED, new ErrorEntry("Incorrect username or password.", false)},
            {ErrorCode.LOGIN_LOCKED, new ErrorEntry("Too many attempts to login. Try again later.", false)},
            {ErrorCode.USERNAME_ALREADY_TAKEN, new ErrorEntry("Username already taken.", false)},
            {ErrorCode.AUTHENTICATION_FAILED, new ErrorEntry("Authentication failed.", false)},
            {ErrorCode.IAP_PURCHASING_FAILED, new ErrorEntry("We couldn't complete the purchasing :(", false)},
            {ErrorCode.VIRTUAL_GOOD_PURCHASING_FAILED, new ErrorEntry("Something went wrong with your purchase in the server.", true)},
            {ErrorCode.TIMEOUT, new ErrorEntry("Server could not be reached.", false)},
            {ErrorCode.INVALID_DATA, new ErrorEntry("Invalid data received.", true)},
            {ErrorCode.AD_NOT_AVAILABLE, new ErrorEntry("It seems we cannot show the ad right now. Fancy that!", false)},

            {ErrorCode.UNKNOW_ERROR, new ErrorEntry("Unknown error.", true)},
        };

        public static Error GetError(int code)
        {
            // E.g. an integer with no ErrorCode member becomes UNKNOW_ERROR and returns the
            // "Unknown error." entry with ShowCode true.
            ErrorCode errorCode = (ErrorCode)(Enum.IsDefined(typeof(ErrorCode), code) ? code : (int)ErrorCode.UNKNOW_ERROR);
            ErrorEntry entry = Errors[errorCode];
            return new Error(errorCode, entry.Message, entry.ShowCode);
        }

        public static Error GetError(ErrorCode code)
        {
            // No fallback here: the code must already be in Errors.
            ErrorEntry entry = Errors[code];
            return new Error(code, entry.Message, entry.ShowCode);
        }
    }
}
