using System.Runtime.InteropServices;
using velbetro;
using Xunit;

namespace velbetro.Tests {

public class ProcessingTests : Runtime {
  const uint Mono8 = (uint)GVSP_PIXEL_TYPES.GVSP_PIX_MONO8;

  IImageBitmap Bitmap(uint type, uint x, uint y, params byte[] pixels) {
    IImageBitmap b = null;
    proc.CreateBitmap(ref b);
    Assert.True(b.Resize(type, x, y, 0, 0));
    Marshal.Copy(pixels, 0, b.GetRawData(0), pixels.Length);
    return b;
  }

  static byte[] Pixels(IImageBitmap b) {
    byte[] bytes = new byte[b.GetRawDataSize()];
    Marshal.Copy(b.GetRawData(0), bytes, 0, bytes.Length);
    return bytes;
  }

  [Fact]
  public void Bitmaps() {
    IImageBitmap b = null;
    proc.CreateBitmap(ref b);
    Assert.True(b.IsValid());
    Assert.Equal(0u, b.GetRawDataSize());
    Assert.False(b.Resize(Mono8, 0, 4, 0, 0));
    Assert.True(b.Resize((uint)GVSP_PIXEL_TYPES.GVSP_PIX_RGB8_PACKED, 5, 3, 1, 2));
    uint x, y, type;
    Assert.True(b.GetSize(out x, out y) && (x, y) == (5u, 3u));
    Assert.True(b.GetPadding(out x, out y) && (x, y) == (1u, 2u));
    Assert.True(b.GetPixelType(out type) && type == (uint)GVSP_PIXEL_TYPES.GVSP_PIX_RGB8_PACKED);
    Assert.Equal((16u, 50u), (b.GetLineSize(), b.GetRawDataSize()));
    Assert.Equal(16, (long)b.GetRawData(1) - (long)b.GetRawData(0));
    Assert.Equal(System.IntPtr.Zero, b.GetRawData(3));
    b.Reset();
    Assert.Equal(System.IntPtr.Zero, b.GetRawData(0));

    // Creating into a variable that already holds a bitmap makes a new one. The first is then
    // destroyed through a wrapper built from its saved handle.
    System.IntPtr first = b.GetHandle();
    proc.CreateBitmap(ref b);
    Assert.NotEqual(first, b.GetHandle());
    proc.DestroyBitmap(b);
    proc.DestroyBitmap(new IImageBitmap(first));
  }

