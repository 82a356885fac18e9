/*
 * Wraps a native image created from a width, a height and RGBA bytes; the wrapper owns what it
 * creates. The pointer constructor instead wraps a handle made elsewhere, with or without
 * ownership.
 */
namespace Ixrivex.SelvaVan.Report {

using System;
using System.Runtime.InteropServices;

public class Image : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public Image(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(Image obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~Image() {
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
          repPINVOKE.delete_Image(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// Program passes width*height*4 bytes, one RGBA quadruple per pixel, for example 96*64*4 =
  /// 24576.
  /// </summary>
  public Image(UInt32 width, UInt32 height, byte[] rgbaData) : this(repPINVOKE.new_Image(width, height, rgbaData), true) {
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }
}

}
