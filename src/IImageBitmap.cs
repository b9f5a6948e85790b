/*
 * IImageBitmap wraps a native bitmap handle and forwards each call to CameraSuitePINVOKE. Geometry
 * comes back through out parameters with a bool result, pixel data comes back as a raw native
 * pointer per line, and Resize and Reset change the native bitmap in place.
 */
namespace velbetro {
using System;

public class IImageBitmap : CHandleClassBase {
  /// <summary>
  /// The default constructor leaves the handle zero until code elsewhere sets one.
  /// </summary>
  public IImageBitmap() : base(default(IntPtr)) {}
  public IImageBitmap(IntPtr h) : base(h) {}

  /// <summary>
  /// The IntPtr points into native memory for the given line and is not copied.
  /// </summary>
  public virtual IntPtr GetRawData(uint lineIndex) {
    return CameraSuitePINVOKE.velbetro_IImageBitmap_GetRawData(m_h, lineIndex);
  }
  public virtual uint GetRawDataSize() {
    return CameraSuitePINVOKE.velbetro_IImageBitmap_GetRawDataSize(m_h);
  }
  public virtual uint GetLineSize() {
    return CameraSuitePINVOKE.velbetro_IImageBitmap_GetLineSize(m_h);
  }
  /// <summary>
  /// Both sizes arrive through out parameters, so the bool must be checked before they are used.
  /// </summary>
  public virtual bool GetSize(out uint sizeX, out uint sizeY) {
    return CameraSuitePINVOKE.velbetro_IImageBitmap_GetSize(m_h, out sizeX, out sizeY);
  }
  public virtual bool GetPadding(out uint paddingX, out uint paddingY) {
    return CameraSuitePINVOKE.velbetro_IImageBitmap_GetPadding(m_h, out paddingX, out paddingY);
  }
  public virtual bool GetPixelType(out uint pixelType) {
    return CameraSuitePINVOKE.velbetro_IImageBitmap_GetPixelType(m_h, out pixelType);
  }
  /// <summary>
  /// All five values are forwarded unchanged, with no range checks on this side.
  /// </summary>
  public virtual bool Resize(uint pixelType, uint sizeX, uint sizeY, uint paddingX, uint paddingY) {
    return CameraSuitePINVOKE.velbetro_IImageBitmap_Resize(m_h, pixelType, sizeX, sizeY, paddingX, paddingY);
  }
  public virtual void Reset() {
    CameraSuitePINVOKE.velbetro_IImageBitmap_Reset(m_h);
  }
}
}; // end namespace velbetro
