/*
 * Acquires frames from the first GEV camera and checks how they queue on two channels, along with
 * their geometry and pixels. It also covers a full buffer, held frames, user-supplied buffers and
 * chunk data. Started connects, sets a 32 x 16 frame and a pixel format, and starts acquisition.
 * While acquisition runs, each WaitForImage takes in one new frame on the channel asked for. The
 * first pixel of frame n is n, which lets tests tell where each frame landed.
 */
using System;
using System.Runtime.InteropServices;
using velbetro;
using Xunit;

namespace velbetro.Tests {

public class ImageTests : Runtime {
  IDevice Started(string format = "Mono8") {
    IDevice d = Connected("SIM-G-0001");
    Assert.True(d.SetIntegerNodeValue("Width", 32) && d.SetIntegerNodeValue("Height", 16));
    Assert.True(d.SetStringNodeValue("PixelFormat", format));
    Assert.True(d.CommandNodeExecute("AcquisitionStart"));
    return d;
  }

  /// <summary>
  /// Copies GetLineSize bytes from the pointer of the given line into a managed array.
  /// </summary>
  static byte[] Line(IImageInfo image, uint line) {
    byte[] bytes = new byte[image.GetLineSize()];
    Marshal.Copy(image.GetRawData(line), bytes, 0, bytes.Length);
    return bytes;
  }

  static long Stat(IDevice d, string name) {
    long v;
    Assert.True(d.GetStatisticsNode(name).GetIntegerNodeValue(out v));
    return v;
  }