  [Fact]
  public void Algorithms() {
    Assert.Equal(2u, proc.GetAlgorithmCount());
    IAlgorithm[] all = proc.GetAllAlgorithms();
    Assert.Equal(new[] { "Invert", "Threshold" }, System.Array.ConvertAll(all, a => a.GetName()));
    IAlgorithm threshold = proc.GetAlgorithmByName("Threshold");
    Assert.Equal(all[1].GetHandle(), threshold.GetHandle());
    Assert.Equal(all[0].GetHandle(), proc.GetAlgorithmByIndex(0).GetHandle());
    Assert.False(proc.GetAlgorithmByIndex(2).IsValid());
    Assert.False(string.IsNullOrEmpty(threshold.GetDescription()));
    Assert.NotEqual(all[0].GetClass(), threshold.GetClass());

    // The SSE flag is kept per algorithm: turning it off on the processing API and on Threshold
    // leaves it on for Invert.
    proc.SetUsingSSE(false);
    threshold.SetUsingSSE(false);
    Assert.False(proc.IsUsingSSE() || threshold.IsUsingSSE());
    Assert.True(all[0].IsUsingSSE());

    IParams p = null;
    IResults r = null;
    Assert.True(threshold.CreateParams(ref p) && threshold.CreateResults(ref r));
    long v;
    // Threshold defaults to 128 and rejects 256. At 100, pixels 99 100 180 0 become 0 255 255 0,
    // so a pixel equal to the threshold counts as above. PixelsAbove is read-only and reports 2.
    Assert.True(p.GetIntegerNodeValue("Threshold", out v) && v == 128);
    Assert.True(p.SetIntegerNodeValue("Threshold", 100));
    Assert.False(p.SetIntegerNodeValue("Threshold", 256));
    IImageBitmap input = Bitmap(Mono8, 2, 2, 99, 100, 180, 0), output = null;
    proc.CreateBitmap(ref output);
    Assert.True(proc.ExecuteAlgorithm(threshold, input, output, p, r));
    Assert.Equal(new byte[] { 0, 255, 255, 0 }, Pixels(output));
    Assert.True(r.GetIntegerNodeValue("PixelsAbove", out v) && v == 2);
    Assert.False(r.SetIntegerNodeValue("PixelsAbove", 0));

    IParams none = null;
    IResults nothing = null;
    Assert.True(all[0].CreateParams(ref none) && all[0].CreateResults(ref nothing));
    INode[] nodes;
    // Invert has no parameters. On Mono16, the bytes 1 0 FF FF are the little-endian pixels 1 and
    // 65535, which invert to 65534 and 0. On Mono8 each byte v becomes 255 - v, so 99 gives 156.
    none.GetRootNode().GetSubFeatures(out nodes);
    Assert.Empty(nodes);
    IImageBitmap wide = Bitmap((uint)GVSP_PIXEL_TYPES.GVSP_PIX_MONO16, 2, 1, 1, 0, 0xFF, 0xFF);
    Assert.True(proc.ExecuteAlgorithm(all[0], wide, output, none, nothing));
    Assert.Equal(new byte[] { 0xFE, 0xFF, 0, 0 }, Pixels(output));
    Assert.True(proc.ExecuteAlgorithm(all[0], input, output, none, nothing));
    Assert.Equal(new byte[] { 156, 155, 75, 255 }, Pixels(output));

    // refused: params of the other algorithm, an empty input, an unsupported pixel type
    Assert.False(proc.ExecuteAlgorithm(threshold, input, output, none, r));
    IImageBitmap empty = null;
    proc.CreateBitmap(ref empty);
    Assert.False(proc.ExecuteAlgorithm(all[0], empty, output, none, nothing));
    Assert.False(proc.ExecuteAlgorithm(threshold, wide, output, p, r));
    IImageBitmap packed = Bitmap((uint)GVSP_PIXEL_TYPES.GVSP_PIX_MONO12_PACKED, 2, 1, 0, 0, 0);
    Assert.False(proc.ExecuteAlgorithm(all[0], packed, output, none, nothing));

    // Params can only be destroyed by the algorithm that created them.
    Assert.True(threshold.DestroyParams(p) && threshold.DestroyResults(r));
    Assert.False(threshold.DestroyParams(none));
    Assert.True(all[0].DestroyParams(none));
  }

  [Fact]
  public void ACapturedFrameProcessed() {
    IDevice d = Connected("SIM-G-0001");
    Assert.True(d.SetIntegerNodeValue("Width", 128) && d.SetIntegerNodeValue("Height", 16));
    Assert.True(d.CommandNodeExecute("AcquisitionStart"));
    IImageInfo image = null;
    Assert.True(d.WaitForImage(0.1) && d.GetImageInfo(ref image));
    IImageBitmap bitmap = null, output = null;
    proc.CreateBitmap(ref bitmap);
    proc.CreateBitmap(ref output);
    // GetImageBitmapHandle fills the bitmap from the frame, which gives it the frame's 128 x 16
    // size and identical bytes.
    image.GetImageBitmapHandle(bitmap.GetHandle());
    uint x, y;
    Assert.True(bitmap.GetSize(out x, out y) && (x, y) == (128u, 16u));
    Assert.Equal(Pixels(image), Pixels(bitmap));

    IAlgorithm threshold = proc.GetAlgorithmByName("Threshold");
    IParams p = null;
    IResults r = null;
    Assert.True(threshold.CreateParams(ref p) && threshold.CreateResults(ref r));
    // At the default threshold of 128, row y has y + 1 qualifying pixels, and 1 + 2 + ... + 16 =
    // 136.
    Assert.True(proc.ExecuteAlgorithm(threshold, bitmap, output, p, r));
    long above;
    Assert.True(r.GetIntegerNodeValue("PixelsAbove", out above));
    // pixel (x, y) of image 1 is x + y + 1, at least 128 for the y + 1 pixels with x >= 127 - y
    Assert.Equal(136, above);
  }
}

}
