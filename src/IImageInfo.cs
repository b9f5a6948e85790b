/*
 * Wraps a native image-info handle held in the inherited m_h, and each method forwards that handle
 * to a matching CameraSuitePINVOKE function. Size, padding, pixel type, raw data and line size
 * override the IImageBitmap versions. Timestamps, image ID, missing packets and chunk-node access
 * are added here. Bool results and out parameters come straight back from the native side.
 */
namespace velbetro {
using System;

public class IImageInfo : IImageBitmap {

  /// <summary>
  /// Passes IntPtr.Zero to the base constructor, so the object refers to no native image until a
  /// handle is supplied, for example through the inherited SetHandle.
  /// </summary>
  public IImageInfo() : base(IntPtr.Zero) {
  }

  public IImageInfo(IntPtr h) : base(h) {
  }

  // Return a pointer to the first pixel of the requested line.
  public override IntPtr GetRawData(uint lineIndex) {
    return CameraSuitePINVOKE.velbetro_IImageInfo_GetRawData(m_h, lineIndex);
  }

  public override uint GetRawDataSize() {
    return CameraSuitePINVOKE.velbetro_IImageInfo_GetRawDataSize(m_h);
  }

  public override uint GetLineSize() {
    return CameraSuitePINVOKE.velbetro_IImageInfo_GetLineSize(m_h);
  }

  public virtual ulong GetTimestamp() {
    return CameraSuitePINVOKE.velbetro_IImageInfo_GetTimestamp(m_h);
  }

  public virtual ulong GetCameraTimestamp() {
    return CameraSuitePINVOKE.velbetro_IImageInfo_GetCameraTimestamp(m_h);
  }

  public override bool GetSize(out uint sizeX, out uint sizeY) {
    return CameraSuitePINVOKE.velbetro_IImageInfo_GetSize(m_h, out sizeX, out sizeY);
  }

  public virtual bool GetOffset(out uint offsetX, out uint offsetY) {
    return CameraSuitePINVOKE.velbetro_IImageInfo_GetOffset(m_h, out offsetX, out offsetY);
  }

  public override bool GetPadding(out uint paddingX, out uint paddingY) {
    return CameraSuitePINVOKE.velbetro_IImageInfo_GetPadding(m_h, out paddingX, out paddingY);
  }

  public override bool GetPixelType(out uint pixelType) {
    return CameraSuitePINVOKE.velbetro_IImageInfo_GetPixelType(m_h, out pixelType);
  }

  public virtual uint GetImageID() {
    return CameraSuitePINVOKE.velbetro_IImageInfo_GetImageID(m_h);
  }

  public virtual uint GetMissingPackets() {
    return CameraSuitePINVOKE.velbetro_IImageInfo_GetMissingPackets(m_h);
  }

  /// <summary>
  /// A new INode wrapper is built on every call around whatever pointer the native lookup returns,
  /// including zero, so two calls with the same name give two separate C# objects.
  /// </summary>
  public virtual INode GetChunkNode(string nodeName) {
    return new INode(CameraSuitePINVOKE.velbetro_IImageInfo_GetChunkNode(m_h, nodeName));
  }

  /// <summary>
  /// The bitmap handle goes in as an argument and nothing is returned, so any result is seen only
  /// through that handle.
  /// </summary>
  public virtual void GetImageBitmapHandle(IntPtr hImageBitmap) {
    CameraSuitePINVOKE.velbetro_IImageInfo_GetImageBitmapHandle(m_h, hImageBitmap);
  }

  public virtual INode GetChunkRootNode() {
    return new INode(CameraSuitePINVOKE.velbetro_IImageInfo_GetChunkRootNode(m_h));
  }

  public virtual bool IsReadable(string nodeName) {
    return CameraSuitePINVOKE.velbetro_IImageInfo_IsReadable(m_h, nodeName);
  }

}

}
