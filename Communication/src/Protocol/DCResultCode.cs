/*
 * Result codes that replies carry in one byte. Success, Succeed and OperationSucceed share value
 * 0, so a check against any one of them matches all three. Each failure has a number of its own.
 */
namespace Communication.Protocol
{
    /// <summary>
    /// 处理结果
    /// </summary>
    public enum DCResultCode : byte
    {
        Success = 0,
        Succeed = Success,
        OperationSucceed = Success,
        IncorrectUserNameOrPassword = 1,
        AccountLocked = 2,
        LoginOnMax = 3,
        UserNameExisted = 4,
        UserExisted = 5,
        UserPhoneExist = 6,
        UserInfoNotExisted = 7,
        CheckCodeError = 8,
        PhoneNumberFormatError = 9,
        PhoneNumberSendFail = 10,
        ProhibitChangePassword = 11,
        PermissionDenyed = 12,
        UserDateExpire = 13,
    }
}
