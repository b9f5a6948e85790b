/*
 * Declares the managed signatures for the native CameraSuite entry points. Process-wide setup and
 * teardown take no handle. Every other entry carries a prefix naming an object kind and takes that
 * object's opaque pointer as its first argument h. Data crosses the boundary in a few shapes:
 * scalars and enums go by value, results come back through out parameters beside a bool flag, and
 * strings go in as marshalled copies. Strings and lists come back as raw IntPtr addresses plus
 * counts that the caller reads itself, and caller arrays are pinned for the duration of a call.
 */
namespace velbetro {
using System;
using System.Runtime.InteropServices;

/// <summary>
/// The native entry points of the camera and image-processing runtimes (libCameraSuite), one
/// declaration for each call made by the wrappers.
/// </summary>
internal class CameraSuitePINVOKE {
  /// <summary>
  /// With no CallingConvention or CharSet given, every entry here uses the platform default
  /// convention. The runtime resolves the bare name CameraSuite with the platform's usual prefix
  /// and suffix when the first of these methods is called.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern void velbetro_InitCameraAPI();
  /// <summary>
  /// Program calls this last, after ExitImageProcAPI, and only once it has disconnected the camera
  /// and unregistered its callback.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern void velbetro_ExitCameraAPI();
  /// <summary>
  /// The returned IntPtr is an opaque native address that the marshaller neither wraps nor frees;
  /// the ICameraAPI_ entries below take a pointer of this kind as h.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_GetCameraAPI();
  /// <summary>
  /// Mirrors the camera pair: Program initialises both runtimes before fetching either API pointer
  /// and exits image processing before the camera runtime.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern void velbetro_InitImageProcAPI();
  [DllImport("CameraSuite")]
  public static extern void velbetro_ExitImageProcAPI();
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_GetImageProcAPI();
  /// <summary>
  /// The three address getters return 32-bit values; Program.Ip prints the device's address high
  /// byte first, so 0xC0A80001 shows as 192.168.0.1.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern uint velbetro_IDevice_GetIpAddress(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern uint velbetro_IDevice_GetSubnetMask(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern uint velbetro_IDevice_GetGateway(IntPtr h);
  /// <summary>
  /// Program formats this 64-bit result with X12, which pads to at least twelve hex digits, so a
  /// 48-bit value prints as exactly twelve.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern ulong velbetro_IDevice_GetMacAddress(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern uint velbetro_IDevice_GetVersion(IntPtr h);
  /// <summary>
  /// A bool with no MarshalAs attribute is read as a 4-byte Win32 BOOL, where any nonzero value
  /// becomes true. This holds for every bool return, bool parameter and out bool in this class.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_IsBigEndianDevice(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern uint velbetro_IDevice_GetCharacterSet(IntPtr h);
  /// <summary>
  /// The supported and enabled configurations come back as single bytes, and SetIpConfiguration
  /// takes the same byte width.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern byte velbetro_IDevice_GetSupportedIpConfiguration(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern byte velbetro_IDevice_GetEnabledIpConfiguration(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_SetIpConfiguration(IntPtr h, byte ipConfig);
  /// <summary>
  /// String-valued getters return IntPtr rather than string, so the runtime neither copies nor
  /// frees the native text. A caller turns it into a string with Marshal.PtrToStringAnsi or a
  /// similar call.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_IDevice_GetManufacturerName(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_IDevice_GetModelName(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_IDevice_GetDeviceVersion(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_IDevice_GetManufacturerSpecificInfo(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_IDevice_GetSerialNumber(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_IDevice_GetUserDefinedName(IntPtr h);
  /// <summary>
  /// userName, like every string parameter in this class, uses default ANSI marshalling (UTF-8 on
  /// non-Windows .NET). It is passed as a null-terminated copy that exists only for the duration of
  /// the call, so native code cannot rely on the pointer afterwards.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_SetUserDefinedName(IntPtr h, string userName);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_IsU3VDevice(IntPtr h);
  /// <summary>
  /// The enum result is marshalled as its underlying integer type; Program compares it with
  /// DEVICE_TYPE.DEVICE_GEV to choose the first GigE Vision device.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern DEVICE_TYPE velbetro_IDevice_GetDeviceType(IntPtr h);
  /// <summary>
  /// Like the register and memory entries below, this returns a bool, writes an out uint status,
  /// and takes a double maxWaitTime and uint flags as its last two arguments.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_ForceIpAddress(IntPtr h, uint newIpAddress, uint newSubnetMask, uint newGateway, out uint status, double maxWaitTime, uint flags);
  /// <summary>
  /// Program checks this result and returns 1 when it is false; it calls Disconnect before either
  /// runtime is torn down.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_Connect(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern void velbetro_IDevice_Disconnect(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_IsConnected(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_IsSameSubnet(IntPtr h);
  /// <summary>
  /// Takes the candidate address, mask and gateway as 32-bit values like those from the address
  /// getters. It answers with a CONFIG_STATUS enum value rather than bool, marshalled as its
  /// underlying integer.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern CONFIG_STATUS velbetro_IDevice_IsValidIpMaskGw(IntPtr h, uint newIpAddress, uint newMask, uint newGateWay, bool noSocket);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_IsOnNetwork(IntPtr h);
  /// <summary>
  /// Writes one register value; the status and wait-time arguments follow the same pattern as
  /// ForceIpAddress.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_SetRegister(IntPtr h, uint regAddress, uint regValue, out uint status, double maxWaitTime, uint flags);
  /// <summary>
  /// Blittable uint arrays are pinned and passed as a pointer to the first element, with no length
  /// attached, so count is the only bound native code receives. Each array needs at least count
  /// entries, and count cannot exceed 65535 because it is a ushort; errIndex comes back as an out
  /// value beside status.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_SetRegisterMulti(IntPtr h, ushort count, uint[] regAddress, uint[] regValue, out ushort errIndex, out uint status, double maxWaitTime, uint flags);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetRegister(IntPtr h, uint regAddress, out uint regValue, out uint status, double maxWaitTime, uint flags);
  /// <summary>
  /// regValue is a plain uint[] here rather than out; because the pinned array itself is handed
  /// over, values native code writes into it are visible in the caller's array after the call.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetRegisterMulti(IntPtr h, ushort count, uint[] regAddress, uint[] regValue, out ushort errIndex, out uint status, double maxWaitTime, uint flags);
  /// <summary>
  /// The byte[] buffer is pinned the same way, so data lands directly in the caller's array. length
  /// is a ushort, which caps one transfer at 65535 bytes, and the buffer must be at least length
  /// bytes long.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetMemory(IntPtr h, uint startRegAddress, ushort length, byte[] buffer, out uint status, double maxWaitTime, uint flags);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_SetMemory(IntPtr h, uint startRegAddress, ushort length, byte[] buffer, out uint status, double maxWaitTime, uint flags);
  /// <summary>
  /// The U3V variants keep exactly the same parameter list as GetMemory and SetMemory and differ
  /// only in the native entry point they bind to.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetMemoryU3V(IntPtr h, uint startRegAddress, ushort length, byte[] buffer, out uint status, double maxWaitTime, uint flags);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_SetMemoryU3V(IntPtr h, uint startRegAddress, ushort length, byte[] buffer, out uint status, double maxWaitTime, uint flags);
  /// <summary>
  /// Program waits with 1.0; if this or the following GetImageInfo returns false, it prints that
  /// there is no image and exits with 1.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_WaitForImage(IntPtr h, double maxWaitTime);
  /// <summary>
  /// Each OnChannel entry repeats its plain form with an int channelNumber appended as the last
  /// argument.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_WaitForImageOnChannel(IntPtr h, double maxWaitTime, int channelNumber);
  /// <summary>
  /// ref IntPtr sends the current pointer in and copies the native result back, so one variable is
  /// both input and output. Program starts from a null wrapper and reads size, pixel type, ID and
  /// raw data through the image it receives.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetImageInfo(IntPtr h, ref IntPtr intPtr1);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetImageInfoFromChannel(IntPtr h, ref IntPtr intPtr1, int channelNumber);
  /// <summary>
  /// Program pops each image only after copying its first bytes and, for the second frame, after
  /// GetImageBitmapHandle, so every use of the image comes before this call.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_PopImage(IntPtr h, IntPtr imageInfo);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_HoldImage(IntPtr h, IntPtr imageInfo);
  [DllImport("CameraSuite")]
  public static extern void velbetro_IDevice_ClearImageBuffer(IntPtr h);
  /// <summary>
  /// The buffer-state queries take only h, or h plus a channel, and answer with a bool; the
  /// pending-image counts below come back as uint.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_IsBufferEmpty(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_IsBufferEmptyOnChannel(IntPtr h, int channelNumber);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_IsBufferFull(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_IsBufferFullOnChannel(IntPtr h, int channelNumber);
  /// <summary>
  /// framesCount is unsigned, so a negative frame count cannot be expressed at this boundary.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_SetImageBufferFrameCount(IntPtr h, uint framesCount);
  [DllImport("CameraSuite")]
  public static extern uint velbetro_IDevice_GetPendingImagesCount(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern uint velbetro_IDevice_GetPendingImagesCountOnChannel(IntPtr h, int channelNumber);
  /// <summary>
  /// Node lookups return opaque node pointers; the INode_ entries further down take such a pointer
  /// as h and need no name.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_IDevice_GetNode(IntPtr h, string nodeName);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_IDevice_GetRootNode(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_IsImplemented(IntPtr h, string nodeName);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_IsAvailable(IntPtr h, string nodeName);
  /// <summary>
  /// The IDevice_ value accessors address nodes by name on every call. Program uses the integer and
  /// string forms to set Width 320, Height 240 and PixelFormat Mono8, then reads all three back
  /// whatever the sets returned.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetIntegerNodeValue(IntPtr h, string nodeName, out long nodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_SetIntegerNodeValue(IntPtr h, string nodeName, long nodeValue);
  /// <summary>
  /// Min, max and increment each come from a separate call with its own bool result, so checking
  /// one value against range and step takes three crossings.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetIntegerNodeMin(IntPtr h, string nodeName, out long nodeMinValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetIntegerNodeMax(IntPtr h, string nodeName, out long nodeMaxValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetIntegerNodeIncrement(IntPtr h, string nodeName, out long nodeIncrement);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetIntegerNodeRepresentation(IntPtr h, string nodeName, out uint rep);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetFloatNodeValue(IntPtr h, string nodeName, out double nodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_SetFloatNodeValue(IntPtr h, string nodeName, double nodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetFloatNodeMin(IntPtr h, string nodeName, out double nodeMinValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetFloatNodeMax(IntPtr h, string nodeName, out double nodeMaxValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetFloatNodeIncrement(IntPtr h, string nodeName, out double nodeIncrement);
  /// <summary>
  /// The unit arrives as a native pointer through out IntPtr, not as a managed string, and the
  /// marshaller does not free it.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetFloatNodeUnit(IntPtr h, string nodeName, out IntPtr strBuf);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetFloatNodeRepresentation(IntPtr h, string nodeName, out uint rep);
  /// <summary>
  /// List getters hand back a pointer and an element count through two out parameters. Nothing is
  /// copied into managed memory, so the caller walks the native list itself using the count.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetEnumNodeValuesList(IntPtr h, string nodeName, out IntPtr strBuf, out uint listSize);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetEnumNodeEntriesList(IntPtr h, string nodeName, out IntPtr entries, out uint size);
  /// <summary>
  /// Program reads PixelFormat back through this accessor's wrapper; at this level the value
  /// arrives as a raw pointer in strBuf.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetStringNodeValue(IntPtr h, string nodeName, out IntPtr strBuf);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_SetStringNodeValue(IntPtr h, string nodeName, string nodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetStringNodeMaxLength(IntPtr h, string nodeName, out long maxLength);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_GetBooleanNodeValue(IntPtr h, string nodeName, out bool nodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_SetBooleanNodeValue(IntPtr h, string nodeName, bool nodeValue);
  /// <summary>
  /// Program executes AcquisitionStart before the first wait and AcquisitionStop after the
  /// algorithm run, ignoring both bool results. CommandNodeIsDone reports completion through an out
  /// bool.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_CommandNodeExecute(IntPtr h, string nodeName);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_CommandNodeIsDone(IntPtr h, string nodeName, out bool isDone);
  /// <summary>
  /// Statistics lookups mirror GetNode and GetRootNode, returning node pointers through the same
  /// IntPtr shape.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_IDevice_GetStatisticsNode(IntPtr h, string nodeName);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_IDevice_GetRootStatisticsNode(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern void velbetro_IDevice_ResetImageQueue(IntPtr h);
  /// <summary>
  /// Both queue initialisers take a uint frame count and return a bool.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_InitKernelImageQueue(IntPtr h, uint framesCount);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_InitUserImageQueue(IntPtr h, uint framesCount);
  /// <summary>
  /// The buffer goes over as a bare IntPtr with its uint size. The marshaller neither pins nor
  /// tracks memory behind an IntPtr, so the caller alone decides how long that memory lives.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_AddToUserImageQueue(IntPtr h, IntPtr buffer, uint bufferSize);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IDevice_AddToUserImageQueueOnChannel(IntPtr h, IntPtr buffer, uint bufferSize, int channelNumber);
  /// <summary>
  /// Name and description come back as native string pointers, like the device string getters;
  /// GetClass returns a uint.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_IAlgorithm_GetName(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_IAlgorithm_GetDescription(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern uint velbetro_IAlgorithm_GetClass(IntPtr h);
  /// <summary>
  /// CreateParams and CreateResults fill a ref IntPtr, and their Destroy entries take that pointer
  /// back by value. Program creates one of each for Threshold, sets Threshold to 200 on the params
  /// and reads PixelsAbove from the results.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IAlgorithm_CreateParams(IntPtr h, ref IntPtr intPtr1);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IAlgorithm_DestroyParams(IntPtr h, IntPtr paramsArg);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IAlgorithm_CreateResults(IntPtr h, ref IntPtr intPtr1);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IAlgorithm_DestroyResults(IntPtr h, IntPtr results);
  /// <summary>
  /// The SSE flag can be read and set per algorithm here, and separately on IImageProcAPI further
  /// down.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IAlgorithm_IsUsingSSE(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern void velbetro_IAlgorithm_SetUsingSSE(IntPtr h, bool isUsingSSE);
  /// <summary>
  /// FindGevDevice targets one 32-bit address. FindAllDevices takes a wait time, a byte of flags
  /// and a DEVICE_TYPE; both return nothing, and Program reads the found devices afterwards through
  /// GetAllDevices.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern void velbetro_ICameraAPI_FindGevDevice(IntPtr h, uint ipAddress, double maxWaitTime);
  [DllImport("CameraSuite")]
  public static extern void velbetro_ICameraAPI_FindAllDevices(IntPtr h, double maxWaitTime, byte flags, DEVICE_TYPE deviceType);
  [DllImport("CameraSuite")]
  public static extern void velbetro_ICameraAPI_ClearSocketMap(IntPtr h);
  /// <summary>
  /// Devices come back as a pointer and a count rather than a managed array. GetDeviceByIp uses the
  /// same pair, while the MAC and serial-number lookups return a single pointer.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern void velbetro_ICameraAPI_GetAllDevices(IntPtr h, out IntPtr handles, out uint devicesSize);
  [DllImport("CameraSuite")]
  public static extern void velbetro_ICameraAPI_GetDeviceByIp(IntPtr h, uint ipAddress, out IntPtr handles, out uint devicesSize);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_ICameraAPI_GetDeviceByMac(IntPtr h, ulong macAddress);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_ICameraAPI_GetDeviceBySerialNumber(IntPtr h, string serialNumber);
  /// <summary>
  /// The heartbeat time is set and read as a double with no success result.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern void velbetro_ICameraAPI_SetHeartbeatTime(IntPtr h, double time);
  [DllImport("CameraSuite")]
  public static extern double velbetro_ICameraAPI_GetHeartbeatTime(IntPtr h);
  /// <summary>
  /// SetCommandWaitTime takes two doubles and returns a bool; GetCommandWaitTime returns the same
  /// two values through out doubles in the same order.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_ICameraAPI_SetCommandWaitTime(IntPtr h, double maxWaitTime, double cmdWaitTime);
  [DllImport("CameraSuite")]
  public static extern void velbetro_ICameraAPI_GetCommandWaitTime(IntPtr h, out double maxWaitTime, out double cmdWaitTime);
  /// <summary>
  /// RegisterCallback and UnregisterCallback take the same ICallbackEvent_Function argument type.
  /// Program registers PrintedEvents before discovery and unregisters it after Disconnect.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_ICameraAPI_RegisterCallback(IntPtr h, ICallbackEvent_Function callback);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_ICameraAPI_UnregisterCallback(IntPtr h, ICallbackEvent_Function callback);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_ICameraAPI_IsUsingKernelDriver(IntPtr h);
  /// <summary>
  /// Takes a bool clear flag and returns a uint code. None of these DllImports sets SetLastError,
  /// so Marshal.GetLastWin32Error tells nothing about these calls.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern uint velbetro_ICameraAPI_GetLastError(IntPtr h, bool clear);
  /// <summary>
  /// Version, driver, license and hash strings all return native pointers that the caller converts
  /// itself.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_ICameraAPI_GetAPIVersion(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern uint velbetro_ICameraAPI_GetFrameBufferCount(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_ICameraAPI_GetGevDriverVersion(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_ICameraAPI_GetU3VDriverVersion(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_ICameraAPI_GetLicenseInfo(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_ICameraAPI_GetHardwareHash(IntPtr h);
  /// <summary>
  /// Parameter-node lookups take a name or nothing and return a node pointer, like the device node
  /// lookups.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_ICameraAPI_GetApiParametersNode(IntPtr h, string nodeName);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_ICameraAPI_GetApiRootParametersNode(IntPtr h);
  /// <summary>
  /// Takes a second pointer, hDevice, besides the API pointer h.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern void velbetro_ICameraAPI_DeleteU3VDevice(IntPtr h, IntPtr hDevice);
  /// <summary>
  /// The IImageBitmap and IImageInfo groups share raw-data, size, padding and pixel-type getters
  /// with identical shapes; each pair of dimensions comes back through two out uint values.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_IImageBitmap_GetRawData(IntPtr h, uint lineIndex);
  [DllImport("CameraSuite")]
  public static extern uint velbetro_IImageBitmap_GetRawDataSize(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern uint velbetro_IImageBitmap_GetLineSize(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IImageBitmap_GetSize(IntPtr h, out uint sizeX, out uint sizeY);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IImageBitmap_GetPadding(IntPtr h, out uint paddingX, out uint paddingY);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IImageBitmap_GetPixelType(IntPtr h, out uint pixelType);
  /// <summary>
  /// Resize takes the pixel type, width, height and both paddings as uint in one call and returns a
  /// bool; Reset takes only h.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IImageBitmap_Resize(IntPtr h, uint pixelType, uint sizeX, uint sizeY, uint paddingX, uint paddingY);
  [DllImport("CameraSuite")]
  public static extern void velbetro_IImageBitmap_Reset(IntPtr h);
  /// <summary>
  /// Returns a raw address for the given row index. Program passes 0 and copies eight bytes from it
  /// with Marshal.Copy.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_IImageInfo_GetRawData(IntPtr h, uint lineIndex);
  [DllImport("CameraSuite")]
  public static extern uint velbetro_IImageInfo_GetRawDataSize(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern uint velbetro_IImageInfo_GetLineSize(IntPtr h);
  /// <summary>
  /// Both timestamps are 64-bit unsigned values.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern ulong velbetro_IImageInfo_GetTimestamp(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern ulong velbetro_IImageInfo_GetCameraTimestamp(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IImageInfo_GetSize(IntPtr h, out uint sizeX, out uint sizeY);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IImageInfo_GetOffset(IntPtr h, out uint offsetX, out uint offsetY);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IImageInfo_GetPadding(IntPtr h, out uint paddingX, out uint paddingY);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IImageInfo_GetPixelType(IntPtr h, out uint pixelType);
  /// <summary>
  /// The image ID is a uint; Program prints it for each of its two frames.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern uint velbetro_IImageInfo_GetImageID(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern uint velbetro_IImageInfo_GetMissingPackets(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_IImageInfo_GetChunkNode(IntPtr h, string nodeName);
  /// <summary>
  /// Takes the destination bitmap as a plain IntPtr. Program passes bitmap.GetHandle() from an
  /// earlier CreateBitmap, only for the second frame, and that bitmap becomes the algorithm's
  /// input.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern void velbetro_IImageInfo_GetImageBitmapHandle(IntPtr h, IntPtr hImageBitmap);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_IImageInfo_GetChunkRootNode(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IImageInfo_IsReadable(IntPtr h, string nodeName);
  /// <summary>
  /// CreateBitmap fills its ref IntPtr and DestroyBitmap takes it back by value. Program creates
  /// two bitmaps, one to receive the last frame and one as the algorithm output.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern void velbetro_IImageProcAPI_CreateBitmap(IntPtr h, ref IntPtr refhImgBitmap);
  [DllImport("CameraSuite")]
  public static extern void velbetro_IImageProcAPI_DestroyBitmap(IntPtr h, IntPtr image);
  /// <summary>
  /// Algorithms can be listed as a pointer plus count, counted, or fetched by uint index or by
  /// name; Program fetches Threshold by name.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern void velbetro_IImageProcAPI_GetAllAlgorithms(IntPtr h, out IntPtr p_list, out uint count);
  [DllImport("CameraSuite")]
  public static extern uint velbetro_IImageProcAPI_GetAlgorithmCount(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_IImageProcAPI_GetAlgorithmByIndex(IntPtr h, uint index);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_IImageProcAPI_GetAlgorithmByName(IntPtr h, string algorithmName);
  /// <summary>
  /// All five objects go in as bare IntPtr values in the order algorithm, input, output, params,
  /// results. The compiler cannot catch two of them swapped, so callers must keep this order.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IImageProcAPI_ExecuteAlgorithm(IntPtr h, IntPtr algorithm, IntPtr inputBitmap, IntPtr outputBitmap, IntPtr paramsArg, IntPtr results);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_IImageProcAPI_IsUsingSSE(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern void velbetro_IImageProcAPI_SetUsingSSE(IntPtr h, bool isUsingSSE);
  /// <summary>
  /// INode_ entries act on one node pointer with no name argument. Access mode, namespace,
  /// visibility and caching mode come back as uint codes.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern uint velbetro_INode_GetAccessMode(IntPtr h);
  /// <summary>
  /// fullQualified chooses between the name forms and is marshalled as a 4-byte BOOL like the other
  /// bool parameters.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_INode_GetName(IntPtr h, bool fullQualified);
  [DllImport("CameraSuite")]
  public static extern uint velbetro_INode_GetNameSpace(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern uint velbetro_INode_GetVisibility(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern void velbetro_INode_InvalidateNode(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_IsCachable(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern uint velbetro_INode_GetCachingMode(IntPtr h);
  /// <summary>
  /// The polling time is a signed 64-bit value.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern long velbetro_INode_GetPollingTime(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_INode_GetToolTip(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_INode_GetDescription(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_INode_GetDisplayName(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_INode_GetEventID(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_IsStreamable(IntPtr h);
  /// <summary>
  /// Property names, subfeatures and the selected and selecting features all come back as a native
  /// pointer plus a uint count.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern void velbetro_INode_GetPropertyNames(IntPtr h, out IntPtr p_list, out uint count);
  /// <summary>
  /// Returns two native pointers, value and attribute, through out IntPtrs for the named property.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetProperty(IntPtr h, string propertyName, out IntPtr refvalueStr, out IntPtr refattributeStr);
  /// <summary>
  /// The imposed access mode and visibility are uint codes of the same width as their getters
  /// return.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern void velbetro_INode_ImposeAccessMode(IntPtr h, uint imposedAccessMode);
  [DllImport("CameraSuite")]
  public static extern void velbetro_INode_ImposeVisibility(IntPtr h, uint imposedVisibility);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_INode_GetAlias(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern uint velbetro_INode_GetNodeType(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern void velbetro_INode_GetSubFeatures(IntPtr h, out IntPtr p_list, out uint count);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_IsSelector(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern void velbetro_INode_GetSelectedFeatures(IntPtr h, out IntPtr p_list, out uint count);
  [DllImport("CameraSuite")]
  public static extern void velbetro_INode_GetSelectingFeatures(IntPtr h, out IntPtr p_list, out uint count);
  /// <summary>
  /// These mirror the IDevice_ name-based accessors without the nodeName parameter and use the same
  /// out parameter types.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetIntegerNodeValue(IntPtr h, out long nodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_SetIntegerNodeValue(IntPtr h, long nodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetIntegerNodeMin(IntPtr h, out long nodeMinValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetIntegerNodeMax(IntPtr h, out long nodeMaxValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetIntegerNodeIncrement(IntPtr h, out long nodeIncrement);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetIntegerNodeRepresentation(IntPtr h, out uint tempRepr);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetFloatNodeValue(IntPtr h, out double nodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_SetFloatNodeValue(IntPtr h, double nodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetFloatNodeMin(IntPtr h, out double nodeMinValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetFloatNodeMax(IntPtr h, out double nodeMaxValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetFloatNodeIncrement(IntPtr h, out double nodeIncrement);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetFloatNodeUnit(IntPtr h, out IntPtr refnodeUnit);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetFloatNodeRepresentation(IntPtr h, out uint tempRepr);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetEnumNodeValuesList(IntPtr h, out IntPtr p_list, out uint count);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetEnumNodeEntriesList(IntPtr h, out IntPtr p_list, out uint count);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetStringNodeValue(IntPtr h, out IntPtr refnodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_SetStringNodeValue(IntPtr h, string nodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetStringNodeMaxLength(IntPtr h, out long maxLength);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetBooleanNodeValue(IntPtr h, out bool nodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_SetBooleanNodeValue(IntPtr h, bool nodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_CommandNodeExecute(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_CommandNodeIsDone(IntPtr h, out bool isDone);
  /// <summary>
  /// A pinned byte[] goes over with a separate ulong length. Since only a pointer crosses, length
  /// must not exceed the array's size, and GetRegisterNodeLength gives a ulong length to size the
  /// array by.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_SetRegisterNodeValue(IntPtr h, byte[] bufferPtr, ulong length);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetRegisterNodeValue(IntPtr h, byte[] bufferPtr, ulong length);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetRegisterNodeLength(IntPtr h, out ulong regLength);
  /// <summary>
  /// The register address is a 64-bit unsigned value, wider than the uint addresses used by the
  /// IDevice_ register calls.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INode_GetRegisterNodeAddress(IntPtr h, out ulong regAddress);
  /// <summary>
  /// INodeTree_ entries repeat the IDevice_ name-based accessor set against a tree pointer instead
  /// of a device.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_INodeTree_GetNode(IntPtr h, string nodeName);
  [DllImport("CameraSuite")]
  public static extern IntPtr velbetro_INodeTree_GetRootNode(IntPtr h);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_IsImplemented(IntPtr h, string nodeName);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_IsAvailable(IntPtr h, string nodeName);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_GetIntegerNodeValue(IntPtr h, string nodeName, out long nodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_SetIntegerNodeValue(IntPtr h, string nodeName, long nodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_GetIntegerNodeMin(IntPtr h, string nodeName, out long nodeMinValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_GetIntegerNodeMax(IntPtr h, string nodeName, out long nodeMaxValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_GetIntegerNodeIncrement(IntPtr h, string nodeName, out long nodeIncrement);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_GetIntegerNodeRepresentation(IntPtr h, string nodeName, out uint tempRepr);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_GetFloatNodeValue(IntPtr h, string nodeName, out double nodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_SetFloatNodeValue(IntPtr h, string nodeName, double nodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_GetFloatNodeMin(IntPtr h, string nodeName, out double nodeMinValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_GetFloatNodeMax(IntPtr h, string nodeName, out double nodeMaxValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_GetFloatNodeIncrement(IntPtr h, string nodeName, out double nodeIncrement);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_GetFloatNodeUnit(IntPtr h, string nodeName, out IntPtr refnodeUnit);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_GetFloatNodeRepresentation(IntPtr h, string nodeName, out uint tempRepr);
  /// <summary>
  /// As with the device forms, enum lists come back as a pointer and a uint count, and string
  /// values as a native pointer.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_GetEnumNodeValuesList(IntPtr h, string nodeName, out IntPtr p_list, out uint count);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_GetEnumNodeEntriesList(IntPtr h, string nodeName, out IntPtr p_list, out uint count);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_GetStringNodeValue(IntPtr h, string nodeName, out IntPtr refnodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_SetStringNodeValue(IntPtr h, string nodeName, string nodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_GetStringNodeMaxLength(IntPtr h, string nodeName, out long maxLength);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_GetBooleanNodeValue(IntPtr h, string nodeName, out bool nodeValue);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_SetBooleanNodeValue(IntPtr h, string nodeName, bool nodeValue);
  /// <summary>
  /// The command node is executed by name, and completion is read through an out bool.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_CommandNodeExecute(IntPtr h, string nodeName);
  [DllImport("CameraSuite")]
  public static extern bool velbetro_INodeTree_CommandNodeIsDone(IntPtr h, string nodeName, out bool isDone);
  /// <summary>
  /// Each fills a ref IntPtr with a node-tree pointer for the params or results object, of the kind
  /// the INodeTree_ entries above take as h.
  /// </summary>
  [DllImport("CameraSuite")]
  public static extern void velbetro_IParams_GetINodeTreeHandle(IntPtr h, ref IntPtr refh);
  [DllImport("CameraSuite")]
  public static extern void velbetro_IResults_GetINodeTreeHandle(IntPtr h, ref IntPtr refh);
}

}
