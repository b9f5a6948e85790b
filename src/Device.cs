/*
 * IDevice wraps a native device handle held in m_h, and every method other than the constructor
 * forwards to a CameraSuitePINVOKE entry point with that handle first. Native strings come back as
 * pointers and are copied with Marshal.PtrToStringAnsi, and enum values travel as uint and are
 * cast back on return. Short overloads fill in defaults: status is dropped, maxWaitTime is 0.0 and
 * flags is GVCP_FLAGS.ACK_BIT. Methods taking channelNumber call the plain native entry when it is
 * 0 and the channel variant otherwise. List results arrive as a native array of pointers that is
 * read entry by entry.
 */
namespace velbetro {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// The wrapper keeps only the handle, so several IDevice instances built from one handle all drive
/// the same native device.
/// </summary>
public class IDevice : CHandleClassBase {
  /// <summary>
  /// The handle is stored by the base class without any check, so a zero handle is accepted here.
  /// </summary>
  public IDevice(IntPtr h) : base(h) {
  }
  public virtual uint GetIpAddress() {
    return CameraSuitePINVOKE.velbetro_IDevice_GetIpAddress(m_h);
  }

  public virtual uint GetSubnetMask() {
    return CameraSuitePINVOKE.velbetro_IDevice_GetSubnetMask(m_h);
  }

  public virtual uint GetGateway() {
    return CameraSuitePINVOKE.velbetro_IDevice_GetGateway(m_h);
  }

  public virtual ulong GetMacAddress() {
    return CameraSuitePINVOKE.velbetro_IDevice_GetMacAddress(m_h);
  }

  public virtual uint GetVersion() {
    return CameraSuitePINVOKE.velbetro_IDevice_GetVersion(m_h);
  }
  public virtual bool IsBigEndianDevice() {
    return CameraSuitePINVOKE.velbetro_IDevice_IsBigEndianDevice(m_h);
  }

  public virtual GEV_CHARACTER_SET GetCharacterSet() {
    // A C# enum cast does not validate its value, so a native value with no matching
    // GEV_CHARACTER_SET member is returned as an unnamed enum value.
    return (GEV_CHARACTER_SET)CameraSuitePINVOKE.velbetro_IDevice_GetCharacterSet(m_h);
  }

  /// <summary>
  /// The byte is returned raw and no bits are decoded here; GetEnabledIpConfiguration and
  /// SetIpConfiguration use the same byte form.
  /// </summary>
  public virtual byte GetSupportedIpConfiguration() {
    return CameraSuitePINVOKE.velbetro_IDevice_GetSupportedIpConfiguration(m_h);
  }

  public virtual byte GetEnabledIpConfiguration() {
    return CameraSuitePINVOKE.velbetro_IDevice_GetEnabledIpConfiguration(m_h);
  }

  public virtual bool SetIpConfiguration(byte ipConfig) {
    return CameraSuitePINVOKE.velbetro_IDevice_SetIpConfiguration(m_h, ipConfig);
  }

  public virtual string GetManufacturerName() {
    // PtrToStringAnsi copies the native text into a managed string and returns null when the
    // native pointer is zero; the same holds for the other string getters below.
    return Marshal.PtrToStringAnsi(CameraSuitePINVOKE.velbetro_IDevice_GetManufacturerName(m_h));
  }

  public virtual string GetModelName() {
    return Marshal.PtrToStringAnsi(CameraSuitePINVOKE.velbetro_IDevice_GetModelName(m_h));
  }

  public virtual string GetDeviceVersion() {
    return Marshal.PtrToStringAnsi(CameraSuitePINVOKE.velbetro_IDevice_GetDeviceVersion(m_h));
  }

  public virtual string GetManufacturerSpecificInfo() {
    return Marshal.PtrToStringAnsi(CameraSuitePINVOKE.velbetro_IDevice_GetManufacturerSpecificInfo(m_h));
  }

