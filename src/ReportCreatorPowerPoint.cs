/*
 * Wraps a native PowerPoint report creator made from a repository and a template file. The setters
 * for reference repository, snapshot indices, VTFx embedding and 3D plugin use act on the same
 * native handle that generate and validate use. summarize is static and needs no instance. Each
 * call checks for an exception left pending by native code and throws it before returning. The
 * wrapper deletes the native object on Dispose or finalization only while it owns it.
 */
namespace Ixrivex.SelvaVan.Report {

using System;
using System.Runtime.InteropServices;

public class ReportCreatorPowerPoint : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public ReportCreatorPowerPoint(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, which reaches native code as a null pointer.
  /// </summary>
  public static HandleRef getCPtr(ReportCreatorPowerPoint obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ReportCreatorPowerPoint() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      // Once this reset has run, the handle is zero, and later instance calls pass that zero
      // handle to native code.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          repPINVOKE.delete_ReportCreatorPowerPoint(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// Chains to the pointer constructor with ownership true, so this wrapper deletes the native
  /// creator when disposed. A pending native exception is thrown only after that chained
  /// constructor has stored the pointer.
  /// </summary>
  public ReportCreatorPowerPoint(Repository repository, Str templateFile) : this(repPINVOKE.new_ReportCreatorPowerPoint(Repository.getCPtr(repository), Str.getCPtr(templateFile)), true) {
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool generate(Str reportFile) {
    bool ret = repPINVOKE.ReportCreatorPowerPoint_generate(swigCPtr, Str.getCPtr(reportFile));
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool validate(Str summary) {
    bool ret = repPINVOKE.ReportCreatorPowerPoint_validate(swigCPtr, Str.getCPtr(summary));
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static bool summarize(Str templateFile, Str summary) {
    bool ret = repPINVOKE.ReportCreatorPowerPoint_summarize(Str.getCPtr(templateFile), Str.getCPtr(summary));
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setReferenceRepository(Repository repository) {
    repPINVOKE.ReportCreatorPowerPoint_setReferenceRepository(swigCPtr, Repository.getCPtr(repository));
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }

  public void setGenericSnapshotIndices(UIntArr indices) {
    repPINVOKE.ReportCreatorPowerPoint_setGenericSnapshotIndices(swigCPtr, UIntArr.getCPtr(indices));
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }

  public void setEmbedVTFx(bool embed) {
    repPINVOKE.ReportCreatorPowerPoint_setEmbedVTFx(swigCPtr, embed);
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }

  public void setUse3dPlugin(bool use) {
    repPINVOKE.ReportCreatorPowerPoint_setUse3dPlugin(swigCPtr, use);
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
