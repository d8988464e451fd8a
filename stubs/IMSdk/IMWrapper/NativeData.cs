// Stand-in for the native IM/RTC SDK's data structs, which its callbacks pass by pointer. The SDK
// cannot be had; these only let the declarations compile and carry no data.
namespace IMWrapper
{
    public struct RTCInviteData { }
    public struct RTCInviteResponse { }
    public struct RTCOnRecvResponse { }
    public struct RTCUidData { }
    public struct RTCMessageData { }
    public struct SingleCmdReq { }
    public struct SingleCmdRsp { }
    public struct SingleCmdData { }
    public struct RoomCmdData { }
    public struct Context { }
}
