/*
 * Declares enumerations with explicit uint bases, so values cast directly to and from the uint
 * values of CameraSuitePINVOKE calls. It also declares the CallbackInfo struct, laid out
 * sequentially for marshalling.
 */
namespace velbetro {
/// <summary>
/// INode.IsReadable accepts RO and RW, IsWritable accepts WO and RW, and IsAvailable accepts
/// anything but NA and NI. UNDEF therefore counts as available but neither readable nor writable.
/// </summary>
public enum ACCESS_MODE : uint {
  NI = 0,    // Not implemented
  NA = 1,    // Not Available
  WO = 2,    // Write Only
  RO = 3,    // Read Only
  RW = 4,    // Read And Write
  UNDEF = 5  // Undefined
}

public enum CACHING_MODE : uint {
  NO_CACHE = 0,
  WRITE_THROUGH = 1,
  WRITE_AROUND = 2,
  UNDEF = 3
}

public enum CALLBACK_TYPES : uint {
  OTHER = 0,
  CONNECT = 1,
  DISCONNECT = 2,
  LOG = 3
}

/// <summary>
/// Members without initialisers are numbered from 0 in order, so CONFIG_BAD is 0 and
/// CONFIG_GWSUBNET_WRONG is 4.
/// </summary>
public enum CONFIG_STATUS : uint {
  CONFIG_BAD,
  CONFIG_GOOD,
  CONFIG_IPTAKEN,
  CONFIG_IPSUBNET_WRONG,
  CONFIG_GWSUBNET_WRONG
}

public enum DEVICE_TYPE : uint {
  DEVICE_ANY = 0,
  DEVICE_U3V = 1,
  DEVICE_GEV = 2,
  DEVICE_UNSUPPORTED_U3V = 3,
  DEVICE_UNSUPPORTED_GEV = 4,
  DEVICE_NOTINIT = 99
}

public enum DEVICEDRIVER_STATUS : uint {
  DEVICEDRIVER_BAD,
  DEVICEDRIVER_GOOD,
  DEVICEDRIVER_NODRIVER,
  DEVICEDRIVER_MISMATCH_VERSION,
  DEVICEDRIVER_MISMATCH_DRIVER,
  DEVICEDRIVER_NOTINIT = 99
}

public enum EM_PRIORITY : uint {
  LOW = 0,
  NORMAL = 1,
  HIGH = 2
}

public enum EM_TYPE : uint {
  INFO = 0,
  WARNING = 1,
  ERROR = 2
}

public enum ENDIANESS : uint {
  BIG_ENDIAN = 0,
  LITTLE_ENDIAN = 1,
  UNDEF = 2
}

/// <summary>
/// Has no access modifier, so unlike the other enums it is internal to the assembly.
/// </summary>
enum ERROR_STATUS : uint {
  ERROR_FALSE = 0,
  ERROR_GEV_MISMATCH_VERSION,
  ERROR_U3V_MISMATCH_VERSION,
  ERROR_U3V_MISMATCH_DRIVER,
  ERROR_U3V_NODRIVER
}

public enum GEV_CHARACTER_SET : uint {
  CH_SET_RESERVED,
  CH_SET_UTF8
}

public enum GEV_ENDIANESS : uint {
  LITTLE_ENDIAN = 0x00000000,
  BIG_ENDIAN = 0x80000000
}

/// <summary>
/// Members are the bit values 1, 2 and 4, so CONFIG_PERSISTENT_IP | CONFIG_DHCP gives 3, although
/// the enum has no [Flags] attribute.
/// </summary>
public enum GEV_IP_CONFIG : uint {
  CONFIG_PERSISTENT_IP = 1 << 0,
  CONFIG_DHCP = 1 << 1,
  CONFIG_LLA = 1 << 2
}

// GigEVision Control Protocol status constants.
public enum GEV_STATUS : uint {
  SUCCESS = 0x0000,
  NOT_IMPLEMENTED = 0x8001,
  INVALID_PARAMETER = 0x8002,
  INVALID_ADDRESS = 0x8003,
  WRITE_PROTECT = 0x8004,
  BAD_ALIGNMENT = 0x8005,
  ACCESS_DENIED = 0x8006,
  BUSY = 0x8007,
  LOCAL_PROBLEM = 0x8008,
  MSG_MISMATCH = 0x8009,
  INVALID_PROTOCOL = 0x800a,
  NO_MSG = 0x800b,
  PACKET_UNAVAILABLE = 0x800c,
  DATA_OVERRUN = 0x800d,
  INVALID_HEADER = 0x800e,
  ERROR = 0xffff
}

/// <summary>
/// With [Flags], ACK_BIT | DISCOVERY_ALLOW_BROADCAST is 0x11 and prints as both names.
/// </summary>
[System.Flags]
public enum GVCP_FLAGS : uint {
  ACK_BIT = (1 << 0),
  DISCOVERY_ALLOW_BROADCAST = (1 << 4)
}

/// <summary>
/// Callback Info container.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 8)]
public struct CallbackInfo
{
    public uint priority;

    /// <summary>
    /// Log entry time stamp.
    /// </summary>
    public long timestamp;

    public uint messageType;

    public uint messageCode;

    /// <summary>
    /// Log message string pointer.
    /// </summary>
    public System.IntPtr messageString;
}
}
