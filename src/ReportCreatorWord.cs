/*
 * Wraps a native Word report creator made from a repository and a template file. The instance
 * methods (generate, validate and the setters for reference repository, snapshot indices, VTFx
 * embedding and 3D plugin use) all send this object's native handle, so settings and generation
 * share one native object. summarize is static and needs no instance. Each native call is checked
 * for a pending native exception, which is rethrown before returning.
 */
namespace Ixrivex.SelvaVan.Report {

using System;
using System.Runtime.InteropServices;

public class ReportCreatorWord : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps an existing native pointer. With cMemoryOwn false, Dispose leaves the native object
  /// alone, because only an owner deletes it.
  /// </summary>
  public ReportCreatorWord(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(ReportCreatorWord obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ReportCreatorWord() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        // Ownership is cleared before the native delete, so any later pass skips it. The handle
        // reset below happens even for a wrapper that does not own its object.
        if (swigCMemOwn) {
          swigCMemOwn = false;
          repPINVOKE.delete_ReportCreatorWord(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// Chains to the pointer constructor with ownership true. Any exception the native constructor
  /// left pending is thrown afterwards.
  /// </summary>
  public ReportCreatorWord(Repository repository, Str templateFile) : this(repPINVOKE.new_ReportCreatorWord(Repository.getCPtr(repository), Str.getCPtr(templateFile)), true) {
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool generate(Str reportFile) {
    bool ret = repPINVOKE.ReportCreatorWord_generate(swigCPtr, Str.getCPtr(reportFile));
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool validate(Str summary) {
    bool ret = repPINVOKE.ReportCreatorWord_validate(swigCPtr, Str.getCPtr(summary));
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static bool summarize(Str templateFile, Str summary) {
    bool ret = repPINVOKE.ReportCreatorWord_summarize(Str.getCPtr(templateFile), Str.getCPtr(summary));
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setReferenceRepository(Repository repository) {
    repPINVOKE.ReportCreatorWord_setReferenceRepository(swigCPtr, Repository.getCPtr(repository));
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }

  public void setGenericSnapshotIndices(UIntArr indices) {
    repPINVOKE.ReportCreatorWord_setGenericSnapshotIndices(swigCPtr, UIntArr.getCPtr(indices));
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }

  public void setEmbedVTFx(bool embed) {
    repPINVOKE.ReportCreatorWord_setEmbedVTFx(swigCPtr, embed);
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }

  public void setUse3dPlugin(bool use) {
    repPINVOKE.ReportCreatorWord_setUse3dPlugin(swigCPtr, use);
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
