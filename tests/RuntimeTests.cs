/*
 * Checks the camera runtime's information queries and shutdown, and API settings seen both through
 * their methods and through their parameter nodes. It also covers refused settings and pixel-type
 * helpers that tell bits per pixel apart from bit depth.
 */
using velbetro;
using Xunit;

namespace velbetro.Tests {

public class RuntimeTests : Runtime {
  [Fact]
  public void LifecycleAndApiInformation() {
    Assert.True(api.IsValid());
    Assert.False(string.IsNullOrEmpty(api.GetAPIVersion()));
    Assert.Contains("licence", api.GetLicenseInfo());
    Assert.Matches("^[0-9a-f]{16}$", api.GetHardwareHash());
    Assert.False(api.IsUsingKernelDriver());
    Assert.Equal(8u, api.GetFrameBufferCount());
    // After ExitCameraAPI, GetCameraAPI returns an object whose IsValid is false.
    CameraSuite.ExitCameraAPI();
    Assert.False(CameraSuite.GetCameraAPI().IsValid());
  }

  [Fact]
  public void ApiSettingsRoundTripThroughTheirNodes() {
    api.SetHeartbeatTime(5.5);
    Assert.Equal(5.5, api.GetHeartbeatTime());
    Assert.True(api.SetCommandWaitTime(2.0, 0.25));
    double max, wait, node;
    api.GetCommandWaitTime(out max, out wait);
    Assert.Equal((2.0, 0.25), (max, wait));

    // The four nodes under ApiParameters mirror the API settings, so values set through the
    // methods read back from the nodes.
    INode root = api.GetApiRootParametersNode();
    Assert.Equal("ApiParameters", root.GetName());
    INode[] features;
    root.GetSubFeatures(out features);
    Assert.Equal(4, features.Length);
    Assert.True(api.GetApiParametersNode("HeartbeatTime").GetFloatNodeValue(out node));
    Assert.Equal(5.5, node);
    Assert.True(api.GetApiParametersNode("CommandWaitTime").GetFloatNodeValue(out node));
    Assert.Equal(0.25, node);
    string unit;
    Assert.True(api.GetApiParametersNode("CommandMaxWaitTime").GetFloatNodeUnit(out unit));
    Assert.Equal("s", unit);

    // A node written directly is what the API reads back.
    Assert.True(api.GetApiParametersNode("FrameBufferCount").SetIntegerNodeValue(3));
    Assert.Equal(3u, api.GetFrameBufferCount());
  }

  [Fact]
  public void RefusedSettingsKeepTheOldValues() {
    api.SetHeartbeatTime(4.0);
    // A negative heartbeat is ignored. GetLastError then reports INVALID_PARAMETER once and 0 on
    // the next call, so reading the error clears it.
    api.SetHeartbeatTime(-1.0);
    Assert.Equal(4.0, api.GetHeartbeatTime());
    Assert.Equal((uint)GEV_STATUS.INVALID_PARAMETER, api.GetLastError());
    Assert.Equal(0u, api.GetLastError());

    Assert.True(api.SetCommandWaitTime(1.0, 0.5));
    // SetCommandWaitTime refuses a negative maximum and a wait longer than the maximum, keeping
    // 1.0 and 0.5.
    Assert.False(api.SetCommandWaitTime(-1.0, 0.5));
    Assert.False(api.SetCommandWaitTime(0.5, 0.75));
    double max, wait;
    api.GetCommandWaitTime(out max, out wait);
    Assert.Equal((1.0, 0.5), (max, wait));
  }

  [Fact]
  public void PixelTypeHelpers() {
    Assert.Equal(8u, CameraSuite.GvspGetBitsPerPixel(GVSP_PIXEL_TYPES.GVSP_PIX_MONO8));
    // MONO10_PACKED takes 12 bits per pixel but has a depth of 10, so the two helpers differ for
    // packed types.
    Assert.Equal(12u, CameraSuite.GvspGetBitsPerPixel(GVSP_PIXEL_TYPES.GVSP_PIX_MONO10_PACKED));
    Assert.Equal(24u, CameraSuite.GvspGetBitsPerPixel(GVSP_PIXEL_TYPES.GVSP_PIX_RGB8_PACKED));

    Assert.True(CameraSuite.IsMonoPixelType((uint)GVSP_PIXEL_TYPES.GVSP_PIX_MONO8));
    Assert.True(CameraSuite.IsMonoPixelType((uint)GVSP_PIXEL_TYPES.GVSP_PIX_MONO16));
    Assert.False(CameraSuite.IsMonoPixelType((uint)GVSP_PIXEL_TYPES.GVSP_PIX_BAYGR8));
    Assert.False(CameraSuite.IsMonoPixelType((uint)GVSP_PIXEL_TYPES.GVSP_PIX_RGB8_PACKED));

    Assert.Equal(8u, CameraSuite.GvspGetBitsDepth(GVSP_PIXEL_TYPES.GVSP_PIX_BAYRG8));
    Assert.Equal(10u, CameraSuite.GvspGetBitsDepth(GVSP_PIXEL_TYPES.GVSP_PIX_MONO10_PACKED));
    Assert.Equal(12u, CameraSuite.GvspGetBitsDepth(GVSP_PIXEL_TYPES.GVSP_PIX_RGB12_PACKED));
    Assert.Equal(8u, CameraSuite.GvspGetBitsDepth(GVSP_PIXEL_TYPES.GVSP_PIX_BGRA8_PACKED));
    Assert.Equal(8u, CameraSuite.GvspGetBitsDepth(GVSP_PIXEL_TYPES.GVSP_PIX_YUV422_PACKED));
    Assert.Equal(16u, CameraSuite.GvspGetBitsDepth(GVSP_PIXEL_TYPES.GVSP_PIX_RGB16_PLANAR + 1));
  }
}

}
