/*
 * Exposes a native image-processing handle. Bitmaps are created and destroyed through it, and
 * algorithms are listed or looked up as IAlgorithm wrappers. ExecuteAlgorithm runs an algorithm by
 * passing the raw handles of the algorithm, both bitmaps, the IParams and the IResults.
 */
namespace velbetro {
using System;
using System.Runtime.InteropServices;

public class IImageProcAPI : CHandleClassBase {

  public IImageProcAPI(IntPtr h) : base(h) {
  }

  /// <summary>
  /// The native call writes the new handle into a zeroed local. A null image gets a fresh
  /// IImageBitmap, and an existing one is repointed with SetHandle, which is why image is passed by
  /// ref.
  /// </summary>
  public virtual void CreateBitmap(ref IImageBitmap image) {
    IntPtr refhImgBitmap = IntPtr.Zero;
    CameraSuitePINVOKE.velbetro_IImageProcAPI_CreateBitmap(m_h, ref refhImgBitmap);
    if (image == null) {
      image = new IImageBitmap();
    }
    image.SetHandle(refhImgBitmap);
  }

  public virtual void DestroyBitmap(IImageBitmap image) {
    CameraSuitePINVOKE.velbetro_IImageProcAPI_DestroyBitmap(m_h, image.GetHandle());
  }

  public virtual IAlgorithm[] GetAllAlgorithms() {
    IntPtr p_list;
    uint count;
    CameraSuitePINVOKE.velbetro_IImageProcAPI_GetAllAlgorithms(m_h, out p_list, out count);

    // Entry i of the pointer array is read at byte offset i*IntPtr.Size, for example 0, 8 and 16
    // for count 3 in a 64-bit process. Convert.ToInt32 throws on counts above int.MaxValue.
    IAlgorithm[] list = new IAlgorithm[Convert.ToInt32(count)];
    for (int i = 0; i < count; i++) {
      IntPtr temp = Marshal.ReadIntPtr(p_list, i*IntPtr.Size);
      list[i] = new IAlgorithm(temp);
    }
    return list;
  }

  public virtual uint GetAlgorithmCount() {
    return CameraSuitePINVOKE.velbetro_IImageProcAPI_GetAlgorithmCount(m_h);
  }

  public virtual IAlgorithm GetAlgorithmByIndex(uint index) {
    return new IAlgorithm(CameraSuitePINVOKE.velbetro_IImageProcAPI_GetAlgorithmByIndex(m_h, index));
  }

  public virtual IAlgorithm GetAlgorithmByName(string algorithmName) {
    return new IAlgorithm(CameraSuitePINVOKE.velbetro_IImageProcAPI_GetAlgorithmByName(m_h, algorithmName));
  }

  public virtual bool ExecuteAlgorithm(IAlgorithm algorithm, IImageBitmap inputBitmap, IImageBitmap outputBitmap, IParams paramsArg, IResults results) {
    return CameraSuitePINVOKE.velbetro_IImageProcAPI_ExecuteAlgorithm(m_h, algorithm.GetHandle(), inputBitmap.GetHandle(), outputBitmap.GetHandle(), paramsArg.GetHandle(), results.GetHandle());
  }

  public virtual bool IsUsingSSE() {
    return CameraSuitePINVOKE.velbetro_IImageProcAPI_IsUsingSSE(m_h);
  }

  public virtual void SetUsingSSE(bool isUsingSSE) {
    CameraSuitePINVOKE.velbetro_IImageProcAPI_SetUsingSSE(m_h, isUsingSSE);
  }

}

}
