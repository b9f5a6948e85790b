/*
 * Checks raw register and memory access, the status each failed access reports, and feature nodes
 * reached by name or through the node tree, including range, increment, access-mode and selector
 * rules. Register tests use the writable block at User, which the node tests read back as the
 * UserDataRegister feature, so both views share the same bytes. Access needs a connection: until
 * Connect succeeds, reads fail with ACCESS_DENIED and features report as unavailable. Width starts
 * at 640 and Height at 480 in each test, and any change to Width moves the maximum of OffsetX.
 */
using System.Linq;
using velbetro;
using Xunit;

namespace velbetro.Tests {

public class FeatureTests : Runtime {
  /// <summary>
  /// Below this block, 0x100 can be read but refuses writes and 0x200 refuses writes, both with
  /// WRITE_PROTECT.
  /// </summary>
  const uint User = 0x1000; // first writable register, where UserDataRegister lies

  [Fact]
  public void RegistersAndMemory() {
    IDevice d = Connected("SIM-G-0001");
    uint v;
    Assert.True(d.SetRegister(User, 0xA1B2C3D4));
    Assert.True(d.GetRegister(User, out v));
    Assert.Equal(0xA1B2C3D4, v);
    uint[] values = { 7, 9 };
    // The multi calls take a count followed by parallel arrays of addresses and values, matched by
    // position.
    Assert.True(d.SetRegisterMulti(2, new uint[] { User + 4, User + 8 }, values));
    uint[] read = new uint[2];
    Assert.True(d.GetRegisterMulti(2, new uint[] { User + 4, User + 8 }, read));
    Assert.Equal(values, read);

    // GetMemory returns register bytes in device order. So 0xA1B2C3D4 written above reads back as
    // D4 C3 B2 A1, and bytes 1 2 3 4 written at User + 12 read as the register 0x04030201.
    byte[] bytes = new byte[4];
    Assert.True(d.GetMemory(User, 4, bytes));
    Assert.Equal(new byte[] { 0xD4, 0xC3, 0xB2, 0xA1 }, bytes); // camera 1 is little-endian
    Assert.True(d.SetMemory(User + 12, 4, new byte[] { 1, 2, 3, 4 }));
    Assert.True(d.GetRegister(User + 12, out v));
    Assert.Equal(0x04030201u, v);

    // The USB camera takes the U3V memory calls; a 2-byte read fills only the first two bytes of
    // the 4-byte buffer.
    IDevice usb = Connected("SIM-U-0003");
    Assert.True(usb.SetMemoryU3V(User, 2, new byte[] { 5, 6 }));
    Assert.True(usb.GetMemoryU3V(User, 2, bytes));
    Assert.Equal(new byte[] { 5, 6 }, bytes.Take(2));
  }

  [Fact]
  public void RegisterAndMemoryErrors() {
    IDevice d = Camera("SIM-G-0001");
    uint v, status;
    ushort index;
    // The overloads with an out status report the cause; an unconnected camera gives
    // ACCESS_DENIED.
    Assert.False(d.GetRegister(User, out v, out status, 0.1, GVCP_FLAGS.ACK_BIT));
    Assert.Equal((uint)GEV_STATUS.ACCESS_DENIED, status);
    Assert.True(d.Connect());
    // 0x1002 is not a multiple of 4, so it gives BAD_ALIGNMENT, and 0x10000 gives INVALID_ADDRESS.
    Assert.False(d.GetRegister(User + 2, out v, out status, 0.1, GVCP_FLAGS.ACK_BIT));
    Assert.Equal((uint)GEV_STATUS.BAD_ALIGNMENT, status);
    Assert.False(d.GetRegister(0x10000, out v, out status, 0.1, GVCP_FLAGS.ACK_BIT));
    Assert.Equal((uint)GEV_STATUS.INVALID_ADDRESS, status);
    Assert.False(d.SetRegister(0x100, 1, out status, 0.1, GVCP_FLAGS.ACK_BIT));
    Assert.Equal((uint)GEV_STATUS.WRITE_PROTECT, status);
    Assert.True(d.GetRegister(0x100, out v));

    // index is the position of the failing entry in the address array: 2 for the write-protected
    // 0x200, and 0 for the misaligned User + 1.
    Assert.False(d.SetRegisterMulti(3, new uint[] { User, User + 4, 0x200 }, new uint[] { 1, 2, 3 },
      out index, out status, 0.1, GVCP_FLAGS.ACK_BIT));
    Assert.Equal((2, (uint)GEV_STATUS.WRITE_PROTECT), (index, status));
    Assert.False(d.GetRegisterMulti(2, new uint[] { User + 1, User }, new uint[2],
      out index, out status, 0.1, GVCP_FLAGS.ACK_BIT));
    Assert.Equal((0, (uint)GEV_STATUS.BAD_ALIGNMENT), (index, status));

    byte[] buffer = new byte[8];
    // Each transport refuses the other's memory call with NOT_IMPLEMENTED: the GEV camera refuses
    // the U3V read, and the USB camera refuses the GEV write.
    Assert.False(d.GetMemoryU3V(User, 8, buffer, out status, 0.1, GVCP_FLAGS.ACK_BIT));
    Assert.Equal((uint)GEV_STATUS.NOT_IMPLEMENTED, status);
    Assert.False(Connected("SIM-U-0003").SetMemory(User, 8, buffer, out status, 0.1, GVCP_FLAGS.ACK_BIT));
    Assert.Equal((uint)GEV_STATUS.NOT_IMPLEMENTED, status);
  }