  public virtual string GetSerialNumber() {
    return Marshal.PtrToStringAnsi(CameraSuitePINVOKE.velbetro_IDevice_GetSerialNumber(m_h));
  }

  public virtual string GetUserDefinedName() {
    return Marshal.PtrToStringAnsi(CameraSuitePINVOKE.velbetro_IDevice_GetUserDefinedName(m_h));
  }

  public virtual bool SetUserDefinedName(string userName) {
    return CameraSuitePINVOKE.velbetro_IDevice_SetUserDefinedName(m_h, userName);
  }

  public virtual bool IsU3VDevice() {
    return CameraSuitePINVOKE.velbetro_IDevice_IsU3VDevice(m_h);
  }

  public virtual DEVICE_TYPE GetDeviceType() {
    // No cast is done here, so the native declaration already yields DEVICE_TYPE.
    return CameraSuitePINVOKE.velbetro_IDevice_GetDeviceType(m_h);
  }

  /// <summary>
  /// The status from the full overload is discarded, so callers of this form see only the bool
  /// result.
  /// </summary>
  public virtual bool ForceIpAddress(uint newIpAddress, uint newSubnetMask, uint newGateway) {
    uint sts;
    return ForceIpAddress(
      newIpAddress, newSubnetMask, newGateway,
      out sts, 0.0, GVCP_FLAGS.ACK_BIT);
  }

  /// <summary>
  /// The flags enum is passed as uint, so combined bits reach the native call unchanged.
  /// </summary>
  public virtual bool ForceIpAddress(
    uint newIpAddress,
    uint newSubnetMask,
    uint newGateway,
    out uint status,
    double maxWaitTime,
    GVCP_FLAGS flags) {
    return CameraSuitePINVOKE.velbetro_IDevice_ForceIpAddress(
      m_h, newIpAddress, newSubnetMask, newGateway,
      out status, maxWaitTime, (uint)flags);
  }

  public virtual bool Connect() {
    return CameraSuitePINVOKE.velbetro_IDevice_Connect(m_h);
  }

  public virtual void Disconnect() {
    CameraSuitePINVOKE.velbetro_IDevice_Disconnect(m_h);
  }

  public virtual bool IsConnected() {
    return CameraSuitePINVOKE.velbetro_IDevice_IsConnected(m_h);
  }

  public virtual bool IsSameSubnet() {
    return CameraSuitePINVOKE.velbetro_IDevice_IsSameSubnet(m_h);
  }

  /// <summary>
  /// noSocket defaults to false and is forwarded as is; the returned CONFIG_STATUS comes straight
  /// from the native check.
  /// </summary>
  public virtual CONFIG_STATUS IsValidIpMaskGw(uint newIpAddress, uint newMask, uint newGateWay, bool noSocket = false) {
    return CameraSuitePINVOKE.velbetro_IDevice_IsValidIpMaskGw(m_h, newIpAddress, newMask, newGateWay, noSocket);
  }

  public virtual bool IsOnNetwork() {
    return CameraSuitePINVOKE.velbetro_IDevice_IsOnNetwork(m_h);
  }

  /// <summary>
  /// This forwards to the full overload with maxWaitTime 0.0 and ACK_BIT, discarding status.
  /// </summary>
  public virtual bool SetRegister(uint regAddress, uint regValue) {
    uint sts;
    return SetRegister(regAddress, regValue, out sts, 0.0, GVCP_FLAGS.ACK_BIT);
  }

  public virtual bool SetRegister(
    uint regAddress,
    uint regValue,
    out uint status,
    double maxWaitTime,
    GVCP_FLAGS flags) {
    return CameraSuitePINVOKE.velbetro_IDevice_SetRegister(
      m_h, regAddress, regValue, out status, maxWaitTime, (uint)flags);
  }

  /// <summary>
  /// count is passed separately from the arrays and is not compared with their lengths here, so
  /// callers must keep count no larger than either array, e.g. count 3 with two arrays of length 3.
  /// </summary>
  public virtual bool SetRegisterMulti(ushort count, uint[] regAddress, uint[] regValue) {
    ushort errIndex;
    uint status;
    return SetRegisterMulti(count, regAddress, regValue,
      out errIndex, out status, 0.0, GVCP_FLAGS.ACK_BIT);
  }

