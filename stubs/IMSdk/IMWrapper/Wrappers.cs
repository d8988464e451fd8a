// Stand-in for the managed wrappers of the native IM/RTC SDK's data, which the managed callback
// delegates of 009 IMWrapper take and return. The SDK cannot be had; these are empty classes.
namespace IMWrapper
{
    public class RTCUidWrapper { }
    public class RTCInviteDataWrapper { }
    public class RTCInviteResponseWrapper { }
    public class RTCOnRecvResponseWrapper { }
    public class RTCUidDataWrapper { }
    public class RTCMessageDataWrapper { }
    public class SingleCmdReqWrapper { }
    public class SingleCmdRspWrapper { }
    public class SingleCmdDataWrapper { }
    public class RoomCmdDataWrapper { }
    public class ContextWrapper { }
}