  [Fact]
  public void FeatureAccessByName() {
    IDevice d = Camera("SIM-G-0001");
    // A feature exists before Connect but is not available, so reading it fails until the camera
    // is connected.
    Assert.True(d.IsImplemented("Width"));
    Assert.False(d.IsAvailable("Width"));
    Assert.False(d.IsImplemented("NoSuchFeature"));
    long i;
    Assert.False(d.GetIntegerNodeValue("Width", out i));
    Assert.True(d.Connect());
    Assert.True(d.IsAvailable("Width"));

    // 800 is 50 steps of 16 within 16..1280, so it is accepted, and OffsetX then tops out at 1280
    // - 800 = 480.
    Assert.True(d.SetIntegerNodeValue("Width", 800));
    Assert.True(d.GetIntegerNodeValue("Width", out i));
    Assert.Equal(800, i);
    Assert.True(d.GetIntegerNodeMin("Width", out i) && i == 16);
    Assert.True(d.GetIntegerNodeMax("Width", out i) && i == 1280);
    Assert.True(d.GetIntegerNodeIncrement("Width", out i) && i == 16);
    Assert.True(d.GetIntegerNodeMax("OffsetX", out i) && i == 480);
    REPRESENTATION rep;
    // GevMACAddress is represented as hex, and its integer value equals the device's MAC.
    Assert.True(d.GetIntegerNodeRepresentation("GevMACAddress", out rep));
    Assert.Equal(REPRESENTATION.HEX_NUMBER, rep);
    Assert.True(d.GetIntegerNodeValue("GevMACAddress", out i));
    Assert.Equal((long)d.GetMacAddress(), i);

    double f;
    string s;
    Assert.True(d.SetFloatNodeValue("ExposureTime", 2500.5));
    Assert.True(d.GetFloatNodeValue("ExposureTime", out f) && f == 2500.5);
    Assert.True(d.GetFloatNodeMin("ExposureTime", out f) && f == 10);
    Assert.True(d.GetFloatNodeMax("ExposureTime", out f) && f == 1000000);
    Assert.True(d.GetFloatNodeUnit("Gain", out s) && s == "dB");
    Assert.True(d.GetFloatNodeRepresentation("Gain", out rep));

    // DeviceUserID is the same value as the user-defined name, with the same 15-character limit.
    Assert.True(d.SetStringNodeValue("DeviceUserID", "line 3"));
    Assert.Equal("line 3", d.GetUserDefinedName());
    Assert.True(d.GetStringNodeMaxLength("DeviceUserID", out i) && i == 15);
    Assert.True(d.GetStringNodeValue("DeviceModelName", out s) && s == d.GetModelName());

    bool b;
    Assert.True(d.SetBooleanNodeValue("ReverseX", true));
    Assert.True(d.GetBooleanNodeValue("ReverseX", out b) && b);

    string[] names;
    INode[] entries;
    // Enum entries come back in a fixed order, and each entry node holds its pixel-type code as
    // its integer value.
    Assert.True(d.GetEnumNodeValuesList("PixelFormat", out names));
    Assert.Equal(new[] { "Mono8", "Mono16", "BayerRG8", "RGB8Packed" }, names);
    Assert.True(d.GetEnumNodeEntriesList("PixelFormat", out entries));
    Assert.True(entries[3].GetIntegerNodeValue(out i));
    Assert.Equal((long)GVSP_PIXEL_TYPES.GVSP_PIX_RGB8_PACKED, i);

    // IsDone reads false before the command runs and true after CommandNodeExecute.
    Assert.True(d.CommandNodeIsDone("AcquisitionStop", out b) && !b);
    Assert.True(d.CommandNodeExecute("AcquisitionStop"));
    Assert.True(d.CommandNodeIsDone("AcquisitionStop", out b) && b);
  }