  /// <summary>
  /// When the call fails, errIndex reports the position that the native side flags within the count
  /// entries.
  /// </summary>
  public virtual bool SetRegisterMulti(
    ushort count,
    uint[] regAddress,
    uint[] regValue,
    out ushort errIndex,
    out uint status,
    double maxWaitTime,
    GVCP_FLAGS flags) {
    return CameraSuitePINVOKE.velbetro_IDevice_SetRegisterMulti(
      m_h, count, regAddress, regValue, out errIndex,
      out status, maxWaitTime, (uint)flags);
  }

  /// <summary>
  /// regValue is always assigned through the out parameter, so callers must still check the bool
  /// before trusting it.
  /// </summary>
  public virtual bool GetRegister(uint regAddress, out uint regValue) {
    uint sts;
    return GetRegister(regAddress, out regValue, out sts, 0.0, GVCP_FLAGS.ACK_BIT);
  }

  public virtual bool GetRegister(
    uint regAddress,
    out uint regValue,
    out uint status,
    double maxWaitTime,
    GVCP_FLAGS flags) {
    return CameraSuitePINVOKE.velbetro_IDevice_GetRegister(
      m_h, regAddress, out regValue, out status, maxWaitTime, (uint)flags);
  }

  public virtual bool GetRegisterMulti(ushort count, uint[] regAddress, uint[] regValue) {
    ushort errIndex;
    uint status;
    return GetRegisterMulti(count, regAddress, regValue,
      out errIndex, out status, 0.0, GVCP_FLAGS.ACK_BIT);
  }

  public virtual bool GetRegisterMulti(
    ushort count,
    uint[] regAddress,
    uint[] regValue,
    out ushort errIndex,
    out uint status,
    double maxWaitTime,
    GVCP_FLAGS flags) {
    return CameraSuitePINVOKE.velbetro_IDevice_GetRegisterMulti(
      m_h, count, regAddress, regValue, out errIndex, out status,
      maxWaitTime, (uint)flags);
  }

  /// <summary>
  /// length is a ushort, so one call covers at most 65535 bytes, and buffer must hold at least
  /// length bytes since no size check is made here.
  /// </summary>
  public virtual bool GetMemory(uint startRegAddress, ushort length, byte[] buffer) {
    uint sts;
    return GetMemory(startRegAddress, length, buffer, out sts,
      0.0, GVCP_FLAGS.ACK_BIT);
  }

  public virtual bool GetMemory(
    uint startRegAddress,
    ushort length, byte[] buffer,
    out uint status,
    double maxWaitTime,
    GVCP_FLAGS flags) {
    return CameraSuitePINVOKE.velbetro_IDevice_GetMemory(
      m_h, startRegAddress, length, buffer, out status,
      maxWaitTime, (uint)flags);
  }

  public virtual bool SetMemory(uint startRegAddress, ushort length, byte[] buffer) {
    uint sts;
    return SetMemory(startRegAddress, length, buffer, out sts,
      0.0, GVCP_FLAGS.ACK_BIT);
  }

  public virtual bool SetMemory(
    uint startRegAddress,
    ushort length,
    byte[] buffer,
    out uint status,
    double maxWaitTime,
    GVCP_FLAGS flags) {
    return CameraSuitePINVOKE.velbetro_IDevice_SetMemory(
      m_h, startRegAddress, length, buffer, out status,
      maxWaitTime, (uint)flags);
  }

  /// <summary>
  /// This mirrors GetMemory through separate U3V native entry points, with the same defaults and
  /// the same length and buffer rules.
  /// </summary>
  public virtual bool GetMemoryU3V(uint startRegAddress, ushort length, byte[] buffer) {
    uint sts;
    return GetMemoryU3V(startRegAddress, length, buffer, out sts, 0.0,
      GVCP_FLAGS.ACK_BIT);
  }

