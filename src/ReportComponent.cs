/*
 * Holds a native object handle and offers static calls that initialize the native report module
 * from an Instance, report whether that has happened, and return its version as a number and as a
 * string. Each native call is followed by a check that rethrows, as a C# exception, any exception
 * the native side left pending, before any result is returned.
 */
namespace Ixrivex.SelvaVan.Report {

using System;
using System.Runtime.InteropServices;

public class ReportComponent : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public ReportComponent(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(ReportComponent obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ReportComponent() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      // The handle is reset below after the first pass, so repeated Dispose calls, or the
      // finalizer running after an explicit Dispose, do nothing.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          repPINVOKE.delete_ReportComponent(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }
  
  public static bool initialize(Instance instance) {
    bool ret = repPINVOKE.ReportComponent_initialize(Instance.getCPtr(instance));
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static bool isInitialized() {
    bool ret = repPINVOKE.ReportComponent_isInitialized();
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static uint version() {
    uint ret = repPINVOKE.ReportComponent_version();
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static Str versionString() {
    // The returned string wrapper is created as owner of its native memory.
    Str ret = new Str(repPINVOKE.ReportComponent_versionString(), true);
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
