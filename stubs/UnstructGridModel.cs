// Stand-in for the UnstructGrid component's model class, which this project does not have: named
// parts with element counts, kept in the native stand-in stubs/rep.cpp.
namespace Ixrivex.SelvaVan.UnstructGrid {

using System;
using System.Runtime.InteropServices;
using Ixrivex.SelvaVan.Report;

public class UnstructGridModel : IDisposable {
  private HandleRef swigCPtr;

  [DllImport("rep")] static extern IntPtr new_UnstructGridModel();
  [DllImport("rep")] static extern void delete_UnstructGridModel(HandleRef jarg1);
  [DllImport("rep")] static extern void UnstructGridModel_addPart(HandleRef jarg1, HandleRef jarg2, uint jarg3);

  public UnstructGridModel() {
    swigCPtr = new HandleRef(this, new_UnstructGridModel());
  }

  public static HandleRef getCPtr(UnstructGridModel obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  public void Dispose() {
    if (swigCPtr.Handle != IntPtr.Zero) delete_UnstructGridModel(swigCPtr);
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  public void addPart(Str name, UInt32 elementCount) {
    UnstructGridModel_addPart(swigCPtr, Str.getCPtr(name), elementCount);
  }
}

}