  public virtual bool GetMemoryU3V(
    uint startRegAddress,
    ushort length,
    byte[] buffer,
    out uint status,
    double maxWaitTime,
    GVCP_FLAGS flags) {
    return CameraSuitePINVOKE.velbetro_IDevice_GetMemoryU3V(
      m_h, startRegAddress, length, buffer, out status,
      maxWaitTime, (uint)flags);
  }

  public virtual bool SetMemoryU3V(uint startRegAddress, ushort length, byte[] buffer) {
    uint sts;
    return SetMemoryU3V(startRegAddress, length, buffer, out sts,
      0.0, GVCP_FLAGS.ACK_BIT);
  }

  public virtual bool SetMemoryU3V(
    uint startRegAddress,
    ushort length,
    byte[] buffer,
    out uint status,
    double maxWaitTime,
    GVCP_FLAGS flags) {
    return CameraSuitePINVOKE.velbetro_IDevice_SetMemoryU3V(
      m_h, startRegAddress, length, buffer, out status,
      maxWaitTime, (uint)flags);
  }

  /// <summary>
  /// Only channel 0 uses the plain entry point; any other value, negative ones included, goes to
  /// the channel variant, e.g. channelNumber 2 calls WaitForImageOnChannel with 2.
  /// </summary>
  public virtual bool WaitForImage(double maxWaitTime, int channelNumber = 0) {
    if (channelNumber == 0) {
      return CameraSuitePINVOKE.velbetro_IDevice_WaitForImage(m_h, maxWaitTime);
    } else {
      return CameraSuitePINVOKE.velbetro_IDevice_WaitForImageOnChannel(m_h, maxWaitTime, channelNumber);
    }
  }

  /// <summary>
  /// The native call runs first and its handle is applied afterwards, even when result is false, in
  /// which case hImageInfo may still be zero. A null imageInfo is replaced by a new wrapper, and an
  /// existing one is reused, so a caller can pass the same object on every frame.
  /// </summary>
  public virtual bool GetImageInfo(ref IImageInfo imageInfo, int channelNumber = 0) {
    IntPtr hImageInfo = IntPtr.Zero;
    bool result;

    if (channelNumber == 0) {
      result = CameraSuitePINVOKE.velbetro_IDevice_GetImageInfo(m_h, ref hImageInfo);
    } else {
      result = CameraSuitePINVOKE.velbetro_IDevice_GetImageInfoFromChannel(m_h, ref hImageInfo, channelNumber);
    }

    if (imageInfo == null) {
      imageInfo = new IImageInfo();
    }
    imageInfo.SetHandle(hImageInfo);

    return result;
  }

  /// <summary>
  /// The handle comes from an IImageInfo filled by GetImageInfo, and a null imageInfo throws
  /// NullReferenceException here before any native call.
  /// </summary>
  public virtual bool PopImage(IImageInfo imageInfo) {
    return CameraSuitePINVOKE.velbetro_IDevice_PopImage(m_h, imageInfo.GetHandle());
  }

  public virtual bool HoldImage(IImageInfo imageInfo) {
    return CameraSuitePINVOKE.velbetro_IDevice_HoldImage(m_h, imageInfo.GetHandle());
  }

  public virtual void ClearImageBuffer() {
    CameraSuitePINVOKE.velbetro_IDevice_ClearImageBuffer(m_h);
  }

  /// <summary>
  /// The same channel rule as WaitForImage applies: 0 selects the plain entry and anything else the
  /// OnChannel entry.
  /// </summary>
  public virtual bool IsBufferEmpty(int channelNumber = 0) {
    if (channelNumber == 0) {
      return CameraSuitePINVOKE.velbetro_IDevice_IsBufferEmpty(m_h);
    } else {
      return CameraSuitePINVOKE.velbetro_IDevice_IsBufferEmptyOnChannel(m_h, channelNumber);
    }
  }

