/*
 * Declares the native entry points that the report wrappers call, all from the library named rep,
 * and the per-thread channel for native argument errors. Rather than throwing across the boundary,
 * registered callbacks store an exception in SWIGPendingException; each wrapper checks Pending
 * after its call and throws what Retrieve returns. Handles travel as HandleRef, which keeps the
 * wrapper from being collected until the call returns. new_ functions return raw pointers that the
 * wrappers own, and delete_ functions free them.
 */
namespace Ixrivex.SelvaVan.Report {

using System;
using System.Runtime.InteropServices;

internal class repPINVOKE {

  /// <summary>
  /// Holds at most one exception per thread, so a second Set before Retrieve replaces the first.
  /// </summary>
  public class SWIGPendingException {
    /// <summary>
    /// ThreadStatic gives every thread its own slot, starting null, so an error raised during a
    /// native call is thrown only by the wrapper call on that same thread.
    /// </summary>
    [ThreadStatic]
    private static Exception pendingException;

    public static bool Pending => pendingException != null;

    public static void Set(Exception e) => pendingException = e;

    /// <summary>
    /// Clearing the slot while handing back the exception makes the next Pending check on this
    /// thread start false.
    /// </summary>
    public static Exception Retrieve() {
      Exception e = pendingException;
      pendingException = null;
      return e;
    }
  }

  protected class SWIGExceptionHelper {
    /// <summary>
    /// The callback takes the message first and then the parameter name; the exception constructors
    /// below take them in the opposite order.
    /// </summary>
    public delegate void ExceptionArgumentDelegate(string message, string paramName);

    /// <summary>
    /// Static fields keep both delegates reachable for as long as native code may call them, since
    /// collecting one after registration would leave native code calling a freed thunk.
    /// </summary>
    static ExceptionArgumentDelegate argumentNullDelegate =
      (message, paramName) => SWIGPendingException.Set(new ArgumentNullException(paramName, message));
    static ExceptionArgumentDelegate argumentOutOfRangeDelegate =
      (message, paramName) => SWIGPendingException.Set(new ArgumentOutOfRangeException(paramName, message));

    [DllImport("rep")]
    public static extern void SWIGRegisterExceptionArgumentCallbacks_rep(ExceptionArgumentDelegate jarg1, ExceptionArgumentDelegate jarg2);

    /// <summary>
    /// Runs once, before the helper's first use, and passes the null callback first and the
    /// out-of-range callback second, matching the native function's parameter positions.
    /// </summary>
    static SWIGExceptionHelper() {
      SWIGRegisterExceptionArgumentCallbacks_rep(argumentNullDelegate, argumentOutOfRangeDelegate);
    }
  }

  /// <summary>
  /// Creating this instance while repPINVOKE initializes forces the helper's static constructor to
  /// run, so the callbacks are registered before the first native call made through this class.
  /// </summary>
  protected static SWIGExceptionHelper swigExceptionHelper = new SWIGExceptionHelper();

  /// <summary>
  /// An explicit static constructor, even an empty one, makes type initialization run exactly at
  /// the first use of any static member, which includes the first native call.
  /// </summary>
  static repPINVOKE() {
  }

  /// <summary>
  /// The wrappers call each delete_ function at most once, from Dispose, and only after clearing
  /// their owner flag.
  /// </summary>
  [DllImport("rep")] public static extern void delete_RefCountedObject(HandleRef jarg1);
  [DllImport("rep")] public static extern void RefCountedObject_addRef(HandleRef jarg1);

  /// <summary>
  /// The text goes out as a zero-terminated UTF-8 buffer that lives only for the call, so é crosses
  /// as two bytes.
  /// </summary>
  [DllImport("rep")] public static extern IntPtr new_Str([MarshalAs(UnmanagedType.LPUTF8Str)] string jarg1);
  [DllImport("rep")] public static extern IntPtr Str_ToString(HandleRef jarg1);
  [DllImport("rep")] public static extern void delete_Str(HandleRef jarg1);

