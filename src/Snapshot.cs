/*
 * Wraps a native report snapshot: an item of one type, with text metadata, a string-to-string
 * field map, and content held as an image, a VTFx model or a table. Each getter asks the native
 * side again and wraps the pointer it gets back. Each setter passes the value's pointer down, so
 * no property value is cached in managed fields. After each native call, a pending native
 * exception is rethrown as a managed one. Ownership differs by member: the string and map getters
 * return owning wrappers, while Image, ModelVTFx and Table are wrapped with ownership set to
 * false.
 */
namespace Ixrivex.SelvaVan.Report
{
    using Ixrivex.SelvaVan.UnstructGrid;
    using System;
    using System.Runtime.InteropServices;

    public class Snapshot : RefCountedObject
    {
        /// <summary>
        /// Pointer to the snapshot object itself; the base class holds the upcast pointer.
        /// </summary>
        private HandleRef swigCPtr;

        public Snapshot(IntPtr cPtr, bool cMemoryOwn) : base(repPINVOKE.Snapshot_SWIGUpcast(cPtr), cMemoryOwn)
        {
            swigCPtr = new HandleRef(this, cPtr);
        }

        /// <summary>
        /// A null snapshot becomes a zero handle, so Repository.addSnapshot(null) sends a null
        /// pointer to native code.
        /// </summary>
        public static HandleRef getCPtr(Snapshot obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        protected override void Dispose(bool disposing)
        {
            // Deletes only an owned native object and clears the flag first, so repeated disposal
            // does nothing. The handle is zeroed either way before the base class disposes.
            lock (this)
            {
                if (swigCPtr.Handle != IntPtr.Zero)
                {
                    if (swigCMemOwn)
                    {
                        swigCMemOwn = false;
                        repPINVOKE.delete_Snapshot(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Numbering starts at 1, so OBJECT_VTFX is 2 and OBJECT_TABLE is 3. The integer goes
        /// straight to new_Snapshot and comes back through Type by a plain cast, so an unknown
        /// native value becomes an unnamed enum value, not an error.
        /// </summary>
        public enum SnapshotType
        {
            OBJECT_IMAGE = 1,
            OBJECT_VTFX,
            OBJECT_TABLE
        }

        /// <summary>
        /// The type is fixed at construction; Type has no setter.
        /// </summary>
        public Snapshot(Snapshot.SnapshotType type) : this(repPINVOKE.new_Snapshot((int)type), true)
        {
            if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
        }

        /// <summary>
        /// Unlike the property getters, this wraps the result as owning without checking for a zero
        /// pointer.
        /// </summary>
        public Str expandedDescription()
        {
            Str ret = new Str(repPINVOKE.Snapshot_expandedDescription(swigCPtr), true);
            if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// Hands the file name to the native side. A false return reports a native failure, while
        /// native exceptions are thrown instead.
        /// </summary>
        public bool setModelVTFxFromFile(Str vtfxFileName)
        {
            bool ret = repPINVOKE.Snapshot_setModelVTFxFromFile(swigCPtr, Str.getCPtr(vtfxFileName));
            if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// Passing null to the setter sends a zero pointer. The getter returns null when the native
        /// side gives no string, and otherwise a new owning Str on each read.
        /// </summary>
        public Str Name
        {
            set {
                repPINVOKE.Snapshot_Name_set(swigCPtr, Str.getCPtr(value));
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            } 
            get {
                IntPtr cPtr = repPINVOKE.Snapshot_Name_get(swigCPtr);
                Str ret = (cPtr == IntPtr.Zero) ? null : new Str(cPtr, true);
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            } 
        }

        public Snapshot.SnapshotType Type
        {
            get {
                int ret = repPINVOKE.Snapshot_Type_get(swigCPtr);
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
                return (Snapshot.SnapshotType)ret;
            } 
        }

        /// <summary>
        /// Same pattern as Name: null in becomes a zero pointer, and a zero pointer out gives null.
        /// </summary>
        public Str Title
        {
            set {
                repPINVOKE.Snapshot_Title_set(swigCPtr, Str.getCPtr(value));
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            } 
            get {
                IntPtr cPtr = repPINVOKE.Snapshot_Title_get(swigCPtr);
                Str ret = (cPtr == IntPtr.Zero) ? null : new Str(cPtr, true);
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            } 
        }

        /// <summary>
        /// Same pattern as Name and Title.
        /// </summary>
        public Str Description
        {
            set {
                repPINVOKE.Snapshot_Description_set(swigCPtr, Str.getCPtr(value));
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            } 
            get {
                IntPtr cPtr = repPINVOKE.Snapshot_Description_get(swigCPtr);
                Str ret = (cPtr == IntPtr.Zero) ? null : new Str(cPtr, true);
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            } 
        }

        /// <summary>
        /// Each read wraps the returned map in a new owning StrStrMap; the setter passes the map's
        /// pointer down.
        /// </summary>
        public StrStrMap FieldValues
        {
            set {
                repPINVOKE.Snapshot_FieldValues_set(swigCPtr, StrStrMap.getCPtr(value));
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            } 
            get {
                IntPtr cPtr = repPINVOKE.Snapshot_FieldValues_get(swigCPtr);
                StrStrMap ret = (cPtr == IntPtr.Zero) ? null : new StrStrMap(cPtr, true);
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            } 
        }

        /// <summary>
        /// Same null and ownership pattern as the other string properties.
        /// </summary>
        public Str CloudViewerUrl
        {
            set {
                repPINVOKE.Snapshot_CloudViewerUrl_set(swigCPtr, Str.getCPtr(value));
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            } 
            get {
                IntPtr cPtr = repPINVOKE.Snapshot_CloudViewerUrl_get(swigCPtr);
                Str ret = (cPtr == IntPtr.Zero) ? null : new Str(cPtr, true);
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            } 
        }

        /// <summary>
        /// Same null and ownership pattern as the other string properties.
        /// </summary>
        public Str OriginalModelPath
        {
            set {
                repPINVOKE.Snapshot_OriginalModelPath_set(swigCPtr, Str.getCPtr(value));
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            } 
            get {
                IntPtr cPtr = repPINVOKE.Snapshot_OriginalModelPath_get(swigCPtr);
                Str ret = (cPtr == IntPtr.Zero) ? null : new Str(cPtr, true);
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            } 
        }

        /// <summary>
        /// Unlike the text properties, the getter wraps the image with ownership set to false.
        /// </summary>
        public Image Image
        {
            set {
                repPINVOKE.Snapshot_Image_set(swigCPtr, Image.getCPtr(value));
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            } 
            get {
                IntPtr cPtr = repPINVOKE.Snapshot_Image_get(swigCPtr);
                Image ret = (cPtr == IntPtr.Zero) ? null : new Image(cPtr, false);
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            } 
        }

        /// <summary>
        /// Wrapped without ownership, like Image; the returned VTFxMemoryFile does not own the
        /// native data.
        /// </summary>
        public VTFxMemoryFile ModelVTFx
        {
            set {
                repPINVOKE.Snapshot_ModelVTFx_set(swigCPtr, VTFxMemoryFile.getCPtr(value));
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            } 
            get {
                IntPtr cPtr = repPINVOKE.Snapshot_ModelVTFx_get(swigCPtr);
                VTFxMemoryFile ret = (cPtr == IntPtr.Zero) ? null : new VTFxMemoryFile(cPtr, false);
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            } 
        }

        /// <summary>
        /// Wrapped without ownership. Table's Dispose deletes only owned objects, so disposing the
        /// returned Table never frees the table held by the snapshot.
        /// </summary>
        public Table Table
        {
            set {
                repPINVOKE.Snapshot_Table_set(swigCPtr, Table.getCPtr(value));
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            } 
            get {
                IntPtr cPtr = repPINVOKE.Snapshot_Table_get(swigCPtr);
                Table ret = (cPtr == IntPtr.Zero) ? null : new Table(cPtr, false);
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            } 
        }
    }
}
