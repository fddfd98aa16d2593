/*
 * Carries the status a service call returns: an error code, a message and a timestamp, kept in
 * plain get/set properties with no checks.
 */
using System;

namespace Pro.DeskTopVip
{
    public class MyResultHeader
    {
        /// <summary>
        /// Codes group by range: 0 is success, 1000–1014 are header, token and system failures, and
        /// 2001–2007 are user account failures.
        /// </summary>
        public enum ErrorCode
        {
            Success = 0,
            SysFail = 1000,//系统繁忙
            SysHeadIsNull = 1001,//系统头信息为空
            SysTokenIsNull = 1002,//系统头Token参数不能为空
            SysTokenOverdue = 1003,//系统头Token已过期
            SysTokenError = 1004,//系统头Token错误
            SysUserNameIsNull = 1005,//系统头UserName参数不能为空
            SysUserNameNonentity = 1006,//系统头UserName不存在
            SysPasswordIsNull = 1007,//系统头Password参数不能为空
            SysAccessTokenIsNull = 1008,//系统头AccessToken参数不能为空
            SysAccessTokenOverdue = 1009,//系统头AccessToken已过期
            SysAccessTokenError = 1010,//系统头AccessToken错误
            SysUserLogonError = 1011,//用户登陆失败
            SysValidateCode = 1012,//效验码错误
            SysValidateMailCode =1013,//邮箱效验码错误
            SysIllegaldata = 1014,//数据非法

            UserRegisterFail = 2001,//用户注册失败
            UserMailIsExist=2002,//邮箱已被注册
            UserMobileIsExist=2003,//手机号已被注册
            UserCheckingError = 2004,//帐号正在审核中,无法登陆
            UserAccountIsExist = 2005,//账号已被注册
            UserPasswordError = 2006,//密码错误
            UserPasswordIsTheSame = 2007,//修改密码时新密码和旧密码一致
        }

        /// <summary>
        /// A new instance starts as Success, since that member is zero.
        /// </summary>
        private ErrorCode code;
        public ErrorCode Code
        {
            get { return code; }
            set { code = value; }
        }

        /// <summary>
        /// MyMessageDialog.Show appends this text and the code name in brackets, e.g. "Save
        /// failed[Busy:SysFail]".
        /// </summary>
        private string massage;
        public string Message
        {
            get { return massage; }
            set { massage = value; }
        }

        /// <summary>
        /// Stored as a raw 64-bit number; nothing here converts it to a date.
        /// </summary>
        private Int64 timestamp;
        /// <summary>
        /// UTC的时间
        /// </summary>
        public Int64 Timestamp 
        {
            get { return timestamp; }
            set { timestamp = value; }
        }
    }
}