  [Fact]
  public void WritesOutsideTheRulesFail() {
    IDevice d = Connected("SIM-G-0001");
    long i;
    // Each refused write leaves the value unchanged. 650 mod 16 = 10 misses the step, 1296 passes
    // 1280, and 641 passes 1280 - 640 = 640 at the starting width. Width takes no float and Mono12
    // is not a PixelFormat entry. GetLastError afterwards reads INVALID_PARAMETER.
    Assert.False(d.SetIntegerNodeValue("Width", 650));   // off the increment
    Assert.False(d.SetIntegerNodeValue("Width", 1296));  // past max
    Assert.False(d.SetIntegerNodeValue("OffsetX", 641)); // past SensorWidth less Width
    Assert.False(d.SetIntegerNodeValue("SensorWidth", 1280));
    Assert.False(d.SetFloatNodeValue("Width", 640));
    Assert.False(d.SetFloatNodeValue("Gain", 24.5));
    Assert.False(d.SetStringNodeValue("DeviceUserID", "sixteen chars!!!"));
    Assert.False(d.SetStringNodeValue("PixelFormat", "Mono12"));
    Assert.True(d.GetIntegerNodeValue("Width", out i) && i == 640);
    Assert.Equal((uint)GEV_STATUS.INVALID_PARAMETER, api.GetLastError());

    // PixelFormat can be set and read by entry name or by pixel-type code, and the two views stay
    // in step.
    Assert.True(d.SetStringNodeValue("PixelFormat", "BayerRG8"));
    Assert.True(d.GetIntegerNodeValue("PixelFormat", out i));
    Assert.Equal((long)GVSP_PIXEL_TYPES.GVSP_PIX_BAYRG8, i);
    string s;
    Assert.True(d.SetIntegerNodeValue("PixelFormat", (long)GVSP_PIXEL_TYPES.GVSP_PIX_MONO16));
    Assert.True(d.GetStringNodeValue("PixelFormat", out s) && s == "Mono16");

    // An imposed RO mode makes the write fail with ACCESS_DENIED and leaves Height at its starting
    // 480.
    d.GetNode("Height").ImposeAccessMode(ACCESS_MODE.RO);
    Assert.Equal(ACCESS_MODE.RO, d.GetNode("Height").GetAccessMode());
    Assert.False(d.SetIntegerNodeValue("Height", 240));
    Assert.Equal((uint)GEV_STATUS.ACCESS_DENIED, api.GetLastError());
    Assert.True(d.GetIntegerNodeValue("Height", out i) && i == 480);
  }

