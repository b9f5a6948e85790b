namespace velbetro {
using System;

/// <summary>
/// CameraSuite: APIs for camera and image process runtimes
/// </summary>
public class CameraSuite {
  public CameraSuite() {}
  /// <summary>
  /// InitCameraAPI: Init Camera runtime 
  /// </summary>
  public static void InitCameraAPI() {
    CameraSuitePINVOKE.velbetro_InitCameraAPI();
  }

  /// <summary>
  /// ExitCameraAPI: Exit camera runtime
  /// </summary>
  public static void ExitCameraAPI() {
    CameraSuitePINVOKE.velbetro_ExitCameraAPI();
  }

  /// <summary>
  /// GetCameraAPI: Get Camera API interface
  /// </summary>
  /// <returns>Camera API interface object.</returns>
  public static ICameraAPI GetCameraAPI() {
    // Each call wraps the pointer returned by the native runtime in a new ICameraAPI object.
    return new ICameraAPI(CameraSuitePINVOKE.velbetro_GetCameraAPI());
  }

  /// <summary>
  /// InitImageProcAPI: Init Image Process runtime
  /// </summary>
  public static void InitImageProcAPI() {
    CameraSuitePINVOKE.velbetro_InitImageProcAPI();
  }

  /// <summary>
  /// ExitImageProcAPI: Exit Image Process runtime
  /// </summary>
  public static void ExitImageProcAPI() {
    CameraSuitePINVOKE.velbetro_ExitImageProcAPI();
  }

  /// <summary>
  /// GetImageProcAPI: Get Image Process API interface
  /// </summary>
  /// <returns>Image Process API interface object.</returns>
  public static IImageProcAPI GetImageProcAPI() {
    // Each call wraps the pointer returned by the native runtime in a new IImageProcAPI object.
    return new IImageProcAPI(CameraSuitePINVOKE.velbetro_GetImageProcAPI());
  }

  /// <summary>
  /// GvspGetBitsPerPixel: Retrieve bits per pixel
  /// </summary>
  /// <param name="pixelType">PixelType we want to get bits per pixel</param>
  /// <returns>bit count</returns>
  public static uint GvspGetBitsPerPixel(GVSP_PIXEL_TYPES pixelType) {
    // Bits 16-23 of the pixel type code hold the pixel size, so the mask and shift pick out that
    // byte; a code of 0x01080001 gives (0x01080001 & 0x00FF0000) >> 16 = 8.
    return ((uint)pixelType & (uint)GVSP_PIXEL_TYPES_DEFS.GVSP_PIX_EFFECTIVE_PIXEL_SIZE_MASK) >>
      (int)GVSP_PIXEL_TYPES_DEFS.GVSP_PIX_EFFECTIVE_PIXEL_SIZE_SHIFT;
  }

  /// <summary>
  /// IsMonoPixelType: Is pixel type mono
  /// </summary>
  /// <param name="pixelType">PixelType we want to check</param>
  /// <returns>(true) mono (false) not mono</returns>
  public static bool IsMonoPixelType(UInt32 pixelType) {
    // Only the low 16 bits are compared, so the upper bits carrying color flag and pixel size play
    // no part; 0x01080001 gives 1 and counts as mono.
    uint nType = pixelType & (uint)GVSP_PIXEL_TYPES_DEFS.GVSP_PIX_ID_MASK;
    // Mono means a low-word id from 1 through 7 inclusive; zero and anything above 7 return false.
    return (nType >= 1u) &&
      (nType <= 7u);
  }

  /// <summary>
  /// GvspGetBitsDepth: Retrieve bits depth
  /// </summary>
  /// <param name="pixelType">GVSP_PIXEL_TYPES we want to get bits depth</param>
  /// <returns>bit count of each channel</returns>
  public static uint GvspGetBitsDepth(GVSP_PIXEL_TYPES pixelType) {
    // Bayer, mono, RGB and YUV cases that share a depth are grouped so each group returns one
    // per-channel value.
    switch (pixelType) {
      case GVSP_PIXEL_TYPES.GVSP_PIX_BAYGR8:     ///< Bayer GR8.
      case GVSP_PIXEL_TYPES.GVSP_PIX_BAYRG8:     ///< Bayer RG8.
      case GVSP_PIXEL_TYPES.GVSP_PIX_BAYGB8:     ///< Bayer GB8.
      case GVSP_PIXEL_TYPES.GVSP_PIX_BAYBG8:     ///< Bayer BG8.
        return 8;
      case GVSP_PIXEL_TYPES.GVSP_PIX_BAYGR10:    ///< Bayer GR10.
      case GVSP_PIXEL_TYPES.GVSP_PIX_BAYRG10:    ///< Bayer RG10.
      case GVSP_PIXEL_TYPES.GVSP_PIX_BAYGB10:    ///< Bayer GB10.
      case GVSP_PIXEL_TYPES.GVSP_PIX_BAYBG10:    ///< Bayer BG10.
        return 10;
      case GVSP_PIXEL_TYPES.GVSP_PIX_BAYGR12:    ///< Bayer GR12.
      case GVSP_PIXEL_TYPES.GVSP_PIX_BAYRG12:    ///< Bayer RG12.
      case GVSP_PIXEL_TYPES.GVSP_PIX_BAYGB12:    ///< Bayer GB12.
      case GVSP_PIXEL_TYPES.GVSP_PIX_BAYBG12:    ///< Bayer BG12.
        return 12;
      case GVSP_PIXEL_TYPES.GVSP_PIX_MONO8:            ///< Mono 8.
      case GVSP_PIXEL_TYPES.GVSP_PIX_MONO8_SIGNED:     ///< Mono 8 signed.
      case GVSP_PIXEL_TYPES.GVSP_PIX_RGB8_PLANAR:      ///< RGB 8 planar.
      case GVSP_PIXEL_TYPES.GVSP_PIX_RGB8_PACKED:      ///< RGB 8.
      case GVSP_PIXEL_TYPES.GVSP_PIX_BGR8_PACKED:      ///< BGR 8.
      case GVSP_PIXEL_TYPES.GVSP_PIX_RGBA8_PACKED:     ///< RGBA 8.
      case GVSP_PIXEL_TYPES.GVSP_PIX_BGRA8_PACKED:     ///< BGRA 8.
      case GVSP_PIXEL_TYPES.GVSP_PIX_YUV411_PACKED:    ///< YUV 411.
      case GVSP_PIXEL_TYPES.GVSP_PIX_YUV422_PACKED:    ///< YUV 422.
      case GVSP_PIXEL_TYPES.GVSP_PIX_YUV444_PACKED:    ///< YUV 444.
        return 8;
      case GVSP_PIXEL_TYPES.GVSP_PIX_RGB10V1_PACKED:   ///< RGB 10 V1.
      case GVSP_PIXEL_TYPES.GVSP_PIX_RGB10V2_PACKED:   ///< RGB 10 V2.
      case GVSP_PIXEL_TYPES.GVSP_PIX_RGB10_PLANAR:     ///< RGB 10 planar.
      case GVSP_PIXEL_TYPES.GVSP_PIX_RGB10_PACKED:     ///< RGB 10 packed.
      case GVSP_PIXEL_TYPES.GVSP_PIX_BGR10_PACKED:
      case GVSP_PIXEL_TYPES.GVSP_PIX_MONO10_PACKED:  ///< Mono 10
      case GVSP_PIXEL_TYPES.GVSP_PIX_MONO10:
        return 10;
      case GVSP_PIXEL_TYPES.GVSP_PIX_RGB12_PLANAR:     ///< RGB 12 planar.
      case GVSP_PIXEL_TYPES.GVSP_PIX_RGB12_PACKED:     ///< RGB 12 packed.
      case GVSP_PIXEL_TYPES.GVSP_PIX_BGR12_PACKED:
      case GVSP_PIXEL_TYPES.GVSP_PIX_MONO12_PACKED:  ///< Mono 12
      case GVSP_PIXEL_TYPES.GVSP_PIX_MONO12:
        return 12;
      // Any pixel type not listed here, including undefined enum values, is reported as 16 bits
      // per channel.
      default:
        return 16;
    }
  }
}

/// <summary>
/// This class encapsulate a SmartHandle class
/// </summary>
public class CHandleClassBase {
  /// <summary>
  /// The handle is stored as given, with no check; IntPtr.Zero makes IsValid return false.
  /// </summary>
  public CHandleClassBase(IntPtr h) {
    m_h = h;
  }

  /// <summary>
  /// set handle with internal handle
  /// </summary>
  /// <param name="h">handle to be set</param>
  public virtual void SetHandle(IntPtr h) {
    // The handle is overwritten without releasing the one held before.
    m_h = h;
  }

  /// <summary>
  /// get internal handle
  /// </summary>
  /// <returns>internal handle</returns>
  public virtual IntPtr GetHandle() {
    return m_h;
  }

  /// <summary>
  /// check if internal handle is valid
  /// </summary>
  /// <returns>(true) valid (false) invalid </returns>
  public bool IsValid() {
    // Only IntPtr.Zero counts as invalid; any other value, stale or not, counts as valid.
    return m_h != IntPtr.Zero;
  }

  protected IntPtr m_h; // internal handle in C++
}

}
