using System.Collections.Generic;
using velbetro;
using Xunit;

namespace velbetro.Tests {

public class DeviceTests : Runtime {
  /// <summary>
  /// Handler that records connect and disconnect notifications as text tagged with the device's
  /// serial number. It keeps each log message whole, so its type, code, text and timestamp can be
  /// checked afterwards.
  /// </summary>
  class Recorder : ICallbackEvent {
    public List<string> events = new List<string>();
    public List<EventMessage> logs = new List<EventMessage>();
    public void OnConnect(IDevice device) { events.Add("connect " + device.GetSerialNumber()); }
    public void OnDisconnect(IDevice device) { events.Add("disconnect " + device.GetSerialNumber()); }
    public void OnLog(IDevice device, EventMessage message) { logs.Add(message); }
  }

  [Fact]
  public void DiscoveryAndLookup() {
    // The three searches differ only in the type filter. Any type finds all three cameras, and GEV
    // keeps only the network ones. U3V leaves a single USB device, which the lookups below then
    // work on.
    api.FindAllDevices(0.1, 17, DEVICE_TYPE.DEVICE_ANY);
    Assert.Equal(3, api.GetAllDevices().Length);
    api.FindAllDevices(0.1, 17, DEVICE_TYPE.DEVICE_GEV);
    Assert.All(api.GetAllDevices(), d => Assert.Equal(DEVICE_TYPE.DEVICE_GEV, d.GetDeviceType()));
    api.FindAllDevices(0.1, 17, DEVICE_TYPE.DEVICE_U3V);
    IDevice usb = Assert.Single(api.GetAllDevices());
    Assert.True(usb.IsU3VDevice());

    // Lookup by IP returns an array, which is empty on a miss. Lookup by MAC or serial number
    // returns a single device whose IsValid is false on a miss. All matches are compared by
    // handle.
    IDevice byIp = Assert.Single(api.GetDeviceByIp(0));
    Assert.Equal(usb.GetHandle(), byIp.GetHandle());
    Assert.Equal(usb.GetHandle(), api.GetDeviceByMac(usb.GetMacAddress()).GetHandle());
    Assert.Equal(usb.GetHandle(), api.GetDeviceBySerialNumber(usb.GetSerialNumber()).GetHandle());
    Assert.False(api.GetDeviceByMac(1).IsValid());
    Assert.False(api.GetDeviceBySerialNumber("none").IsValid());
    Assert.Empty(api.GetDeviceByIp(Ip(10, 9, 8, 7)));

    // Deleting the USB device removes it from the list, and the IDevice still held here then
    // reports that it is off the network.
    api.velbetro_ICameraAPI_DeleteU3VDevice(usb.GetHandle());
    Assert.Empty(api.GetAllDevices());
    Assert.False(usb.IsOnNetwork());

    // A search aimed at one address finds only the camera at that address, here the second GEV
    // camera at 127.1.0.5. ClearSocketMap then leaves the device list empty.
    api.FindGevDevice(Ip(127, 1, 0, 5), 0.1);
    Assert.Equal("SIM-G-0002", Assert.Single(api.GetAllDevices()).GetSerialNumber());
    api.ClearSocketMap();
    Assert.Empty(api.GetAllDevices());
  }

  [Fact]
  public void BroadcastFlagFindsTheCameraOffTheSubnets() {
    // With only ACK_BIT set, discovery reaches just the first GEV camera. With
    // DISCOVERY_ALLOW_BROADCAST instead, it also finds the second, giving two.
    api.FindAllDevices(0.1, (byte)GVCP_FLAGS.ACK_BIT, DEVICE_TYPE.DEVICE_GEV);
    Assert.Equal("SIM-G-0001", Assert.Single(api.GetAllDevices()).GetSerialNumber());
    api.FindAllDevices(0.1, (byte)GVCP_FLAGS.DISCOVERY_ALLOW_BROADCAST, DEVICE_TYPE.DEVICE_GEV);
    Assert.Equal(2, api.GetAllDevices().Length);
  }

  [Fact]
  public void DeviceIdentity() {
    IDevice d = Camera("SIM-G-0001");
    Assert.Equal(Ip(127, 0, 0, 2), d.GetIpAddress());
    Assert.Equal(Ip(255, 0, 0, 0), d.GetSubnetMask());
    Assert.Equal(0u, d.GetGateway());
    Assert.Equal(0x0050C2A10001ul, d.GetMacAddress());
    Assert.Equal(0x00020000u, d.GetVersion());
    Assert.False(d.IsBigEndianDevice());
    Assert.Equal(GEV_CHARACTER_SET.CH_SET_UTF8, d.GetCharacterSet());
    Assert.False(string.IsNullOrEmpty(d.GetManufacturerName()));
    Assert.Equal("SimCam G1280", d.GetModelName());
    Assert.False(string.IsNullOrEmpty(d.GetDeviceVersion()));
    Assert.False(string.IsNullOrEmpty(d.GetManufacturerSpecificInfo()));
    Assert.Equal("bench", d.GetUserDefinedName());
    Assert.Equal(DEVICE_TYPE.DEVICE_GEV, d.GetDeviceType());
    Assert.False(d.IsU3VDevice());
  }

