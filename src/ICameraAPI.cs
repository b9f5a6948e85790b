/*
 * ICameraAPI wraps the native API handle for device discovery, lookup, timing settings, errors and
 * event callbacks. Discovery runs in two steps: FindAllDevices or FindGevDevice searches, and
 * GetAllDevices or GetDeviceByIp reads back a native pointer array that is wrapped into IDevice
 * objects. For events, one delegate built in the constructor is registered with native code, and
 * CallbackFunction turns each native callback into a call on the single registered ICallbackEvent
 * handler.
 */
namespace velbetro {

using System;
using System.Runtime.InteropServices;

public class ICameraAPI : CHandleClassBase {

  /// <summary>
  /// Only one handler can be held at a time, and it is set or cleared only by RegisterCallback and
  /// UnregisterCallback.
  /// </summary>
  private ICallbackEvent m_callbackHandler;
  /// <summary>
  /// The delegate is stored in a field so the same instance goes to both native register and
  /// unregister, and it stays referenced from managed code while native code holds it.
  /// </summary>
  private ICallbackEvent_Function m_callbackFunction;

  public ICameraAPI(IntPtr h) : base(h) {
    m_callbackFunction = new ICallbackEvent_Function(CallbackFunction);
  }

  public virtual void FindGevDevice(uint ipAddress, double maxWaitTime) {
    CameraSuitePINVOKE.velbetro_ICameraAPI_FindGevDevice(m_h, ipAddress, maxWaitTime);
  }

  /// <summary>
  /// The default flags, ACK_BIT | DISCOVERY_ALLOW_BROADCAST, are forwarded unchanged to the native
  /// search.
  /// </summary>
  public virtual void FindAllDevices(
    double maxWaitTime,
    byte flags = (byte)(GVCP_FLAGS.ACK_BIT | GVCP_FLAGS.DISCOVERY_ALLOW_BROADCAST),
    DEVICE_TYPE deviceType = DEVICE_TYPE.DEVICE_ANY) {
    CameraSuitePINVOKE.velbetro_ICameraAPI_FindAllDevices(m_h, maxWaitTime, flags, deviceType);
  }

  public virtual void ClearSocketMap() {
    CameraSuitePINVOKE.velbetro_ICameraAPI_ClearSocketMap(m_h);
  }

  /// <summary>
  /// The native success value is ignored, so devicesSize alone sets the array length, and each call
  /// builds new IDevice wrappers from pointers read at i * IntPtr.Size.
  /// </summary>
  public virtual IDevice[] GetAllDevices() {
    IntPtr handles;
    uint devicesSize;
    CameraSuitePINVOKE.velbetro_ICameraAPI_GetAllDevices(m_h, out handles, out devicesSize);

    IDevice[] devicesArray = new IDevice[devicesSize];
    IntPtr tempHandle;
    for(int i = 0; i < devicesSize; i++) {
      tempHandle = Marshal.ReadIntPtr(handles, i * IntPtr.Size);
      devicesArray[i] = new IDevice(tempHandle);
    }

    return devicesArray;
  }

  /// <summary>
  /// The result is an array because the native lookup returns a count and a pointer list, just as
  /// GetAllDevices does.
  /// </summary>
  public virtual IDevice[] GetDeviceByIp(uint ipAddress) {
    IntPtr handles;
    uint devicesSize;
    CameraSuitePINVOKE.velbetro_ICameraAPI_GetDeviceByIp(m_h, ipAddress, out handles, out devicesSize);

    IDevice[] devicesArray = new IDevice[devicesSize];
    IntPtr tempHandle;
    for(int i = 0; i < devicesSize; i++) {
      tempHandle = Marshal.ReadIntPtr(handles, i * IntPtr.Size);
      devicesArray[i] = new IDevice(tempHandle);
    }

    return devicesArray;
  }

  /// <summary>
  /// The returned handle is wrapped without a zero check, so a failed lookup still yields an
  /// IDevice object.
  /// </summary>
  public virtual IDevice GetDeviceByMac(ulong macAddress) {
    return new IDevice(CameraSuitePINVOKE.velbetro_ICameraAPI_GetDeviceByMac(m_h, macAddress));
  }

  public virtual IDevice GetDeviceBySerialNumber(string serialNumber) {
    return new IDevice(CameraSuitePINVOKE.velbetro_ICameraAPI_GetDeviceBySerialNumber(m_h, serialNumber));
  }

  public virtual void SetHeartbeatTime(double time) {
    CameraSuitePINVOKE.velbetro_ICameraAPI_SetHeartbeatTime(m_h, time);
  }

  public virtual double GetHeartbeatTime() {
    return CameraSuitePINVOKE.velbetro_ICameraAPI_GetHeartbeatTime(m_h);
  }

  public virtual bool SetCommandWaitTime(double maxWaitTime, double cmdWaitTime) {
    return CameraSuitePINVOKE.velbetro_ICameraAPI_SetCommandWaitTime(m_h, maxWaitTime, cmdWaitTime);
  }

