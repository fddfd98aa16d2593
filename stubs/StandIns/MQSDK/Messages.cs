// Stand-in for the maker's message-queue SDK (Jwsem.MQSDK): the task messages the service pushes and the callback record
// the program answers with. Nothing is pushed here (the service is not reachable), so no message ever arrives.
namespace Jwsem.MQSDK.MyEnum
{
    public enum EMQTaskType
    {
        None = 0,
        SystemUpgrade = 1,
        PropagandaMessage = 2,
        CustomMsg = 3,
        GlobalTask = 4,
        Switch = 5,
        userDisable = 6,
        ReportTask = 7,
        UclickIndicatorType = 8,
        创建 = 9,
        上线激活 = 10,
        已过期 = 11,
        创建失败 = 12,
    }
}

namespace Jwsem.MQSDK.Model.Response
{
    using Jwsem.MQSDK.MyEnum;

    /// <summary>One task message from the service.</summary>
    public class Res_Task_Info
    {
        public string id { get; set; }
        public EMQTaskType type { get; set; }
        public int productid { get; set; }
        public object extension { get; set; }
    }

    /// <summary>The program's answer to a task message.</summary>
    public class MsgTopicCallbackReq
    {
        public string messageid { get; set; }
        public int type { get; set; }
        public int status { get; set; }
    }
}

namespace Jwsem.MQSDK.CustomMsg
{
    public enum ESendMsgType
    {
        None = 0,
        ExpiredReminde = 1,
        AdvertisingPlace = 2,
        SsUpdatePermission = 3,
        VipChanged = 4,
        Refresh = 5,
    }

    /// <summary>The payload of a custom task message.</summary>
    public class Req_SendMsg
    {
        public ESendMsgType Type { get; set; }
    }
}