  [Fact]
  public void NetworkSetup() {
    IDevice d = Camera("SIM-G-0001");
    Assert.Equal(7, d.GetSupportedIpConfiguration());
    Assert.True(d.SetIpConfiguration((byte)GEV_IP_CONFIG.CONFIG_DHCP));
    Assert.Equal((byte)GEV_IP_CONFIG.CONFIG_DHCP, d.GetEnabledIpConfiguration());
    // A refused configuration value leaves the enabled one as it was, so CONFIG_DHCP still reads
    // back afterwards.
    Assert.False(d.SetIpConfiguration(8));
    Assert.Equal((byte)GEV_IP_CONFIG.CONFIG_DHCP, d.GetEnabledIpConfiguration());

    Assert.True(d.IsSameSubnet());
    Assert.False(Camera("SIM-G-0002").IsSameSubnet());
    Assert.True(d.IsOnNetwork());

    Assert.True(d.ForceIpAddress(Ip(127, 0, 0, 7), Ip(255, 0, 0, 0), 0));
    Assert.Equal(Ip(127, 0, 0, 7), d.GetIpAddress());
    uint status;
    Assert.False(d.ForceIpAddress(0, Ip(255, 0, 0, 0), 0, out status, 0.1, GVCP_FLAGS.ACK_BIT));
    Assert.Equal((uint)GEV_STATUS.INVALID_PARAMETER, status);
    Assert.Equal(Ip(127, 0, 0, 7), d.GetIpAddress());
    Assert.False(Camera("SIM-U-0003").ForceIpAddress(Ip(127, 0, 0, 9), Ip(255, 0, 0, 0), 0, out status, 0.1, GVCP_FLAGS.ACK_BIT));
    Assert.Equal((uint)GEV_STATUS.NOT_IMPLEMENTED, status);

    // The user-defined name holds at most 15 characters; a 16-character name is refused and the
    // earlier name is kept.
    Assert.True(d.SetUserDefinedName("fifteen chars!!"));
    Assert.False(d.SetUserDefinedName("sixteen chars!!!"));
    Assert.Equal("fifteen chars!!", d.GetUserDefinedName());
  }

  [Fact]
  public void EachCauseOfABadAddress() {
    IDevice d = Camera("SIM-G-0001");
    uint mask8 = Ip(255, 0, 0, 0);
    Assert.Equal(CONFIG_STATUS.CONFIG_GOOD, d.IsValidIpMaskGw(Ip(127, 0, 0, 9), mask8, Ip(127, 0, 0, 1)));
    Assert.Equal(CONFIG_STATUS.CONFIG_BAD, d.IsValidIpMaskGw(0, mask8, 0));
    Assert.Equal(CONFIG_STATUS.CONFIG_BAD, d.IsValidIpMaskGw(Ip(127, 0, 0, 9), Ip(255, 0, 255, 0), 0));
    Assert.Equal(CONFIG_STATUS.CONFIG_BAD, d.IsValidIpMaskGw(Ip(127, 0, 0, 0), mask8, 0));
    Assert.Equal(CONFIG_STATUS.CONFIG_BAD, d.IsValidIpMaskGw(Ip(127, 255, 255, 255), mask8, 0));
    Assert.Equal(CONFIG_STATUS.CONFIG_GWSUBNET_WRONG, d.IsValidIpMaskGw(Ip(127, 0, 0, 9), mask8, Ip(10, 0, 0, 1)));
    Assert.Equal(CONFIG_STATUS.CONFIG_IPTAKEN, d.IsValidIpMaskGw(Ip(127, 1, 0, 5), mask8, 0));
    Assert.Equal(CONFIG_STATUS.CONFIG_IPSUBNET_WRONG, d.IsValidIpMaskGw(Ip(10, 0, 0, 9), mask8, 0));
    Assert.Equal(CONFIG_STATUS.CONFIG_GOOD, d.IsValidIpMaskGw(Ip(10, 0, 0, 9), mask8, 0, true));
  }

  [Fact]
  public void ConnectOnlyOnThisMachinesSubnets() {
    IDevice d = Camera("SIM-G-0002");
    Assert.False(d.Connect());
    Assert.False(d.IsConnected());
    Assert.True(d.ForceIpAddress(Ip(127, 0, 0, 5), Ip(255, 0, 0, 0), 0));
    Assert.True(d.Connect());
    Assert.True(d.IsConnected());
    d.Disconnect();
    Assert.False(d.IsConnected());
    Assert.True(Camera("SIM-U-0003").Connect());
  }

  [Fact]
  public void EventsReachTheRegisteredHandler() {
    Recorder r = new Recorder();
    // Only one handler can be registered at a time, so a second registration fails while r is
    // registered.
    Assert.True(api.RegisterCallback(r));
    Assert.False(api.RegisterCallback(new Recorder()));
    IDevice d = Camera("SIM-G-0001");
    Assert.True(d.Connect());
    d.Disconnect();
    Assert.Equal(new[] { "connect SIM-G-0001", "disconnect SIM-G-0001" }, r.events);

    // A refused connection reaches the handler as exactly one ERROR log whose code is
    // ACCESS_DENIED, whose text names Connect and whose timestamp is set.
    Assert.False(Camera("SIM-G-0002").Connect());
    EventMessage log = Assert.Single(r.logs);
    Assert.Equal(EM_TYPE.ERROR, log.messageType);
    Assert.Equal((uint)GEV_STATUS.ACCESS_DENIED, log.messageCode);
    Assert.Contains("Connect", log.messageString);
    Assert.True(log.timestamp > 0);

    // After unregistering, a further connect and a further refusal add neither events nor logs.
    Assert.True(api.UnregisterCallback(r));
    Assert.True(d.Connect());
    Assert.False(Camera("SIM-G-0002").Connect());
    Assert.Equal(2, r.events.Count);
    Assert.Single(r.logs);
  }
}

}
