namespace velbetro {
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Wrapper over one feature node. Its getters forward to the native node through m_h.
/// </summary>
public class INode : CHandleClassBase {

  public INode(IntPtr h) : base(h) {
  }

  public virtual ACCESS_MODE GetAccessMode() {
    // The cast does not check the range, so an unknown native value passes through as an
    // undeclared ACCESS_MODE.
    return (ACCESS_MODE)CameraSuitePINVOKE.velbetro_INode_GetAccessMode(m_h);
  }

  public virtual bool IsWritable() {
    ACCESS_MODE AM = this.GetAccessMode();
    // Only WO and RW count as writable. NI, NA, RO and UNDEF all give false.
    return ((ACCESS_MODE.WO == AM) || (ACCESS_MODE.RW == AM));
  }

  public virtual bool IsReadable() {
    ACCESS_MODE AM = this.GetAccessMode();
    // Only RO and RW count as readable. A write-only node reports false here.
    return ((ACCESS_MODE.RO == AM) || (ACCESS_MODE.RW == AM));
  }

  /// <summary>
  /// Returns 'false' if access mode is 'NI'.
  /// </summary>
  public virtual bool IsImplemented() {
    ACCESS_MODE AM = this.GetAccessMode();
    return ( (ACCESS_MODE.NI != AM) );
  }

  public virtual bool IsAvailable() {
    ACCESS_MODE AM = this.GetAccessMode();
    // False for both NA and NI. A node can therefore be implemented but not available.
    return ( (ACCESS_MODE.NA != AM) && (ACCESS_MODE.NI != AM) );
  }

  public virtual string GetName() {
    return this.GetName(false);
  }

  public virtual string GetName(bool fullQualified) {
    IntPtr strPtr = CameraSuitePINVOKE.velbetro_INode_GetName(m_h, fullQualified);
    // Marshal.PtrToStringAnsi returns null for a zero pointer. The native string is copied, not
    // owned.
    return Marshal.PtrToStringAnsi(strPtr);
  }

  public virtual NAMESPACE GetNameSpace() {
    return (NAMESPACE)CameraSuitePINVOKE.velbetro_INode_GetNameSpace(m_h);
  }

  public virtual VISIBILITY GetVisibility() {
    return (VISIBILITY)CameraSuitePINVOKE.velbetro_INode_GetVisibility(m_h);
  }

  public virtual void InvalidateNode() {
    CameraSuitePINVOKE.velbetro_INode_InvalidateNode(m_h);
  }

  public virtual bool IsCachable() {
    return CameraSuitePINVOKE.velbetro_INode_IsCachable(m_h);
  }

  public virtual CACHING_MODE GetCachingMode() {
    return (CACHING_MODE)CameraSuitePINVOKE.velbetro_INode_GetCachingMode(m_h);
  }

  public virtual long GetPollingTime() {
    return CameraSuitePINVOKE.velbetro_INode_GetPollingTime(m_h);
  }

  public virtual string GetToolTip() {
    return Marshal.PtrToStringAnsi(CameraSuitePINVOKE.velbetro_INode_GetToolTip(m_h));
  }

  public virtual string GetDescription() {
    return Marshal.PtrToStringAnsi(CameraSuitePINVOKE.velbetro_INode_GetDescription(m_h));
  }

  public virtual string GetDisplayName() {
    return Marshal.PtrToStringAnsi(CameraSuitePINVOKE.velbetro_INode_GetDisplayName(m_h));
  }

  public virtual string GetEventID() {
    return Marshal.PtrToStringAnsi(CameraSuitePINVOKE.velbetro_INode_GetEventID(m_h));
  }

  public virtual bool IsStreamable() {
    return CameraSuitePINVOKE.velbetro_INode_IsStreamable(m_h);
  }

  /// <summary>
  /// Unlike the feature list methods, this yields null, not an empty array, when the count is zero.
  /// </summary>
  public virtual void GetPropertyNames(out string[] propertyNames) {
    IntPtr p_list;
    uint count;
    CameraSuitePINVOKE.velbetro_INode_GetPropertyNames(m_h, out p_list, out count);
    if (count > 0) {
      propertyNames = new string[count];
      for (int i = 0; i < count; i++) {
        // The native list is an array of char pointers, read at stride IntPtr.Size.
        IntPtr temp = Marshal.ReadIntPtr(p_list, i*IntPtr.Size);
        propertyNames[i] = Marshal.PtrToStringAnsi(temp);
      }
    }
    else {
      propertyNames = null;
    }
  }

  public virtual bool GetProperty(string propertyName, out string valueStr, out string attributeStr) {
    IntPtr refvalueStr;
    IntPtr refattributeStr;
    bool ret = CameraSuitePINVOKE.velbetro_INode_GetProperty(m_h, propertyName, out refvalueStr, out refattributeStr);
    // Both out strings are converted whatever the result, so they may be null when the call fails.
    valueStr = Marshal.PtrToStringAnsi(refvalueStr);
    attributeStr = Marshal.PtrToStringAnsi(refattributeStr);
    return ret;
  }

