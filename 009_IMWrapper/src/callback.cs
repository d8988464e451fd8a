/*
 * Declares callback signatures for a native RTC and IM library, in pairs. Each non-public Cdecl
 * delegate is the shape native code calls with raw pointers. Its public Wrapper twin is the
 * managed shape, taking strings, lists and wrapper objects. Pointer arguments must be converted
 * before a wrapper can receive them; the two halves share no state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using std;

namespace IMWrapper
{
    #region rtc callbacks
    #region RTCRegisterCallback
    /// <summary>
    /// Cdecl makes marshalled calls use the C calling convention, which must match the native side.
    /// Any instance handed to native code as a function pointer must stay referenced while native
    /// code can call it, or the garbage collector may reclaim it.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate void RTCRegisterCallbackDelegate(Int32 code, au* message, UInt64* version);
    /// <summary>
    /// The native form passes version through a pointer, while the wrapper receives it by value.
    /// </summary>
    public delegate void RTCRegisterCallbackWrapper(Int32 code, string message, UInt64 version);
    #endregion

    #region RTCUnRegisterCallback
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate void RTCUnRegisterCallbackDelegate(Int32 code, au* message);
    public delegate void RTCUnregisterCallbackWrapper(Int32 code, string message);
    #endregion

    #region RTCGetUidCallback
    /// <summary>
    /// Here, and in the invite and message callbacks, code arrives as a pointer and must be
    /// dereferenced to give the wrapper's plain Int32.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate void RTCGetUidCallbackDelegate(Int32* code, au* message, au* context, ix* uids);
    public delegate void RTCGetUidCallbackWrapper(Int32 code, string message, string context, List<RTCUidWrapper> uids);
    #endregion

    #region RTCInviteCallback
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate void RTCInviteCallbackDelegate(Int32* code, au* message, au* context, RTCInviteData* peerData);
    public delegate void RTCInviteCallbackWrapper(Int32 code, string message, string context, RTCInviteDataWrapper peerData);
    #endregion

    #region RTCByeAsyncCallback
    /// <summary>
    /// Bye results have only a wrapper; no unmanaged delegate is declared for them.
    /// </summary>
    public delegate void RTCByeAsyncCallbackWrapper(Int32 code, string message, string context, string extra);
    #endregion

    #region RTCMessageAsyncCallback
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate void RTCMessageAsyncCallbackDelegate(Int32* code, au* message, au* context, au* extra);
    public delegate void RTCMessageAsyncCallbackWrapper(Int32 code, string message, string context, string extra);
    #endregion
    #endregion

    #region rtc on callbacks
    #region RTCOnInviteCallback
    /// <summary>
    /// Event callbacks return a value: native code passes a response pointer p0 with the event data
    /// and gets a response pointer back, while the wrapper returns a response wrapper instead.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate RTCInviteResponse* RTCOnInviteCallbackDelegate(RTCInviteResponse* p0, RTCInviteData* data);
    public delegate RTCInviteResponseWrapper RTCOnInviteCallbackWrapper(RTCInviteDataWrapper data);
    #endregion

    #region RTCOnByeCallback
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate RTCOnRecvResponse* RTCOnByeCallbackDelegate(RTCOnRecvResponse* p0, RTCUidData* data);
    public delegate RTCOnRecvResponseWrapper RTCOnByeCallbackWrapper(RTCUidDataWrapper data);
    #endregion

    #region RTCOnMessageCallback
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate RTCOnRecvResponse* RTCOnMessageCallbackDelegate(RTCOnRecvResponse* p0, RTCMessageData* data);
    public delegate RTCOnRecvResponseWrapper RTCOnMessageCallbackWrapper(RTCMessageDataWrapper data);
    #endregion
    #endregion

    #region im callbacks
    #region im send callbacks
    #region SendIMSingleCommandCallback
    /// <summary>
    /// The send result pairs the original request with its response, a status and a sequence
    /// number.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate void SendIMSingleCommandCallbackDelegate(SingleCmdReq* req, SingleCmdRsp* rsp, Int32 status, Int64 sequenceNumber);
    public delegate void SendIMSingleCommandCallbackWrapper(SingleCmdReqWrapper req, SingleCmdRspWrapper rsp, Int32 status, Int64 sequenceNumber);
    #endregion
    #endregion

    #region im recv callbacks
    #region RecvIMSingleCommandCallBack
    /// <summary>
    /// Single and room receive callbacks differ only in their data type, and each comes with a
    /// Context pointer.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate void RecvIMSingleCommandCallBackDelegate(SingleCmdData* data, Context* context);
    public delegate void RecvIMSingleCommandCallBackWrapper(SingleCmdDataWrapper message, ContextWrapper context);
    #endregion

    #region RecvIMRoomCommandCallBack
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    unsafe delegate void RecvIMRoomCommandCallBackDelegate(RoomCmdData* data, Context* context);
    public delegate void RecvIMRoomCommandCallBackWrapper(RoomCmdDataWrapper message, ContextWrapper context);
    #endregion
    #endregion
    #endregion
}