  public virtual bool IsBufferFull(int channelNumber = 0) {
    if (channelNumber == 0) {
      return CameraSuitePINVOKE.velbetro_IDevice_IsBufferFull(m_h);
    } else {
      return CameraSuitePINVOKE.velbetro_IDevice_IsBufferFullOnChannel(m_h, channelNumber);
    }
  }

  public virtual bool SetImageBufferFrameCount(uint framesCount) {
    return CameraSuitePINVOKE.velbetro_IDevice_SetImageBufferFrameCount(m_h, framesCount);
  }

  /// <summary>
  /// The pending count is read directly from native code, with channel 0 selecting the plain entry.
  /// </summary>
  public virtual uint GetPendingImagesCount(int channelNumber = 0) {
    if (channelNumber == 0) {
      return CameraSuitePINVOKE.velbetro_IDevice_GetPendingImagesCount(m_h);
    } else {
      return CameraSuitePINVOKE.velbetro_IDevice_GetPendingImagesCountOnChannel(m_h, channelNumber);
    }
  }

  /// <summary>
  /// A new INode wrapper is built on every call, even when the native lookup returns a zero handle.
  /// </summary>
  public virtual INode GetNode(string nodeName) {
    return new INode(CameraSuitePINVOKE.velbetro_IDevice_GetNode(m_h, nodeName));
  }

  public virtual INode GetRootNode() {
    return new INode(CameraSuitePINVOKE.velbetro_IDevice_GetRootNode(m_h));
  }

  public virtual bool IsImplemented(string nodeName) {
    return CameraSuitePINVOKE.velbetro_IDevice_IsImplemented(m_h, nodeName);
  }

  public virtual bool IsAvailable(string nodeName) {
    return CameraSuitePINVOKE.velbetro_IDevice_IsAvailable(m_h, nodeName);
  }

  /// <summary>
  /// These integer getters fill their out value through the native call, so callers must check the
  /// bool before using it.
  /// </summary>
  public virtual bool GetIntegerNodeValue(string nodeName, out Int64 nodeValue) {
    return CameraSuitePINVOKE.velbetro_IDevice_GetIntegerNodeValue(m_h, nodeName, out nodeValue);
  }

  public virtual bool SetIntegerNodeValue(string nodeName, Int64 nodeValue) {
    return CameraSuitePINVOKE.velbetro_IDevice_SetIntegerNodeValue(m_h, nodeName, nodeValue);
  }

  public virtual bool GetIntegerNodeMin(string nodeName, out Int64 nodeMinValue) {
    return CameraSuitePINVOKE.velbetro_IDevice_GetIntegerNodeMin(m_h, nodeName, out nodeMinValue);
  }

  public virtual bool GetIntegerNodeMax(string nodeName, out Int64 nodeMaxValue) {
    return CameraSuitePINVOKE.velbetro_IDevice_GetIntegerNodeMax(m_h, nodeName, out nodeMaxValue);
  }

  public virtual bool GetIntegerNodeIncrement(string nodeName, out Int64 nodeIncrement) {
    return CameraSuitePINVOKE.velbetro_IDevice_GetIntegerNodeIncrement(m_h, nodeName, out nodeIncrement);
  }

  /// <summary>
  /// rep is cast into nodeRepresentation whatever isOk is, so on failure the enum holds whatever
  /// rep the native side left.
  /// </summary>
  public virtual bool GetIntegerNodeRepresentation(string nodeName, out REPRESENTATION nodeRepresentation) {
    uint rep;
    bool isOk = CameraSuitePINVOKE.velbetro_IDevice_GetIntegerNodeRepresentation(m_h, nodeName, out rep);
    nodeRepresentation = (REPRESENTATION)rep;
    return isOk;
  }

  public virtual bool GetFloatNodeValue(string nodeName, out double nodeValue) {
    return CameraSuitePINVOKE.velbetro_IDevice_GetFloatNodeValue(m_h, nodeName, out nodeValue);
  }

