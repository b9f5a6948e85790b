/*
 * Keeps a native parameter handle for GetHandle, while SetHandle asks the native side for that
 * handle's node tree and gives it to the base INodeTree.
 */
namespace velbetro {
using System;

public class IParams : INodeTree {
  private IntPtr m_hParams;

  public IParams(IntPtr h) : base(IntPtr.Zero) {
    SetHandle(h);
  }

  public override void SetHandle(IntPtr h) {
    m_hParams = h;
    IntPtr refh = IntPtr.Zero;
    CameraSuitePINVOKE.velbetro_IParams_GetINodeTreeHandle(m_hParams, ref refh);
    base.SetHandle(refh);
  }

  public override IntPtr GetHandle() {
    return m_hParams;
  }

}

}
