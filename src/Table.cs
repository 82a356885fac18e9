/*
 * Wraps a native grid of string cells, addressed by row and column, along with axis titles for a
 * chart. A table is created either with a given row and column count or from another table through
 * a second native constructor, and both constructors own the result. Cell reads, cell writes and
 * the counts are all handled on the native side. Each call rethrows any pending native exception.
 */
namespace Ixrivex.SelvaVan.Report
{
    using System;
    using System.Runtime.InteropServices;

    public class Table : RefCountedObject
    {
        /// <summary>
        /// Pointer to the table object itself, kept apart from the upcast pointer held by the base
        /// class.
        /// </summary>
        private HandleRef swigCPtr;

        public Table(IntPtr cPtr, bool cMemoryOwn) : base(repPINVOKE.Table_SWIGUpcast(cPtr), cMemoryOwn)
        {
            swigCPtr = new HandleRef(this, cPtr);
        }

        /// <summary>
        /// A null table becomes a zero handle, so Snapshot.Table = null sends a null pointer.
        /// </summary>
        public static HandleRef getCPtr(Table obj)
        {
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        protected override void Dispose(bool disposing)
        {
            // Deletes the native table only when owned, clearing the flag first so a second call
            // cannot delete it again. The handle is zeroed even for tables borrowed from a
            // snapshot.
            lock (this)
            {
                if (swigCPtr.Handle != IntPtr.Zero)
                {
                    if (swigCMemOwn)
                    {
                        swigCMemOwn = false;
                        repPINVOKE.delete_Table(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Both sizes are passed unchecked to the native constructor; zero is not rejected here.
        /// </summary>
        public Table(UInt32 numRows, UInt32 numCols) : this(repPINVOKE.new_Table__SWIG_0(numRows, numCols), true)
        {
            if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
        }

        /// <summary>
        /// getCPtr turns a null argument into a zero pointer, and the native constructor decides
        /// what happens with it.
        /// </summary>
        public Table(Table other) : this(repPINVOKE.new_Table__SWIG_1(Table.getCPtr(other)), true)
        {
            if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
        }

        /// <summary>
        /// Returns an owning Str with no null check. Row and column are not bounds-checked here.
        /// </summary>
        public Str value(UInt32 row, UInt32 col)
        {
            Str ret = new Str(repPINVOKE.Table_value(swigCPtr, row, col), true);
            if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// No bounds check here; the bool is whatever the native side returns, and a pending native
        /// exception is thrown instead.
        /// </summary>
        public bool setValue(UInt32 row, UInt32 col, Str val)
        {
            bool ret = repPINVOKE.Table_setValue(swigCPtr, row, col, Str.getCPtr(val));
            if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// Read from native on every access, so it reflects the current native table.
        /// </summary>
        public UInt32 RowCount
        {
            get {
                UInt32 ret = repPINVOKE.Table_RowCount_get(swigCPtr);
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            } 
        }

        public UInt32 ColumnCount
        {
            get {
                UInt32 ret = repPINVOKE.Table_ColumnCount_get(swigCPtr);
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            } 
        }

        /// <summary>
        /// The getter returns null for a zero pointer, otherwise a new owning Str; the setter sends
        /// null as a zero pointer.
        /// </summary>
        public Str ChartYAxisTitle
        {
            set {
                repPINVOKE.Table_ChartYAxisTitle_set(swigCPtr, Str.getCPtr(value));
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            } 
            get {
                IntPtr cPtr = repPINVOKE.Table_ChartYAxisTitle_get(swigCPtr);
                Str ret = (cPtr == IntPtr.Zero) ? null : new Str(cPtr, true);
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            } 
        }

        /// <summary>
        /// Same null and ownership handling as ChartYAxisTitle.
        /// </summary>
        public Str ChartXAxisTitle
        {
            set {
                repPINVOKE.Table_ChartXAxisTitle_set(swigCPtr, Str.getCPtr(value));
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            } 
            get {
                IntPtr cPtr = repPINVOKE.Table_ChartXAxisTitle_get(swigCPtr);
                Str ret = (cPtr == IntPtr.Zero) ? null : new Str(cPtr, true);
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            } 
        }
    }
}
