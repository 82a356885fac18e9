/*
 * Wraps a native map from text keys to text values, filled through setValue and read back through
 * value. The tests get one from FieldValuesGenerator and attach it to snapshots, whose
 * descriptions then resolve {Key} placeholders from it.
 */
namespace Ixrivex.SelvaVan.Report {

using System;
using System.Runtime.InteropServices;

public class StrStrMap : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public StrStrMap(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(StrStrMap obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~StrStrMap() {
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
          repPINVOKE.delete_StrStrMap(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public StrStrMap() : this(repPINVOKE.new_StrStrMap(), true) {
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }

  public void setValue(Str key, Str val) {
    // getCPtr turns a null key or value into a zero handle before the call; any native complaint
    // comes back through the pending exception.
    repPINVOKE.StrStrMap_setValue(swigCPtr, Str.getCPtr(key), Str.getCPtr(val));
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Returns an owned copy of the value, or null when the key is absent.
  /// </summary>
  public Str value(Str key) {
    IntPtr cPtr = repPINVOKE.StrStrMap_value(swigCPtr, Str.getCPtr(key));
    // Passing true as the ownership flag makes this wrapper's Dispose delete the native copy. In
    // the tests, looking up "Other" in a model's field values takes the null branch.
    Str ret = (cPtr == IntPtr.Zero) ? null : new Str(cPtr, true);
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}

}
