namespace EvneTec.ForgingFighters.ErrorHandling
{
    /// <summary>
    /// Error codes, as numbered by the server; a response without a code reads as UNKNOW_ERROR.
    /// </summary>
    public enum ErrorCode
    {
        INVALID_PARAMETER = 1,
        INVALID_STATE,
        NAME_ALREADY_TAKEN,
        NAME_TOO_LONG,
        INVALID_NAME,
        INVENTORY_FULL,
        INVENTORY_ITEM_NOT_FOUND,
        EQUIPMENT_NOT_EQUIPPED,
        NOT_ENOUGH_MONEY,
        INSUFFICIENT_AMOUNT,
        NO_ENERGY,
        NOT_TRAINING,
        TRAINING_IN_PROGRESS,
        TRAINING_ANOTHER,
        LOGIN_UNRECOGNISED,
        LOGIN_LOCKED,
        USERNAME_ALREADY_TAKEN,
        AUTHENTICATION_FAILED,
        IAP_PURCHASING_FAILED,
        VIRTUAL_GOOD_PURCHASING_FAILED,
        TIMEOUT,
        INVALID_DATA,
        AD_NOT_AVAILABLE,

        UNKNOW_ERROR = 99999
    }
}
