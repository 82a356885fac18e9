/*
 * Wraps native text. The string constructor sends the text as UTF-8 and owns the result, and
 * ToString decodes the native text as UTF-8, so characters such as é round-trip. getCPtr maps a
 * null Str to a zero handle.
 */
namespace Ixrivex.SelvaVan.Report {

using System;
using System.Runtime.InteropServices;

public class Str : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public Str(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(Str obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Str() {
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
          repPINVOKE.delete_Str(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  public Str(string text) : this(repPINVOKE.new_Str(text), true) {
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }

  public override string ToString() {
    // PtrToStringUTF8 copies the bytes up to the terminating zero into a managed string.
    string ret = Marshal.PtrToStringUTF8(repPINVOKE.Str_ToString(swigCPtr));
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}

}
