// Stand-in for the one class of the UnstructGrid component that this library uses: a model made
// of named parts, each with an element count. The real component is not part of this project;
// this class keeps its parts in the native stand-in stubs/rep.cpp.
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

  ~UnstructGridModel() {
    Dispose();
  }

  public void Dispose() {
    lock(this) {
      if (swigCPtr.Handle != IntPtr.Zero) {
        delete_UnstructGridModel(swigCPtr);
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
    GC.SuppressFinalize(this);
  }

  public void addPart(Str name, UInt32 elementCount) {
    UnstructGridModel_addPart(swigCPtr, Str.getCPtr(name), elementCount);
  }
}

}