  public virtual void GetCommandWaitTime(out double maxWaitTime, out double cmdWaitTime) {
    CameraSuitePINVOKE.velbetro_ICameraAPI_GetCommandWaitTime(m_h, out maxWaitTime, out cmdWaitTime);
  }

  /// <summary>
  /// A second registration returns false without any native call. The handler is stored before the
  /// native call, so it stays set even if that call returns false.
  /// </summary>
  public virtual bool RegisterCallback(ICallbackEvent callbackHandler) {
    if(m_callbackHandler == null) {
      m_callbackHandler = callbackHandler;
      return CameraSuitePINVOKE.velbetro_ICameraAPI_RegisterCallback(m_h, m_callbackFunction);
    } else {
      return false;
    }
  }

  /// <summary>
  /// The match uses reference equality. When no handler is registered and null is passed, the two
  /// match and the native unregister still runs.
  /// </summary>
  public virtual bool UnregisterCallback(ICallbackEvent callbackHandler) {
    if(m_callbackHandler == callbackHandler) {
      m_callbackHandler = null;
      return CameraSuitePINVOKE.velbetro_ICameraAPI_UnregisterCallback(m_h, m_callbackFunction);
    }
    return false;
  }

  /// <summary>
  /// Native code invokes this through m_callbackFunction. It returns at once when no handler is
  /// set, ignores types outside the three cases, and wraps hDevice in a new IDevice each time.
  /// </summary>
  public void CallbackFunction (
    IntPtr hApi,
    IntPtr hDevice,
    uint type,
    ref CallbackInfo info) {
    if(m_callbackHandler != null) {
      CALLBACK_TYPES callbackType = (CALLBACK_TYPES)type;
      switch(callbackType) {
        case CALLBACK_TYPES.CONNECT:
          m_callbackHandler.OnConnect(new IDevice(hDevice));
          break;
        case CALLBACK_TYPES.DISCONNECT:
          m_callbackHandler.OnDisconnect(new IDevice(hDevice));
          break;
        case CALLBACK_TYPES.LOG:
          // The message text is copied into a managed string during the callback, so the
          // EventMessage does not depend on the native pointer afterwards.
          EventMessage msg = new EventMessage();
          msg.priority = (EM_PRIORITY)info.priority;
          msg.timestamp = info.timestamp;
          msg.messageType = (EM_TYPE)info.messageType;
          msg.messageCode = info.messageCode;
          msg.messageString = Marshal.PtrToStringAnsi(info.messageString);

          m_callbackHandler.OnLog(new IDevice(hDevice), msg);
          break;
      }
    }
  }

  public virtual bool IsUsingKernelDriver() {
    return CameraSuitePINVOKE.velbetro_ICameraAPI_IsUsingKernelDriver(m_h);
  }

  /// <summary>
  /// This overload passes clear as true.
  /// </summary>
  public virtual uint GetLastError() {
    return GetLastError(true);
  }

  public virtual uint GetLastError(bool clear) {
    return CameraSuitePINVOKE.velbetro_ICameraAPI_GetLastError(m_h, clear);
  }

  public virtual string GetAPIVersion() {
    return Marshal.PtrToStringAnsi(CameraSuitePINVOKE.velbetro_ICameraAPI_GetAPIVersion(m_h));
  }

  public virtual uint GetFrameBufferCount() {
    return CameraSuitePINVOKE.velbetro_ICameraAPI_GetFrameBufferCount(m_h);
  }

  public virtual string GetGevDriverVersion() {
    return Marshal.PtrToStringAnsi(CameraSuitePINVOKE.velbetro_ICameraAPI_GetGevDriverVersion(m_h));
  }

  public virtual string GetU3VDriverVersion() {
    return Marshal.PtrToStringAnsi(CameraSuitePINVOKE.velbetro_ICameraAPI_GetU3VDriverVersion(m_h));
  }

  public virtual string GetLicenseInfo() {
    return Marshal.PtrToStringAnsi(CameraSuitePINVOKE.velbetro_ICameraAPI_GetLicenseInfo(m_h));
  }

  public virtual string GetHardwareHash() {
    return Marshal.PtrToStringAnsi(CameraSuitePINVOKE.velbetro_ICameraAPI_GetHardwareHash(m_h));
  }

  public virtual INode GetApiParametersNode(string nodeName) {
    return new INode(CameraSuitePINVOKE.velbetro_ICameraAPI_GetApiParametersNode(m_h, nodeName));
  }
  public virtual INode GetApiRootParametersNode() {
    return new INode(CameraSuitePINVOKE.velbetro_ICameraAPI_GetApiRootParametersNode(m_h));
  }

  /// <summary>
  /// The device handle is passed to native code along with the API handle, and any wrapper still
  /// holding hDevice keeps that value.
  /// </summary>
  public virtual void velbetro_ICameraAPI_DeleteU3VDevice(IntPtr hDevice) {
    CameraSuitePINVOKE.velbetro_ICameraAPI_DeleteU3VDevice(m_h, hDevice);
  }
}
}; // end namespace velbetro
