/*
 * Runs the library end to end from Main. It starts both runtimes, fetches their API objects and
 * registers a PrintedEvents instance, so connect, disconnect and log events print during the run.
 * It then picks one GigE Vision device, configures it through named nodes and streams two frames
 * from it. The last frame goes to an image-processing algorithm. Teardown calls the exits in
 * reverse order of setup, and a run that reaches the end returns 0 only when the algorithm call
 * reports success.
 */
using System;
using System.Runtime.InteropServices;
using velbetro;

// A program that uses the library: finds the cameras, connects to the first GigE Vision one,
// sets the image format, grabs two images and runs the Threshold algorithm on the last.

class PrintedEvents : ICallbackEvent {
  public void OnConnect(IDevice device) {
    Console.WriteLine("event: connected to " + device.GetSerialNumber());
  }

  public void OnDisconnect(IDevice device) {
    Console.WriteLine("event: disconnected from " + device.GetSerialNumber());
  }

  public void OnLog(IDevice device, EventMessage message) {
    // messageCode prints as at least four uppercase hex digits, so a code of 26 appears as 0x001A.
    Console.WriteLine($"event: {message.messageType} 0x{message.messageCode:X4} {message.messageString}");
  }
}

static class Program {
  /// <summary>
  /// Reads the 32-bit value high byte first. Because &gt;&gt; binds tighter than &amp;, each part
  /// is (ip &gt;&gt; n) &amp; 255, so 0xC0A80001 prints as 192.168.0.1.
  /// </summary>
  static string Ip(uint ip) {
    return $"{ip >> 24}.{ip >> 16 & 255}.{ip >> 8 & 255}.{ip & 255}";
  }

  static int Main() {
    CameraSuite.InitCameraAPI();
    CameraSuite.InitImageProcAPI();
    ICameraAPI api = CameraSuite.GetCameraAPI();
    IImageProcAPI proc = CameraSuite.GetImageProcAPI();
    PrintedEvents events = new PrintedEvents();
    // Registered before discovery and Connect so the events from those calls reach PrintedEvents.
    api.RegisterCallback(events);

    api.FindAllDevices(1.0);
    IDevice camera = null;
    foreach (IDevice d in api.GetAllDevices()) {
      Console.WriteLine($"found {d.GetDeviceType()} {d.GetModelName()} serial {d.GetSerialNumber()} " +
        $"ip {Ip(d.GetIpAddress())} mac {d.GetMacAddress():X12}");
      // The camera == null test keeps the first GigE Vision device found, while the loop still
      // lists every device.
      if (camera == null && d.GetDeviceType() == DEVICE_TYPE.DEVICE_GEV) camera = d;
    }
    if (camera == null || !camera.Connect()) {
      Console.WriteLine("no GigE Vision camera to connect to");
      return 1;
    }

    long width, height;
    string format;
    // && stops at the first set that fails and skips the rest, and set records that outcome; the
    // three reads below run either way, so the printout shows what the camera reports afterwards.
    bool set = camera.SetIntegerNodeValue("Width", 320) && camera.SetIntegerNodeValue("Height", 240) &&
      camera.SetStringNodeValue("PixelFormat", "Mono8");
    camera.GetIntegerNodeValue("Width", out width);
    camera.GetIntegerNodeValue("Height", out height);
    camera.GetStringNodeValue("PixelFormat", out format);
    Console.WriteLine($"format set: {set}; read back {width} x {height} {format}");

    camera.CommandNodeExecute("AcquisitionStart");
    IImageBitmap bitmap = null;
    proc.CreateBitmap(ref bitmap);
    for (int n = 0; n < 2; n++) {
      IImageInfo image = null;
      if (!camera.WaitForImage(1.0) || !camera.GetImageInfo(ref image)) {
        Console.WriteLine("no image");
        return 1;
      }
      uint x, y, type;
      image.GetSize(out x, out y);
      image.GetPixelType(out type);
      byte[] first = new byte[8];
      // Copies eight bytes starting at row 0 of the raw image into a managed array for printing.
      Marshal.Copy(image.GetRawData(0), first, 0, first.Length);
      Console.WriteLine($"image {image.GetImageID()}: {x} x {y}, pixel type 0x{type:X8} " +
        $"({(GVSP_PIXEL_TYPES)type}), first bytes {BitConverter.ToString(first)}");
      // Only the second frame is copied into bitmap, and this happens before PopImage, so the
      // algorithm below runs on that frame.
      if (n == 1) image.GetImageBitmapHandle(bitmap.GetHandle());
      camera.PopImage(image);
    }

    IAlgorithm threshold = proc.GetAlgorithmByName("Threshold");
    IParams parameters = null;
    IResults results = null;
    IImageBitmap output = null;
    proc.CreateBitmap(ref output);
    threshold.CreateParams(ref parameters);
    threshold.CreateResults(ref results);
    parameters.SetIntegerNodeValue("Threshold", 200);
    long above;
    bool done = proc.ExecuteAlgorithm(threshold, bitmap, output, parameters, results);
    results.GetIntegerNodeValue("PixelsAbove", out above);
    Console.WriteLine($"Threshold 200 on the last image: {done}, PixelsAbove {above}");

    camera.CommandNodeExecute("AcquisitionStop");
    camera.Disconnect();
    api.UnregisterCallback(events);
    CameraSuite.ExitImageProcAPI();
    CameraSuite.ExitCameraAPI();
    // The exit status here depends only on the algorithm result; earlier failures have already
    // returned 1.
    return done ? 0 : 1;
  }
}