  [Fact]
  public void AcquisitionOnBothChannels() {
    IDevice d = Connected("SIM-G-0001");
    // OffsetX and ReverseX set here survive the second Connected call inside Started, as the
    // 16-pixel offset and the mirrored pixels show.
    Assert.True(d.SetIntegerNodeValue("OffsetX", 16) && d.SetBooleanNodeValue("ReverseX", true));
    d = Started("Mono16");
    IImageInfo image = null;
    Assert.True(d.WaitForImage(0.1));
    Assert.Equal(1u, d.GetPendingImagesCount());
    Assert.True(d.GetImageInfo(ref image));
    uint x, y, type;
    Assert.True(image.GetSize(out x, out y) && (x, y) == (32u, 16u));
    Assert.True(image.GetOffset(out x, out y) && (x, y) == (16u, 0u));
    Assert.True(image.GetPadding(out x, out y) && (x, y) == (0u, 0u));
    Assert.True(image.GetPixelType(out type) && type == (uint)GVSP_PIXEL_TYPES.GVSP_PIX_MONO16);
    Assert.Equal((64u, 1024u), (image.GetLineSize(), image.GetRawDataSize()));
    Assert.Equal(1u, image.GetImageID());
    Assert.Equal(0u, image.GetMissingPackets());
    Assert.True(image.GetTimestamp() > 0);
    byte[] line = Line(image, 2);
    // pixel (x, 2) of image 1, mirrored: (31 - x + 2 + 1) mod 256 in both bytes
    Assert.Equal(new byte[] { 34, 34, 33, 33 }, line[..4]);
    Assert.Equal(IntPtr.Zero, image.GetRawData(16));
    Assert.True(d.PopImage(image));
    Assert.True(d.IsBufferEmpty());

    // Channel 1 receives frame 2 while channel 0 stays empty. Channel 2 gets nothing, and
    // ImagesReceived counts the frames of both channels.
    Assert.True(d.WaitForImage(0.1, 1));
    Assert.True(d.IsBufferEmpty() && !d.IsBufferEmpty(1));
    Assert.Equal(1u, d.GetPendingImagesCount(1));
    Assert.True(d.GetImageInfo(ref image, 1));
    Assert.Equal(2u, image.GetImageID());
    // The camera timestamp must not pass the current Unix time in milliseconds times 1000.
    Assert.True(image.GetCameraTimestamp() <= (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() * 1000);
    Assert.False(d.WaitForImage(0.1, 2));
    Assert.Equal(2, Stat(d, "ImagesReceived"));
  }

  [Fact]
  public void AFullBufferDropsItsOldestFrame() {
    IDevice d = Started();
    // With room for two frames, the third arrival drops frame 1, leaving frame 2 at the head; 0 is
    // refused as a frame count.
    Assert.True(d.SetImageBufferFrameCount(2));
    Assert.False(d.SetImageBufferFrameCount(0));
    for (int i = 0; i < 3; i++) Assert.True(d.WaitForImage(0.1));
    Assert.True(d.IsBufferFull() && !d.IsBufferFull(1));
    IImageInfo image = null;
    Assert.True(d.GetImageInfo(ref image));
    Assert.Equal(2u, image.GetImageID());
    Assert.Equal((3, 1), (Stat(d, "ImagesReceived"), Stat(d, "ImagesDropped")));
    d.ClearImageBuffer();
    Assert.Equal(0u, d.GetPendingImagesCount());
    Assert.False(d.GetImageInfo(ref image));
  }

  [Fact]
  public void WaitingOutsideAcquisition() {
    IDevice d = Connected("SIM-G-0001");
    // Without AcquisitionStart no frame arrives. After AcquisitionStop no new frame comes either,
    // but WaitForImage still succeeds while a frame is queued, so the count stays 1.
    Assert.False(d.WaitForImage(0.1));
    Assert.True(d.CommandNodeExecute("AcquisitionStart"));
    Assert.True(d.WaitForImage(0.1));
    Assert.True(d.CommandNodeExecute("AcquisitionStop"));
    Assert.True(d.WaitForImage(0.1)); // the frame still queued
    Assert.True(d.WaitForImage(0.1));
    Assert.Equal(1u, d.GetPendingImagesCount());
  }

  [Fact]
  public void AHeldFrameOutlivesTheQueue() {
    IDevice d = Started();
    IImageInfo held = null, next = null;
    Assert.True(d.WaitForImage(0.1) && d.GetImageInfo(ref held));
    // HoldImage takes the frame out of the queue, and its bytes 1 2 3 stay readable after
    // ClearImageBuffer. Only the first PopImage releases it.
    Assert.True(d.HoldImage(held));
    Assert.True(d.IsBufferEmpty());
    Assert.True(d.WaitForImage(0.1) && d.GetImageInfo(ref next));
    d.ClearImageBuffer();
    Assert.Equal(1u, held.GetImageID());
    Assert.Equal(new byte[] { 1, 2, 3 }, Line(held, 0)[..3]);
    Assert.True(d.PopImage(held));
    Assert.False(d.PopImage(held));
  }

  [Fact]
  public void UserImageQueue() {
    IDevice d = Started();
    byte[] small = new byte[511], buffer0 = new byte[512], buffer1 = new byte[512];
    GCHandle[] pins = { GCHandle.Alloc(small, GCHandleType.Pinned), GCHandle.Alloc(buffer0, GCHandleType.Pinned),
      GCHandle.Alloc(buffer1, GCHandleType.Pinned) };
    try {
      // User buffers are refused until InitUserImageQueue. A 32 x 16 Mono8 frame needs 512 bytes,
      // so frame 1 meets the 511-byte buffer and is dropped, and frame 2 fills buffer0. Frame 3
      // finds no buffer on channel 0 and is dropped, and frame 4 goes to buffer1 on channel 1,
      // giving two drops.
      Assert.False(d.AddToUserImageQueue(pins[1].AddrOfPinnedObject(), 512));
      Assert.True(d.InitUserImageQueue(4));
      Assert.True(d.AddToUserImageQueue(pins[0].AddrOfPinnedObject(), 511));
      Assert.True(d.AddToUserImageQueue(pins[1].AddrOfPinnedObject(), 512));
      Assert.True(d.AddToUserImageQueue(pins[2].AddrOfPinnedObject(), 512, 1));
      Assert.False(d.WaitForImage(0.1)); // too small
      Assert.True(d.WaitForImage(0.1));
      Assert.False(d.WaitForImage(0.1)); // none left
      Assert.True(d.WaitForImage(0.1, 1));
      IImageInfo image = null;
      Assert.True(d.GetImageInfo(ref image, 1));
      // The image's raw data pointer is the pinned buffer itself, so the frame was written in
      // place.
      Assert.Equal(pins[2].AddrOfPinnedObject(), image.GetRawData(0));
      Assert.Equal(4, buffer1[0]); // pixel (0, 0) of image 4
      Assert.True(d.GetImageInfo(ref image));
      Assert.Equal((2u, (byte)2), (image.GetImageID(), buffer0[0]));
      Assert.Equal(0, small[0]);
      Assert.Equal(2, Stat(d, "ImagesDropped"));

      // After ResetImageQueue, a buffer added before InitKernelImageQueue is not used for the next
      // frame.
      d.ResetImageQueue();
      Assert.True(d.IsBufferEmpty() && d.IsBufferEmpty(1));
      Assert.True(d.AddToUserImageQueue(pins[1].AddrOfPinnedObject(), 512));
      Assert.True(d.InitKernelImageQueue(4));
      Assert.True(d.WaitForImage(0.1) && d.GetImageInfo(ref image));
      Assert.NotEqual(pins[1].AddrOfPinnedObject(), image.GetRawData(0));
    } finally {
      foreach (GCHandle pin in pins) pin.Free();
    }
  }

  [Fact]
  public void ChunkData() {
    IDevice d = Started();
    // The chunks carry the frame ID, the camera timestamp and the exposure time set here;
    // ChunkGain is not among the three and is unreadable.
    Assert.True(d.SetFloatNodeValue("ExposureTime", 500));
    IImageInfo image = null;
    Assert.True(d.WaitForImage(0.1) && d.GetImageInfo(ref image));
    INode[] chunks;
    image.GetChunkRootNode().GetSubFeatures(out chunks);
    Assert.Equal(3, chunks.Length);
    long i;
    double f;
    Assert.True(image.GetChunkNode("ChunkFrameID").GetIntegerNodeValue(out i) && i == 1);
    Assert.True(image.GetChunkNode("ChunkTimestamp").GetIntegerNodeValue(out i));
    Assert.Equal((long)image.GetCameraTimestamp(), i);
    Assert.True(image.GetChunkNode("ChunkExposureTime").GetFloatNodeValue(out f) && f == 500);
    Assert.True(image.IsReadable("ChunkFrameID") && image.IsReadable("ChunkExposureTime"));
    Assert.False(image.IsReadable("ChunkGain"));
  }
}

}
