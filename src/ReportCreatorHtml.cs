/*
 * Wraps a native HTML report creator built from a repository and a template file. The wrapper owns
 * that native object and deletes it on Dispose or finalization. The instance setters and generate
 * all pass the same native handle, so values set through the setters act on the object that
 * generate runs on. The static summarize needs no instance. Any exception the native side leaves
 * pending during a call is rethrown in C# after that call returns.
 */
namespace Ixrivex.SelvaVan.Report {

using System;
using System.Runtime.InteropServices;

public class ReportCreatorHtml : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  public ReportCreatorHtml(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  public static HandleRef getCPtr(ReportCreatorHtml obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~ReportCreatorHtml() {
    Dispose(false);
  }

  public void Dispose() {
    Dispose(true);
    GC.SuppressFinalize(this);
  }

  protected virtual void Dispose(bool disposing) {
    // The lock serializes concurrent Dispose calls. Ownership is cleared before the native delete,
    // so a later pass skips the delete.
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          repPINVOKE.delete_ReportCreatorHtml(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
    }
  }

  /// <summary>
  /// Chains to the pointer constructor with ownership true. If the native constructor left an
  /// exception pending, it is thrown here, after the wrapper already holds the pointer.
  /// </summary>
  public ReportCreatorHtml(Repository repository, Str templateFile) : this(repPINVOKE.new_ReportCreatorHtml(Repository.getCPtr(repository), Str.getCPtr(templateFile)), true) {
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool generate(Str reportFile) {
    bool ret = repPINVOKE.ReportCreatorHtml_generate(swigCPtr, Str.getCPtr(reportFile));
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool validate(Str summary) {
    bool ret = repPINVOKE.ReportCreatorHtml_validate(swigCPtr, Str.getCPtr(summary));
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static bool summarize(Str templateFile, Str summary) {
    bool ret = repPINVOKE.ReportCreatorHtml_summarize(Str.getCPtr(templateFile), Str.getCPtr(summary));
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public void setReferenceRepository(Repository repository) {
    repPINVOKE.ReportCreatorHtml_setReferenceRepository(swigCPtr, Repository.getCPtr(repository));
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }

  public void setGenericSnapshotIndices(UIntArr indices) {
    repPINVOKE.ReportCreatorHtml_setGenericSnapshotIndices(swigCPtr, UIntArr.getCPtr(indices));
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }

  public void setUse3dPlugin(bool use) {
    repPINVOKE.ReportCreatorHtml_setUse3dPlugin(swigCPtr, use);
    if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
  }

}

}