  /// <summary>
  /// The enum is passed to native code as its raw uint value.
  /// </summary>
  public virtual void ImposeAccessMode(ACCESS_MODE imposedAccessMode) {
    CameraSuitePINVOKE.velbetro_INode_ImposeAccessMode(m_h, (uint)imposedAccessMode);
  }

  public virtual void ImposeVisibility(VISIBILITY imposedVisibility) {
    CameraSuitePINVOKE.velbetro_INode_ImposeVisibility(m_h, (uint)imposedVisibility);
  }

  /// <summary>
  /// Always wraps the native result, even a zero pointer when there is no alias.
  /// </summary>
  public virtual INode GetAlias() {
    return new INode(CameraSuitePINVOKE.velbetro_INode_GetAlias(m_h));
  }

  public virtual NODE_TYPES GetNodeType() {
    return (NODE_TYPES)CameraSuitePINVOKE.velbetro_INode_GetNodeType(m_h);
  }

  public virtual void GetSubFeatures(out INode[] featureList) {
    IntPtr p_list;
    uint count;
    CameraSuitePINVOKE.velbetro_INode_GetSubFeatures(m_h, out p_list, out count);
    // Always allocates the array, so a zero count gives an empty array rather than null.
    featureList = new INode[count];
    for (int i = 0; i < count; i++) {
      IntPtr temp = Marshal.ReadIntPtr(p_list, i*IntPtr.Size);
      featureList[i] = new INode(temp);
    }
  }

  public virtual bool IsSelector() {
    return CameraSuitePINVOKE.velbetro_INode_IsSelector(m_h);
  }

  public virtual void GetSelectedFeatures(out INode[] featureList) {
    IntPtr p_list;
    uint count;
    CameraSuitePINVOKE.velbetro_INode_GetSelectedFeatures(m_h, out p_list, out count);
    featureList = new INode[count];
    for (int i = 0; i < count; i++) {
      IntPtr temp = Marshal.ReadIntPtr(p_list, i*IntPtr.Size);
      featureList[i] = new INode(temp);
    }
  }

  public virtual void GetSelectingFeatures(out INode[] featureList) {
    IntPtr p_list;
    uint count;
    CameraSuitePINVOKE.velbetro_INode_GetSelectingFeatures(m_h, out p_list, out count);
    featureList = new INode[count];
    for (int i = 0; i < count; i++) {
      IntPtr temp = Marshal.ReadIntPtr(p_list, i*IntPtr.Size);
      featureList[i] = new INode(temp);
    }
  }

  // Returns the integer value contained in an integer node or its first referring node.
  public virtual bool GetIntegerNodeValue(out long nodeValue) {
    return CameraSuitePINVOKE.velbetro_INode_GetIntegerNodeValue(m_h, out nodeValue);
  }

  // Only valid for an integer node.
  public virtual bool SetIntegerNodeValue(long nodeValue) {
    return CameraSuitePINVOKE.velbetro_INode_SetIntegerNodeValue(m_h, nodeValue);
  }

  // Returns the minimum integer value from an integer node or its first referring node.
  public virtual bool GetIntegerNodeMin(out long nodeMinValue) {
    return CameraSuitePINVOKE.velbetro_INode_GetIntegerNodeMin(m_h, out nodeMinValue);
  }

  // Returns the maximum integer value from an integer node or its first referring node.
  public virtual bool GetIntegerNodeMax(out long nodeMaxValue) {
    return CameraSuitePINVOKE.velbetro_INode_GetIntegerNodeMax(m_h, out nodeMaxValue);
  }

  // Returns the integer node increment from an integer node or its first referring node.
  public virtual bool GetIntegerNodeIncrement(out long nodeIncrement) {
    return CameraSuitePINVOKE.velbetro_INode_GetIntegerNodeIncrement(m_h, out nodeIncrement);
  }

  /// <summary>
  /// The out value is assigned even when the call fails, so read it only when the result is true.
  /// </summary>
  public virtual bool GetIntegerNodeRepresentation(out REPRESENTATION nodeRepresentation) {
    uint tempRepr;
    bool ret = CameraSuitePINVOKE.velbetro_INode_GetIntegerNodeRepresentation(m_h, out tempRepr);
    nodeRepresentation = (REPRESENTATION)tempRepr;
    return ret;
  }

  // Returns the float value contained in a float node or its first referring node.
  public virtual bool GetFloatNodeValue(out double nodeValue) {
    return CameraSuitePINVOKE.velbetro_INode_GetFloatNodeValue(m_h, out nodeValue);
  }

  // Only valid for a float node.
  public virtual bool SetFloatNodeValue(double nodeValue) {
    return CameraSuitePINVOKE.velbetro_INode_SetFloatNodeValue(m_h, nodeValue);
  }

  // Returns the minimum float value from a float node or its first referring node.
  public virtual bool GetFloatNodeMin(out double nodeMinValue) {
    return CameraSuitePINVOKE.velbetro_INode_GetFloatNodeMin(m_h, out nodeMinValue);
  }

