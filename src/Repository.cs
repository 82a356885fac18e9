/*
 * Wraps a native repository object through the repPINVOKE bindings, holding its pointer in a
 * HandleRef and passing each operation down to the native side. After each native call the wrapper
 * checks SWIGPendingException and rethrows any exception the native side raised, so failures
 * arrive as managed exceptions as well as false returns. Snapshots are added as objects and
 * fetched or removed by index. Apart from the pointer and the ownership flag, the wrapper keeps no
 * managed state.
 */
namespace Ixrivex.SelvaVan.Report
{
    using System;
    using System.Runtime.InteropServices;

    public class Repository : RefCountedObject
    {
        /// <summary>
        /// Holds the pointer to the repository object itself, because the base class is given the
        /// upcast pointer instead.
        /// </summary>
        private HandleRef swigCPtr;

        public Repository(IntPtr cPtr, bool cMemoryOwn) : base(repPINVOKE.Repository_SWIGUpcast(cPtr), cMemoryOwn)
        {
            swigCPtr = new HandleRef(this, cPtr);
        }

        public static HandleRef getCPtr(Repository obj)
        {
            // A null wrapper gives a zero handle, so native calls receive a null pointer rather
            // than the getter throwing.
            return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
        }

        protected override void Dispose(bool disposing)
        {
            // The native object is deleted only when this wrapper owns it. The flag is cleared
            // before the delete, so a second Dispose cannot free it twice. The handle is zeroed
            // even when the object is not owned, and then the base class disposes its own part.
            lock (this)
            {
                if (swigCPtr.Handle != IntPtr.Zero)
                {
                    if (swigCMemOwn)
                    {
                        swigCMemOwn = false;
                        repPINVOKE.delete_Repository(swigCPtr);
                    }
                    swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                base.Dispose(disposing);
            }
        }

        public Repository() : this(repPINVOKE.new_Repository(), true)
        {
            if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
        }

        public bool loadRepository(Str filename)
        {
            bool ret = repPINVOKE.Repository_loadRepository(swigCPtr, Str.getCPtr(filename));
            if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        public bool saveRepository(Str filename)
        {
            bool ret = repPINVOKE.Repository_saveRepository(swigCPtr, Str.getCPtr(filename));
            if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        /// <summary>
        /// A zero pointer gives null. Otherwise the pointer is wrapped as owning and addRef is
        /// called on it, so the caller holds a counted reference of its own.
        /// </summary>
        public Snapshot snapshot(UInt32 index)
        {
            IntPtr cPtr = repPINVOKE.Repository_snapshot(swigCPtr, index);
            if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            Snapshot ret = (cPtr == IntPtr.Zero) ? null : new Snapshot(cPtr, true);
            if (ret != null)
                ret.addRef();
            return ret;
        }

        public void addSnapshot(Snapshot snapshot)
        {
            repPINVOKE.Repository_addSnapshot(swigCPtr, Snapshot.getCPtr(snapshot));
            if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
        }

        public bool removeSnapshot(UInt32 index)
        {
            bool ret = repPINVOKE.Repository_removeSnapshot(swigCPtr, index);
            if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
            return ret;
        }

        public void removeAllSnapshots()
        {
            repPINVOKE.Repository_removeAllSnapshots(swigCPtr);
            if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
        }

        /// <summary>
        /// Read from the native object on every access and never cached.
        /// </summary>
        public UInt32 SnapshotCount
        {
            get {
                UInt32 ret = repPINVOKE.Repository_SnapshotCount_get(swigCPtr);
                if (repPINVOKE.SWIGPendingException.Pending) throw repPINVOKE.SWIGPendingException.Retrieve();
                return ret;
            } 
        }
    }
}
