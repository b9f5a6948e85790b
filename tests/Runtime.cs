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

  public void Dispose() {
    CameraSuite.ExitImageProcAPI();
    CameraSuite.ExitCameraAPI();
  }
}

}
