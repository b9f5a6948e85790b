using System;
using velbetro;
using Xunit;

// The stand-in keeps one runtime per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace velbetro.Tests {

/// <summary>
/// Starts both runtimes before each test and ends them after it.
/// </summary>
public abstract class Runtime : IDisposable {
  protected readonly ICameraAPI api;
  protected readonly IImageProcAPI proc;

  protected Runtime() {
    CameraSuite.InitCameraAPI();
    CameraSuite.InitImageProcAPI();
    api = CameraSuite.GetCameraAPI();
    proc = CameraSuite.GetImageProcAPI();
  }

  protected static uint Ip(uint a, uint b, uint c, uint d) {
    return a << 24 | b << 16 | c << 8 | d;
  }

  // Camera 1 (GEV) is on loopback's subnet, camera 2 (GEV) is not, camera 3 is USB3 Vision.
  protected IDevice Camera(string serial) {
    api.FindAllDevices(0.1);
    return api.GetDeviceBySerialNumber(serial);
  }

  protected IDevice Connected(string serial) {
    IDevice d = Camera(serial);
    Assert.True(d.Connect());
    return d;
  }

  public void Dispose() {
    CameraSuite.ExitImageProcAPI();
    CameraSuite.ExitCameraAPI();
  }
}

}
