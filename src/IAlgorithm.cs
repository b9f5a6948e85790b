/*
 * IAlgorithm wraps a native algorithm handle and forwards every call to CameraSuitePINVOKE.
 * Parameter and result objects are created and released in pairs: CreateParams or CreateResults
 * fills a wrapper through SetHandle, and that wrapper's handle is later passed to DestroyParams or
 * DestroyResults.
 */
namespace velbetro {

using System;
using System.Runtime.InteropServices;

public class IAlgorithm : CHandleClassBase {
  public IAlgorithm(IntPtr h) : base(h) {
  }
  /// <summary>
  /// This builds an instance with a zero handle, which stays unbound until code elsewhere supplies
  /// a handle.
  /// </summary>
  public IAlgorithm() : this(IntPtr.Zero) {
  }
  public virtual string GetName() {
    return Marshal.PtrToStringAnsi(CameraSuitePINVOKE.velbetro_IAlgorithm_GetName(m_h));
  }

  public virtual string GetDescription() {
    return Marshal.PtrToStringAnsi(CameraSuitePINVOKE.velbetro_IAlgorithm_GetDescription(m_h));
  }

  public virtual uint GetClass() {
    return CameraSuitePINVOKE.velbetro_IAlgorithm_GetClass(m_h);
  }

  /// <summary>
  /// A null paramsArg gets a fresh wrapper, while an existing one is reused. Its handle is
  /// overwritten after the native call even when result is false.
  /// </summary>
  public virtual bool CreateParams(ref IParams paramsArg) {
    IntPtr hParams = IntPtr.Zero;
    bool result = CameraSuitePINVOKE.velbetro_IAlgorithm_CreateParams(m_h, ref hParams);
    if (paramsArg == null) {
      paramsArg = new IParams(IntPtr.Zero);
    }
    paramsArg.SetHandle(hParams);
    return result;
  }

  public virtual bool DestroyParams(IParams paramsArg) {
    return CameraSuitePINVOKE.velbetro_IAlgorithm_DestroyParams(m_h, paramsArg.GetHandle());
  }

  /// <summary>
  /// The same null-or-reuse rule as CreateParams applies, with the handle set regardless of the
  /// result.
  /// </summary>
  public virtual bool CreateResults(ref IResults results) {
    IntPtr hResults = IntPtr.Zero;
    bool result = CameraSuitePINVOKE.velbetro_IAlgorithm_CreateResults(m_h, ref hResults);
    if (results == null) {
      results = new IResults(IntPtr.Zero);
    }
    results.SetHandle(hResults);
    return result;
  }

  public virtual bool DestroyResults(IResults results) {
    return CameraSuitePINVOKE.velbetro_IAlgorithm_DestroyResults(m_h, results.GetHandle());
  }

  public virtual bool IsUsingSSE() {
    return CameraSuitePINVOKE.velbetro_IAlgorithm_IsUsingSSE(m_h);
  }

  public virtual void SetUsingSSE(bool isUsingSSE) {
    CameraSuitePINVOKE.velbetro_IAlgorithm_SetUsingSSE(m_h, isUsingSSE);
  }
}

}