  public virtual bool SetFloatNodeValue(string nodeName, double nodeValue) {
    return CameraSuitePINVOKE.velbetro_IDevice_SetFloatNodeValue(m_h, nodeName, nodeValue);
  }

  public virtual bool GetFloatNodeMin(string nodeName, out double nodeMinValue) {
    return CameraSuitePINVOKE.velbetro_IDevice_GetFloatNodeMin(m_h, nodeName, out nodeMinValue);
  }

  public virtual bool GetFloatNodeMax(string nodeName, out double nodeMaxValue) {
    return CameraSuitePINVOKE.velbetro_IDevice_GetFloatNodeMax(m_h, nodeName, out nodeMaxValue);
  }

  public virtual bool GetFloatNodeIncrement(string nodeName, out double nodeIncrement) {
    return CameraSuitePINVOKE.velbetro_IDevice_GetFloatNodeIncrement(m_h, nodeName, out nodeIncrement);
  }

  /// <summary>
  /// The unit pointer is converted even on failure, and it becomes null if the pointer is zero.
  /// </summary>
  public virtual bool GetFloatNodeUnit(string nodeName, out string nodeUnit) {
    IntPtr strBuf;
    bool isOk = CameraSuitePINVOKE.velbetro_IDevice_GetFloatNodeUnit(m_h, nodeName, out strBuf);
    nodeUnit = Marshal.PtrToStringAnsi(strBuf);
    return isOk;
  }

  public virtual bool GetFloatNodeRepresentation(string nodeName, out REPRESENTATION nodeRepresentation) {
    uint rep;
    bool isOk = CameraSuitePINVOKE.velbetro_IDevice_GetFloatNodeRepresentation(m_h, nodeName, out rep);
    nodeRepresentation = (REPRESENTATION)rep;
    return isOk;
  }

  /// <summary>
  /// strBuf points to listSize consecutive native string pointers, so entry i is read at byte
  /// offset i * IntPtr.Size, e.g. offset 16 for i = 2 in a 64-bit process. On failure the list is
  /// set to null.
  /// </summary>
  public virtual bool GetEnumNodeValuesList(string nodeName, out string[] nodeValuesList) {
    IntPtr strBuf;
    uint listSize;
    bool isOk = CameraSuitePINVOKE.velbetro_IDevice_GetEnumNodeValuesList(m_h, nodeName, out strBuf, out listSize);

    if (isOk) {
      nodeValuesList = new string[listSize];

      for (int i = 0; i < listSize; i++) {
        IntPtr entryPtr = Marshal.ReadIntPtr(strBuf, i * IntPtr.Size);
        nodeValuesList[i] = Marshal.PtrToStringAnsi(entryPtr);
      }
    } else {
      nodeValuesList = null;
    }

    return isOk;
  }

  /// <summary>
  /// Unlike GetEnumNodeValuesList, the array is built from size whatever isOk is, and each entry
  /// becomes a new INode around the pointer read at i * IntPtr.Size.
  /// </summary>
  public virtual bool GetEnumNodeEntriesList(string nodeName, out INode[] entriesList) {
    IntPtr entries;
    uint size;
    bool isOk = CameraSuitePINVOKE.velbetro_IDevice_GetEnumNodeEntriesList(m_h, nodeName, out entries, out size);
    entriesList = new INode[size];

    for (int i = 0; i < size; i++) {
      IntPtr entryPtr = Marshal.ReadIntPtr(entries, i * IntPtr.Size);
      entriesList[i] = new INode(entryPtr);
    }

    return isOk;
  }

  /// <summary>
  /// The value pointer is copied into a managed string whatever isOk is.
  /// </summary>
  public virtual bool GetStringNodeValue(string nodeName, out string nodeValue) {
    IntPtr strBuf;
    bool isOk = CameraSuitePINVOKE.velbetro_IDevice_GetStringNodeValue(m_h, nodeName, out strBuf);
    nodeValue = Marshal.PtrToStringAnsi(strBuf);
    return isOk;
  }

