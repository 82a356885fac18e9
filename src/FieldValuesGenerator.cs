/*
 * Wraps a native object by pointer and offers one static call that asks native code for the field
 * values of an unstructured grid model, returned as a string-to-string map. An instance frees its
 * native memory on Dispose only when it owns it.
 */
namespace Ixrivex.SelvaVan.Report {

using System;
using System.Runtime.InteropServices;

public class FieldValuesGenerator : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public FieldValuesGenerator(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(FieldValuesGenerator obj) {
    // A null wrapper becomes a zero handle, so native code receives a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~FieldValuesGenerator() {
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
          repPINVOKE.delete_FieldValuesGenerator(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }
  
  public static StrStrMap getFieldValuesFromModel(Ixrivex.SelvaVan.UnstructGrid.UnstructGridModel model) {
    // The map wrapper is created as owner, so disposing it frees the native map.
    StrStrMap ret = new StrStrMap(repPINVOKE.FieldValuesGenerator_getFieldValuesFromModel(Ixrivex.SelvaVan.UnstructGrid.UnstructGridModel.getCPtr(model)), true);
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }
}

}