  [DllImport("rep")] public static extern IntPtr new_StrStrMap();
  [DllImport("rep")] public static extern void StrStrMap_setValue(HandleRef jarg1, HandleRef jarg2, HandleRef jarg3);
  /// <summary>
  /// Returns zero for an absent key, which StrStrMap.value turns into null.
  /// </summary>
  [DllImport("rep")] public static extern IntPtr StrStrMap_value(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern void delete_StrStrMap(HandleRef jarg1);

  [DllImport("rep")] public static extern IntPtr new_UIntArr();
  [DllImport("rep")] public static extern void UIntArr_add(HandleRef jarg1, uint jarg2);
  [DllImport("rep")] public static extern void delete_UIntArr(HandleRef jarg1);

  /// <summary>
  /// The byte array is pinned and passed as a pointer to its first element for the duration of the
  /// call.
  /// </summary>
  [DllImport("rep")] public static extern IntPtr new_Image(uint jarg1, uint jarg2, byte[] jarg3);
  [DllImport("rep")] public static extern void delete_Image(HandleRef jarg1);
  [DllImport("rep")] public static extern void delete_VTFxMemoryFile(HandleRef jarg1);
  [DllImport("rep")] public static extern IntPtr new_Instance();
  [DllImport("rep")] public static extern void delete_Instance(HandleRef jarg1);

  [DllImport("rep")] public static extern void delete_ReportComponent(HandleRef jarg1);
  /// <summary>
  /// The bool return is marshaled as a 4-byte integer by default. The tests expect false for a null
  /// instance and true for a new one, after which isInitialized is true.
  /// </summary>
  [DllImport("rep")] public static extern bool ReportComponent_initialize(HandleRef jarg1);
  [DllImport("rep")] public static extern bool ReportComponent_isInitialized();
  /// <summary>
  /// The version is packed as major from bit 16 up, minor in bits 8 to 15 and patch in bits 0 to 7;
  /// for example 0x010203 reads as 1.2.3, the form versionString must match in the tests.
  /// </summary>
  [DllImport("rep")] public static extern uint ReportComponent_version();
  [DllImport("rep")] public static extern IntPtr ReportComponent_versionString();

  [DllImport("rep")] public static extern void delete_FieldValuesGenerator(HandleRef jarg1);
  /// <summary>
  /// Per the tests, the map holds PartCount, ElementCount as the sum over parts (120 + 30 = 150)
  /// and PartNames joined with ", " in add order. A null model throws ArgumentNullException.
  /// </summary>
  [DllImport("rep")] public static extern IntPtr FieldValuesGenerator_getFieldValuesFromModel(HandleRef jarg1);

  /// <summary>
  /// Turns a derived object's pointer into the pointer for its base type; Snapshot and Table have
  /// the same kind of function.
  /// </summary>
  [DllImport("rep")] public static extern IntPtr Repository_SWIGUpcast(IntPtr jarg1);
  [DllImport("rep")] public static extern IntPtr new_Repository();
  [DllImport("rep")] public static extern void delete_Repository(HandleRef jarg1);
  /// <summary>
  /// Per the tests, a successful load replaces earlier snapshots (1 becomes 3), while a truncated,
  /// foreign or missing file returns false and leaves the contents as they were. Saving to a
  /// missing folder returns false.
  /// </summary>
  [DllImport("rep")] public static extern bool Repository_loadRepository(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern bool Repository_saveRepository(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// The index is zero-based. In the tests, after addSnapshot(null) on three snapshots, index 3
  /// reads as null.
  /// </summary>
  [DllImport("rep")] public static extern IntPtr Repository_snapshot(HandleRef jarg1, uint jarg2);
  [DllImport("rep")] public static extern void Repository_addSnapshot(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// Removal shifts later snapshots down: removing index 0 of Picture, Numbers, Model leaves
  /// Numbers at 0 and a count of 2. The tests still read the name through a wrapper held for a
  /// removed snapshot.
  /// </summary>
  [DllImport("rep")] public static extern bool Repository_removeSnapshot(HandleRef jarg1, uint jarg2);
  [DllImport("rep")] public static extern void Repository_removeAllSnapshots(HandleRef jarg1);
  [DllImport("rep")] public static extern uint Repository_SnapshotCount_get(HandleRef jarg1);

  [DllImport("rep")] public static extern IntPtr Snapshot_SWIGUpcast(IntPtr jarg1);
  /// <summary>
  /// The snapshot type crosses as an int in both directions.
  /// </summary>
  [DllImport("rep")] public static extern IntPtr new_Snapshot(int jarg1);
  [DllImport("rep")] public static extern void delete_Snapshot(HandleRef jarg1);
  /// <summary>
  /// In the tests, "{PartCount} parts {x} {" with PartCount 2 expands to "2 parts {x} {": known
  /// keys are replaced, while unknown keys and an unclosed brace stay as written.
  /// </summary>
  [DllImport("rep")] public static extern IntPtr Snapshot_expandedDescription(HandleRef jarg1);
  /// <summary>
  /// Per the tests, a missing or empty file returns false and keeps any model already set; a
  /// non-empty file returns true.
  /// </summary>
  [DllImport("rep")] public static extern bool Snapshot_setModelVTFxFromFile(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern int Snapshot_Type_get(HandleRef jarg1);
  [DllImport("rep")] public static extern void Snapshot_Name_set(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern IntPtr Snapshot_Name_get(HandleRef jarg1);
  [DllImport("rep")] public static extern void Snapshot_Title_set(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern IntPtr Snapshot_Title_get(HandleRef jarg1);
  [DllImport("rep")] public static extern void Snapshot_Description_set(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern IntPtr Snapshot_Description_get(HandleRef jarg1);
  [DllImport("rep")] public static extern void Snapshot_FieldValues_set(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern IntPtr Snapshot_FieldValues_get(HandleRef jarg1);
  [DllImport("rep")] public static extern void Snapshot_CloudViewerUrl_set(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern IntPtr Snapshot_CloudViewerUrl_get(HandleRef jarg1);
  [DllImport("rep")] public static extern void Snapshot_OriginalModelPath_set(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern IntPtr Snapshot_OriginalModelPath_get(HandleRef jarg1);
  [DllImport("rep")] public static extern void Snapshot_Image_set(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern IntPtr Snapshot_Image_get(HandleRef jarg1);
  [DllImport("rep")] public static extern void Snapshot_ModelVTFx_set(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern IntPtr Snapshot_ModelVTFx_get(HandleRef jarg1);
  /// <summary>
  /// The tests read a snapshot's table after the Table wrapper that was assigned to it has been
  /// disposed.
  /// </summary>
  [DllImport("rep")] public static extern void Snapshot_Table_set(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern IntPtr Snapshot_Table_get(HandleRef jarg1);

  [DllImport("rep")] public static extern IntPtr Table_SWIGUpcast(IntPtr jarg1);
  /// <summary>
  /// The two overloads make a rows-by-columns table or a copy of another table. The tests show the
  /// copy keeping its old values after the source changes, and a null source throwing
  /// ArgumentNullException.
  /// </summary>
  [DllImport("rep")] public static extern IntPtr new_Table__SWIG_0(uint jarg1, uint jarg2);
  [DllImport("rep")] public static extern IntPtr new_Table__SWIG_1(HandleRef jarg1);
  [DllImport("rep")] public static extern void delete_Table(HandleRef jarg1);
  /// <summary>
  /// Indexes are zero-based. Reading row 2 of a 2-row table throws ArgumentOutOfRangeException,
  /// whereas setValue at that row returns false; cells never set read as empty text.
  /// </summary>
  [DllImport("rep")] public static extern IntPtr Table_value(HandleRef jarg1, uint jarg2, uint jarg3);
  [DllImport("rep")] public static extern bool Table_setValue(HandleRef jarg1, uint jarg2, uint jarg3, HandleRef jarg4);
  [DllImport("rep")] public static extern uint Table_RowCount_get(HandleRef jarg1);
  [DllImport("rep")] public static extern uint Table_ColumnCount_get(HandleRef jarg1);
  /// <summary>
  /// The HTML report shows the X axis title as the table caption in the tests.
  /// </summary>
  [DllImport("rep")] public static extern void Table_ChartYAxisTitle_set(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern IntPtr Table_ChartYAxisTitle_get(HandleRef jarg1);
  [DllImport("rep")] public static extern void Table_ChartXAxisTitle_set(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern IntPtr Table_ChartXAxisTitle_get(HandleRef jarg1);

  /// <summary>
  /// All three creators take a repository and a template path and share the same method set. Only
  /// the two package creators also have setEmbedVTFx.
  /// </summary>
  [DllImport("rep")] public static extern IntPtr new_ReportCreatorHtml(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern void delete_ReportCreatorHtml(HandleRef jarg1);
  [DllImport("rep")] public static extern bool ReportCreatorHtml_generate(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// Writes one problem per line into its Str argument, replacing the text there, and returns true
  /// with empty text when there are none.
  /// </summary>
  [DllImport("rep")] public static extern bool ReportCreatorHtml_validate(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// Takes no creator handle, only a template path and an output Str. It lists known placeholders
  /// one per line in template order, skips kinds it does not know such as {{x}}, and returns false
  /// when the template can't be read.
  /// </summary>
  [DllImport("rep")] public static extern bool ReportCreatorHtml_summarize(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// {{reference:Name}} is resolved by snapshot name against this repository.
  /// </summary>
  [DllImport("rep")] public static extern void ReportCreatorHtml_setReferenceRepository(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// Chooses which snapshots {{generic}} shows and in what order; with 2 and 0, Model comes before
  /// Picture and Numbers is left out.
  /// </summary>
  [DllImport("rep")] public static extern void ReportCreatorHtml_setGenericSnapshotIndices(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// With the plugin on, a VTFx snapshot is rendered as an object carrying the model as base64
  /// data. With it off, no VTFx object appears in the tests.
  /// </summary>
  [DllImport("rep")] public static extern void ReportCreatorHtml_setUse3dPlugin(HandleRef jarg1, bool jarg2);

  [DllImport("rep")] public static extern IntPtr new_ReportCreatorWord(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern void delete_ReportCreatorWord(HandleRef jarg1);
  [DllImport("rep")] public static extern bool ReportCreatorWord_generate(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern bool ReportCreatorWord_validate(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern bool ReportCreatorWord_summarize(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern void ReportCreatorWord_setReferenceRepository(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern void ReportCreatorWord_setGenericSnapshotIndices(HandleRef jarg1, HandleRef jarg2);
  /// <summary>
  /// In the tests the package contains a .vtfx entry exactly when this flag is true.
  /// </summary>
  [DllImport("rep")] public static extern void ReportCreatorWord_setEmbedVTFx(HandleRef jarg1, bool jarg2);
  [DllImport("rep")] public static extern void ReportCreatorWord_setUse3dPlugin(HandleRef jarg1, bool jarg2);

  /// <summary>
  /// The tests expect one slide per generic snapshot, placed where the template's generic slide
  /// sits.
  /// </summary>
  [DllImport("rep")] public static extern IntPtr new_ReportCreatorPowerPoint(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern void delete_ReportCreatorPowerPoint(HandleRef jarg1);
  [DllImport("rep")] public static extern bool ReportCreatorPowerPoint_generate(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern bool ReportCreatorPowerPoint_validate(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern bool ReportCreatorPowerPoint_summarize(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern void ReportCreatorPowerPoint_setReferenceRepository(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern void ReportCreatorPowerPoint_setGenericSnapshotIndices(HandleRef jarg1, HandleRef jarg2);
  [DllImport("rep")] public static extern void ReportCreatorPowerPoint_setEmbedVTFx(HandleRef jarg1, bool jarg2);
  [DllImport("rep")] public static extern void ReportCreatorPowerPoint_setUse3dPlugin(HandleRef jarg1, bool jarg2);
}

}