  public virtual bool SetStringNodeValue(string nodeName, string nodeValue) {
    return CameraSuitePINVOKE.velbetro_IDevice_SetStringNodeValue(m_h, nodeName, nodeValue);
  }

  public virtual bool GetStringNodeMaxLength(string nodeName, out Int64 maxLength) {
    return CameraSuitePINVOKE.velbetro_IDevice_GetStringNodeMaxLength(m_h, nodeName, out maxLength);
  }

  public virtual bool GetBooleanNodeValue(string nodeName, out bool nodeValue) {
    return CameraSuitePINVOKE.velbetro_IDevice_GetBooleanNodeValue(m_h, nodeName, out nodeValue);
  }

  public virtual bool SetBooleanNodeValue(string nodeName, bool nodeValue) {
    return CameraSuitePINVOKE.velbetro_IDevice_SetBooleanNodeValue(m_h, nodeName, nodeValue);
  }

  /// <summary>
  /// Execution and completion are separate calls, so a caller polls CommandNodeIsDone with the same
  /// nodeName until isDone becomes true.
  /// </summary>
  public virtual bool CommandNodeExecute(string nodeName) {
    return CameraSuitePINVOKE.velbetro_IDevice_CommandNodeExecute(m_h, nodeName);
  }

  public virtual bool CommandNodeIsDone(string nodeName, out bool isDone) {
    return CameraSuitePINVOKE.velbetro_IDevice_CommandNodeIsDone(m_h, nodeName, out isDone);
  }

  /// <summary>
  /// Statistics nodes are looked up through their own native entry points but wrapped in the same
  /// INode type as feature nodes.
  /// </summary>
  public virtual INode GetStatisticsNode(string nodeName) {
    return new INode(CameraSuitePINVOKE.velbetro_IDevice_GetStatisticsNode(m_h, nodeName));
  }

  public virtual INode GetRootStatisticsNode() {
    return new INode(CameraSuitePINVOKE.velbetro_IDevice_GetRootStatisticsNode(m_h));
  }

  public virtual void ResetImageQueue() {
    CameraSuitePINVOKE.velbetro_IDevice_ResetImageQueue(m_h);
  }

  /// <summary>
  /// The kernel and user queue initialisers both take a frame count, and their results come
  /// straight from native code.
  /// </summary>
  public virtual bool InitKernelImageQueue(uint framesCount) {
    return CameraSuitePINVOKE.velbetro_IDevice_InitKernelImageQueue(m_h, framesCount);
  }

  public virtual bool InitUserImageQueue(uint framesCount) {
    return CameraSuitePINVOKE.velbetro_IDevice_InitUserImageQueue(m_h, framesCount);
  }

  /// <summary>
  /// The buffer pointer is passed as is, with no copying or pinning here; this method reads the
  /// handle through GetHandle() instead of m_h and applies the channel 0 rule.
  /// </summary>
  public virtual bool AddToUserImageQueue(IntPtr buffer, uint bufferSize, int channelNumber = 0) {
    if (channelNumber == 0) {
      return CameraSuitePINVOKE.velbetro_IDevice_AddToUserImageQueue(GetHandle(), buffer, bufferSize);
    } else {
      return CameraSuitePINVOKE.velbetro_IDevice_AddToUserImageQueueOnChannel(GetHandle(), buffer, bufferSize, channelNumber);
    }
  }
}

/// <summary>
/// ICameraAPI.CallbackFunction creates and fills one of these for each LOG callback from the native
/// CallbackInfo fields.
/// </summary>
public class EventMessage {
  public EM_PRIORITY priority;
  public Int64 timestamp;
  public EM_TYPE messageType;
  public uint messageCode;
  public string messageString;
}

public class DevicesList {
  /// <summary>
  /// The size argument is ignored and the class keeps no state.
  /// </summary>
  public DevicesList(uint size) {    
  }
}

}; // end namespace velbetro
