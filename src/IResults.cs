/*
 * Works like IParams for a results handle: GetHandle returns the raw handle, while inherited
 * INodeTree calls use the node-tree handle derived from it.
 */
namespace velbetro {
using System;

public class IResults : INodeTree {
  private IntPtr m_hResults;

  public IResults(IntPtr h) : base(IntPtr.Zero) {
    SetHandle(h);
  }

  public override void SetHandle(IntPtr h) {
    m_hResults = h;
    IntPtr refh = IntPtr.Zero;
    CameraSuitePINVOKE.velbetro_IResults_GetINodeTreeHandle(m_hResults, ref refh);
    base.SetHandle(refh);
  }

  public override IntPtr GetHandle() {
    return m_hResults;
  }

}

}