  // Returns the maximum float value from a float node or its first referring node.
  public virtual bool GetFloatNodeMax(out double nodeMaxValue) {
    return CameraSuitePINVOKE.velbetro_INode_GetFloatNodeMax(m_h, out nodeMaxValue);
  }

  // Returns the float node increment from an float node or its first referring node.
  public virtual bool GetFloatNodeIncrement(out double nodeIncrement) {
    return CameraSuitePINVOKE.velbetro_INode_GetFloatNodeIncrement(m_h, out nodeIncrement);
  }

  // Returns the unit string of a float node or its first referring node.
  public virtual bool GetFloatNodeUnit(out string nodeUnit) {
    IntPtr refnodeUnit;
    bool ret = CameraSuitePINVOKE.velbetro_INode_GetFloatNodeUnit(m_h, out refnodeUnit);
    nodeUnit = Marshal.PtrToStringAnsi(refnodeUnit);
    return ret;
  }

  public virtual bool GetFloatNodeRepresentation(out REPRESENTATION nodeRepresentation) {
    uint tempRepr;
    bool ret = CameraSuitePINVOKE.velbetro_INode_GetFloatNodeRepresentation(m_h, out tempRepr);
    nodeRepresentation = (REPRESENTATION)tempRepr;
    return ret;
  }

  public virtual bool GetEnumNodeValuesList(out string[] nodeValuesList) {
    IntPtr p_list;
    uint count;
    bool ret = CameraSuitePINVOKE.velbetro_INode_GetEnumNodeValuesList(m_h, out p_list, out count);
    // On failure the list is null. On success with a zero count it is an empty array.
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

  public virtual bool GetEnumNodeEntriesList(out INode[] entriesList) {
    IntPtr p_list;
    uint count;
    bool ret = CameraSuitePINVOKE.velbetro_INode_GetEnumNodeEntriesList(m_h, out p_list, out count);
    // The array is sized from count whether or not the call succeeded.
    entriesList = new INode[count];
    for (int i = 0; i < count; i++) {
      IntPtr temp = Marshal.ReadIntPtr(p_list, i*IntPtr.Size);
      entriesList[i] = new INode(temp);
    }
    return ret;
  }

  public virtual bool GetStringNodeValue(out string nodeValue) {
    IntPtr refnodeValue;
    bool ret = CameraSuitePINVOKE.velbetro_INode_GetStringNodeValue(m_h, out refnodeValue);
    nodeValue = Marshal.PtrToStringAnsi(refnodeValue);
    return ret;
  }

  // Only valid for a string node.
  public virtual bool SetStringNodeValue(string nodeValue) {
    return CameraSuitePINVOKE.velbetro_INode_SetStringNodeValue(m_h, nodeValue);
  }

  public virtual bool GetStringNodeMaxLength(out long maxLength) {
    return CameraSuitePINVOKE.velbetro_INode_GetStringNodeMaxLength(m_h, out maxLength);
  }

  public virtual bool GetBooleanNodeValue(out bool nodeValue) {
    return CameraSuitePINVOKE.velbetro_INode_GetBooleanNodeValue(m_h, out nodeValue);
  }

  // Only valid for a boolean node.
  public virtual bool SetBooleanNodeValue(bool nodeValue) {
    return CameraSuitePINVOKE.velbetro_INode_SetBooleanNodeValue(m_h, nodeValue);
  }

  public virtual bool CommandNodeExecute() {
    return CameraSuitePINVOKE.velbetro_INode_CommandNodeExecute(m_h);
  }

  /// <summary>
  /// The return value reports whether the query worked. isDone reports whether the command has
  /// completed.
  /// </summary>
  public virtual bool CommandNodeIsDone(out bool isDone) {
    return CameraSuitePINVOKE.velbetro_INode_CommandNodeIsDone(m_h, out isDone);
  }

  // Writes the number of bytes from the buffer bufferPtr to the register.
  // Only valid for a register node.
  public virtual bool SetRegisterNodeValue(byte[] bufferPtr, ulong length) {
    return CameraSuitePINVOKE.velbetro_INode_SetRegisterNodeValue(m_h, bufferPtr, length);
  }

  // Copies the number length of bytes from the register to the supplied buffer bufferPtr.
  // Only valid for a register node.
  public virtual bool GetRegisterNodeValue(byte[] bufferPtr, ulong length) {
    return CameraSuitePINVOKE.velbetro_INode_GetRegisterNodeValue(m_h, bufferPtr, length);
  }

  // Retrieves the length of the given register.
  // Only valid for a register node.
  public virtual bool GetRegisterNodeLength(out ulong regLength) {
    return CameraSuitePINVOKE.velbetro_INode_GetRegisterNodeLength(m_h, out regLength);
  }

  // Retrieves the address of the given register.
  // Only valid for a register node.
  public virtual bool GetRegisterNodeAddress(out ulong regAddress) {
    return CameraSuitePINVOKE.velbetro_INode_GetRegisterNodeAddress(m_h, out regAddress);
  }

}

}
