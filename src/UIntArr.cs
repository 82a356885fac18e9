/*
 * Wraps a native list of unsigned integers, filled one add at a time and passed to
 * setGenericSnapshotIndices. In the tests, adding 2 then 0 lists the Model snapshot before
 * Picture, and an index of 3 in a three-snapshot repository fails validation.
 */
namespace Ixrivex.SelvaVan.Report {

using System;
using System.Runtime.InteropServices;

public class UIntArr : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public UIntArr(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(UIntArr obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~UIntArr() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          repPINVOKE.delete_UIntArr(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public UIntArr() : this(repPINVOKE.new_UIntArr(), true) {
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Values keep the order of the add calls, and that order decides the order of the generic
  /// snapshots.
  /// </summary>
  public void add(UInt32 value) {
    repPINVOKE.UIntArr_add(swigCPtr, value);
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }
}

}
