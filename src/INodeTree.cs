/*
 * Gives name-based access to a native node tree: each method passes the tree handle m_h and a node
 * name to a matching CameraSuitePINVOKE function. This lets callers read or write integer, float,
 * string and boolean values, list enum entries and run commands without first fetching an INode.
 * GetNode and GetRootNode wrap a returned pointer in a new INode for per-node work. Getters return
 * the native success flag as bool and the value through an out parameter. IParams and IResults
 * reuse all of this by pointing the base handle at the tree derived from their own handle.
 */
namespace velbetro {
using System;
using System.Runtime.InteropServices;

public class INodeTree : CHandleClassBase {

  public INodeTree(IntPtr h) : base(h) {
  }

  /// <summary>
  /// Builds a new INode on every call, wrapping whatever pointer the native lookup returns for
  /// nodeName.
  /// </summary>
  public virtual INode GetNode(string nodeName) {
    return new INode(CameraSuitePINVOKE.velbetro_INodeTree_GetNode(m_h, nodeName));
  }

  public virtual INode GetRootNode() {
    return new INode(CameraSuitePINVOKE.velbetro_INodeTree_GetRootNode(m_h));
  }

  /// <summary>
  /// The answer is computed on the native side from the name, unlike INode.IsImplemented, which
  /// derives it from the access mode.
  /// </summary>
  public virtual bool IsImplemented(string nodeName) {
    return CameraSuitePINVOKE.velbetro_INodeTree_IsImplemented(m_h, nodeName);
  }

  public virtual bool IsAvailable(string nodeName) {
    return CameraSuitePINVOKE.velbetro_INodeTree_IsAvailable(m_h, nodeName);
  }

  /// <summary>
  /// The bool result is passed through unchanged from the native call and is separate from
  /// nodeValue.
  /// </summary>
  public virtual bool GetIntegerNodeValue(string nodeName, out long nodeValue) {
    return CameraSuitePINVOKE.velbetro_INodeTree_GetIntegerNodeValue(m_h, nodeName, out nodeValue);
  }

  public virtual bool SetIntegerNodeValue(string nodeName, long nodeValue) {
    return CameraSuitePINVOKE.velbetro_INodeTree_SetIntegerNodeValue(m_h, nodeName, nodeValue);
  }

  public virtual bool GetIntegerNodeMin(string nodeName, out long nodeMinValue) {
    return CameraSuitePINVOKE.velbetro_INodeTree_GetIntegerNodeMin(m_h, nodeName, out nodeMinValue);
  }

  public virtual bool GetIntegerNodeMax(string nodeName, out long nodeMaxValue) {
    return CameraSuitePINVOKE.velbetro_INodeTree_GetIntegerNodeMax(m_h, nodeName, out nodeMaxValue);
  }

  public virtual bool GetIntegerNodeIncrement(string nodeName, out long nodeIncrement) {
    return CameraSuitePINVOKE.velbetro_INodeTree_GetIntegerNodeIncrement(m_h, nodeName, out nodeIncrement);
  }

  /// <summary>
  /// The representation arrives as a raw uint and is cast to REPRESENTATION even when the call
  /// fails. A number with no matching member still casts, giving an enum value with no name.
  /// </summary>
  public virtual bool GetIntegerNodeRepresentation(string nodeName, out REPRESENTATION nodeRepresentation) {
    uint tempRepr;
    bool ret = CameraSuitePINVOKE.velbetro_INodeTree_GetIntegerNodeRepresentation(m_h, nodeName, out tempRepr);
    nodeRepresentation = (REPRESENTATION)tempRepr;
    return ret;
  }

  public virtual bool GetFloatNodeValue(string nodeName, out double nodeValue) {
    return CameraSuitePINVOKE.velbetro_INodeTree_GetFloatNodeValue(m_h, nodeName, out nodeValue);
  }

  public virtual bool SetFloatNodeValue(string nodeName, double nodeValue) {
    return CameraSuitePINVOKE.velbetro_INodeTree_SetFloatNodeValue(m_h, nodeName, nodeValue);
  }

  public virtual bool GetFloatNodeMin(string nodeName, out double nodeMinValue) {
    return CameraSuitePINVOKE.velbetro_INodeTree_GetFloatNodeMin(m_h, nodeName, out nodeMinValue);
  }

  public virtual bool GetFloatNodeMax(string nodeName, out double nodeMaxValue) {
    return CameraSuitePINVOKE.velbetro_INodeTree_GetFloatNodeMax(m_h, nodeName, out nodeMaxValue);
  }

  public virtual bool GetFloatNodeIncrement(string nodeName, out double nodeIncrement) {
    return CameraSuitePINVOKE.velbetro_INodeTree_GetFloatNodeIncrement(m_h, nodeName, out nodeIncrement);
  }