  [Fact]
  public void NodeTreeBrowsing() {
    IDevice d = Camera("SIM-G-0001");
    // The root lists its children in a fixed order; kids[1], ImageFormatControl, is a category
    // node.
    INode root = d.GetRootNode();
    INode[] kids;
    root.GetSubFeatures(out kids);
    Assert.Equal(new[] { "DeviceControl", "ImageFormatControl", "AcquisitionControl", "UserDataRegister", "GevMACAddress" },
      kids.Select(k => k.GetName()));
    Assert.Equal(NODE_TYPES.ICategory, kids[1].GetNodeType());

    // SensorWidth reports access NA while unconnected, so it is implemented but neither available
    // nor readable. After Connect it becomes readable but not writable.
    INode w = d.GetNode("SensorWidth");
    Assert.Equal(ACCESS_MODE.NA, w.GetAccessMode());
    Assert.True(w.IsImplemented() && !w.IsAvailable() && !w.IsReadable());
    Assert.True(d.Connect());
    Assert.True(w.IsReadable() && !w.IsWritable());
    // Passing true prefixes the namespace: Std:: for standard features and Cust:: for custom ones.
    Assert.Equal("Std::SensorWidth", w.GetName(true));
    Assert.Equal("Sensor Width", w.GetDisplayName());
    Assert.False(string.IsNullOrEmpty(w.GetToolTip()));
    Assert.Contains(w.GetToolTip(), w.GetDescription());
    Assert.Equal(NODE_TYPES.IInteger, w.GetNodeType());
    Assert.Equal(NAMESPACE.STANDARD, w.GetNameSpace());
    Assert.Equal(-1, w.GetPollingTime());
    Assert.Equal("", w.GetEventID());
    w.InvalidateNode();

    INode width = d.GetNode("Width");
    Assert.Equal(CACHING_MODE.WRITE_THROUGH, width.GetCachingMode());
    Assert.True(width.IsCachable() && width.IsStreamable());
    Assert.Equal(VISIBILITY.BEGINNER, width.GetVisibility());
    // ImposeVisibility changes both GetVisibility and the Visibility property, which gives the
    // text Guru with an empty attribute. An unknown property name returns false.
    width.ImposeVisibility(VISIBILITY.GURU);
    Assert.Equal(VISIBILITY.GURU, width.GetVisibility());
    string[] props;
    string value, attribute;
    width.GetPropertyNames(out props);
    Assert.Contains("Visibility", props);
    Assert.True(width.GetProperty("Visibility", out value, out attribute));
    Assert.Equal(("Guru", ""), (value, attribute));
    Assert.True(width.GetProperty("DisplayName", out value, out attribute) && value == "Width");
    Assert.False(width.GetProperty("Colour", out value, out attribute));
    // Setting Width to 320 raises the maximum of OffsetX to 1280 - 320 = 960.
    Assert.True(width.SetIntegerNodeValue(320));
    long i;
    Assert.True(width.GetIntegerNodeValue(out i) && i == 320);
    Assert.True(d.GetNode("OffsetX").GetIntegerNodeMax(out i) && i == 960);

    INode exposure = d.GetNode("ExposureTime");
    // ExposureTime and its alias ExposureTimeAbs share one value, so a write through the alias
    // reads back through the original.
    Assert.Equal("ExposureTimeAbs", exposure.GetAlias().GetName());
    Assert.True(exposure.GetAlias().SetFloatNodeValue(1234));
    double f;
    Assert.True(exposure.GetFloatNodeValue(out f) && f == 1234);

    INode selector = d.GetNode("GainSelector"), gain = d.GetNode("Gain");
    INode[] linked;
    // GainSelector and Gain list each other as linked features. Gain keeps one value per selector
    // entry: 6 written under Red reads 0 under Blue and 6 again under Red.
    Assert.True(selector.IsSelector() && !gain.IsSelector());
    selector.GetSelectedFeatures(out linked);
    Assert.Equal("Gain", Assert.Single(linked).GetName());
    gain.GetSelectingFeatures(out linked);
    Assert.Equal("GainSelector", Assert.Single(linked).GetName());
    Assert.True(selector.SetStringNodeValue("Red") && gain.SetFloatNodeValue(6));
    Assert.True(selector.SetStringNodeValue("Blue") && gain.GetFloatNodeValue(out f) && f == 0);
    Assert.True(selector.SetStringNodeValue("Red") && gain.GetFloatNodeValue(out f) && f == 6);

    INode reg = d.GetNode("UserDataRegister");
    ulong address, length;
    // UserDataRegister spans 16 bytes at User. Writes through the node and through
    // GetMemory/SetMemory show in each other, and a 17-byte read overruns the length and is
    // refused.
    Assert.Equal(NAMESPACE.CUSTOM, reg.GetNameSpace());
    Assert.Equal("Cust::UserDataRegister", reg.GetName(true));
    Assert.True(reg.GetRegisterNodeAddress(out address) && address == User);
    Assert.True(reg.GetRegisterNodeLength(out length) && length == 16);
    Assert.True(reg.SetRegisterNodeValue(new byte[] { 9, 8, 7 }, 3));
    byte[] bytes = new byte[3];
    Assert.True(d.GetMemory(User, 3, bytes));
    Assert.Equal(new byte[] { 9, 8, 7 }, bytes);
    Assert.True(d.SetMemory(User + 15, 1, new byte[] { 42 }));
    byte[] all = new byte[16];
    Assert.True(reg.GetRegisterNodeValue(all, 16));
    Assert.Equal(42, all[15]);
    Assert.False(reg.GetRegisterNodeValue(new byte[17], 17));
  }

  [Fact]
  public void StatisticsNodes() {
    IDevice d = Camera("SIM-G-0001");
    INode[] kids;
    // Both counters read 0 before acquisition, and an unknown name gives a node whose IsValid is
    // false.
    d.GetRootStatisticsNode().GetSubFeatures(out kids);
    Assert.Equal(new[] { "ImagesReceived", "ImagesDropped" }, kids.Select(k => k.GetName()));
    long i;
    Assert.True(d.GetStatisticsNode("ImagesReceived").GetIntegerNodeValue(out i) && i == 0);
    Assert.True(d.GetStatisticsNode("ImagesDropped").GetIntegerNodeValue(out i) && i == 0);
    Assert.False(d.GetStatisticsNode("ImagesLost").IsValid());
  }
}

}