  /// <summary>
  /// The unit comes back as a pointer to an ANSI string, which Marshal.PtrToStringAnsi copies into
  /// a managed string; a zero pointer becomes null.
  /// </summary>
  public virtual bool GetFloatNodeUnit(string nodeName, out string nodeUnit) {
    IntPtr refnodeUnit;
    bool ret = CameraSuitePINVOKE.velbetro_INodeTree_GetFloatNodeUnit(m_h, nodeName, out refnodeUnit);
    nodeUnit = Marshal.PtrToStringAnsi(refnodeUnit);
    return ret;
  }

  public virtual bool GetFloatNodeRepresentation(string nodeName, out REPRESENTATION nodeRepresentation) {
    uint tempRepr;
    bool ret = CameraSuitePINVOKE.velbetro_INodeTree_GetFloatNodeRepresentation(m_h, nodeName, out tempRepr);
    nodeRepresentation = (REPRESENTATION)tempRepr;
    return ret;
  }

  /// <summary>
  /// On success, count pointers to ANSI strings are read from p_list, for example at offsets 0, 8
  /// and 16 for count 3 in a 64-bit process. On failure p_list is never read and nodeValuesList is
  /// null.
  /// </summary>
  public virtual bool GetEnumNodeValuesList(string nodeName, out string[] nodeValuesList) {
    IntPtr p_list;
    uint count;
    bool ret = CameraSuitePINVOKE.velbetro_INodeTree_GetEnumNodeValuesList(m_h, nodeName, out p_list, out count);
    if (ret) {
      nodeValuesList = new string[count];
      for (int i = 0; i < count; i++) {
        IntPtr temp = Marshal.ReadIntPtr(p_list, i*IntPtr.Size);
        nodeValuesList[i] = Marshal.PtrToStringAnsi(temp);
      }
    }
    else {
      nodeValuesList = null;
    }
    return ret;
  }

  /// <summary>
  /// Unlike GetEnumNodeValuesList, the array is sized from count and filled whether or not the call
  /// succeeded, so the caller gets an array, possibly empty, even when false is returned.
  /// </summary>
  public virtual bool GetEnumNodeEntriesList(string nodeName, out INode[] entriesList) {
    IntPtr p_list;
    uint count;
    bool ret = CameraSuitePINVOKE.velbetro_INodeTree_GetEnumNodeEntriesList(m_h, nodeName, out p_list, out count);
    entriesList = new INode[count];
    for (int i = 0; i < count; i++) {
      IntPtr temp = Marshal.ReadIntPtr(p_list, i*IntPtr.Size);
      entriesList[i] = new INode(temp);
    }
    return ret;
  }

  /// <summary>
  /// Uses the same pointer-to-string conversion as GetFloatNodeUnit.
  /// </summary>
  public virtual bool GetStringNodeValue(string nodeName, out string nodeValue) {
    IntPtr refnodeValue;
    bool ret = CameraSuitePINVOKE.velbetro_INodeTree_GetStringNodeValue(m_h, nodeName, out refnodeValue);
    nodeValue = Marshal.PtrToStringAnsi(refnodeValue);
    return ret;
  }

  public virtual bool SetStringNodeValue(string nodeName, string nodeValue) {
    return CameraSuitePINVOKE.velbetro_INodeTree_SetStringNodeValue(m_h, nodeName, nodeValue);
  }

  public virtual bool GetStringNodeMaxLength(string nodeName, out long maxLength) {
    return CameraSuitePINVOKE.velbetro_INodeTree_GetStringNodeMaxLength(m_h, nodeName, out maxLength);
  }

  public virtual bool GetBooleanNodeValue(string nodeName, out bool nodeValue) {
    return CameraSuitePINVOKE.velbetro_INodeTree_GetBooleanNodeValue(m_h, nodeName, out nodeValue);
  }

  public virtual bool SetBooleanNodeValue(string nodeName, bool nodeValue) {
    return CameraSuitePINVOKE.velbetro_INodeTree_SetBooleanNodeValue(m_h, nodeName, nodeValue);
  }

  /// <summary>
  /// Starting a command and checking completion are separate calls. CommandNodeIsDone reports
  /// completion through isDone, while its bool result is the native call's own success flag.
  /// </summary>
  public virtual bool CommandNodeExecute(string nodeName) {
    return CameraSuitePINVOKE.velbetro_INodeTree_CommandNodeExecute(m_h, nodeName);
  }

  public virtual bool CommandNodeIsDone(string nodeName, out bool isDone) {
    return CameraSuitePINVOKE.velbetro_INodeTree_CommandNodeIsDone(m_h, nodeName, out isDone);
  }

}

}
