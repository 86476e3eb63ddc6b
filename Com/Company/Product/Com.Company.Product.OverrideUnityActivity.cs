/*
 * Binds two Java types to managed code so each side can call the other through JNI.
 * INativeCallsProtocolInvoker wraps a Java object that implements the protocol interface. Its
 * public methods look up Java method IDs on the object's runtime class and call them, and its
 * static n_ methods are the native entry points Java uses to reach a managed implementation.
 * OverrideUnityActivity does the same for an abstract activity built on UnityPlayerActivity, and
 * adds a static Instance property backed by Java static getInstance and setInstance methods.
 * OverrideUnityActivityInvoker gives a concrete peer for Java instances of that abstract class and
 * forwards each abstract method to its Java implementation by name and signature.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.App;
using Android.Runtime;
using Android.Views;
using Com.Unity3d.Player;
using Java.Interop;

namespace Com.Company.Product {
    /// <summary>
    /// Managed peer used when Java hands over an INativeCallsProtocol object that has no managed
    /// type of its own. DoNotGenerateAcw means no Java wrapper class is built for it, because the
    /// Java interface already exists.
    /// </summary>
    [Register ("com/company/product/INativeCallsProtocol", DoNotGenerateAcw = true)]
    internal class INativeCallsProtocolInvoker : Java.Lang.Object, INativeCallsProtocol {
        /// <summary>
        /// Global reference to the wrapped object's concrete Java class, not to the interface.
        /// Method IDs are resolved against it, and Dispose deletes it.
        /// </summary>
        IntPtr class_ref;
        /// <summary>
        /// Each cb_ delegate is built on the first request to its Get...Handler method and then
        /// reused. Each id_ field holds a JNI method ID that is looked up on the first call and
        /// cached per instance.
        /// </summary>
        static Delegate cb_goBack;
        IntPtr id_goBack;
        static Delegate cb_sendCaptures;
        IntPtr id_sendCaptures;
        static Delegate cb_setDontAsk;
        IntPtr id_setDontAsk;
        static Delegate cb_setHotspotTrackedSuccessfully;
        IntPtr id_setHotspotTrackedSuccessfully;

        /// <summary>
        /// Handle of the interface class itself. Only Validate uses it, for the instance-of check.
        /// </summary>
        static IntPtr java_class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Returns the managed peer for a Java handle. The transfer value says whether the caller's
        /// reference is handed over to the peer or left with the caller.
        /// </summary>
        public static INativeCallsProtocol GetObject (IntPtr handle, JniHandleOwnership transfer)
        {
            return Java.Lang.Object.GetObject<INativeCallsProtocol> (handle, transfer);
        }

        /// <summary>
        /// Runs inside the base constructor call. A handle whose object does not implement the
        /// interface therefore fails with an InvalidCastException that names its real Java class,
        /// before this peer takes over the reference.
        /// </summary>
        static IntPtr Validate (IntPtr handle)
        {
            if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
                throw new InvalidCastException ("Unable to convert instance of type '" + JNIEnv.GetClassNameFromInstance (handle) + "' to type 'com.company.product.INativeCallsProtocol'.");
            return handle;
        }

        /// <summary>
        /// Deletes the class global reference and zeroes the field, so a second Dispose does not
        /// delete it again. JNI method IDs are not references and need no release.
        /// </summary>
        protected override void Dispose (bool disposing)
        {
            if (class_ref != IntPtr.Zero)
                JNIEnv.DeleteGlobalRef (class_ref);
            class_ref = IntPtr.Zero;
            base.Dispose (disposing);
        }

        /// <summary>
        /// GetObjectClass returns a local reference that is only valid in the current native frame.
        /// It is promoted to a global reference for the peer's lifetime, and the local one is
        /// deleted at once.
        /// </summary>
        public INativeCallsProtocolInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
        {
            IntPtr localRef = JNIEnv.GetObjectClass (Handle);
            class_ref = JNIEnv.NewGlobalRef (localRef);
            JNIEnv.DeleteLocalRef (localRef);
        }

        /// <summary>
        /// Connector named by the Register attribute of the interface member. The runtime calls it
        /// to get the delegate it registers as the native goBack method.
        /// </summary>
        static Delegate GetGoBackHandler ()
        {
            if (cb_goBack == null)
                cb_goBack = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_GoBack));
            return cb_goBack;
        }

        /// <summary>
        /// Native entry point called from Java. It finds the managed object behind native__this
        /// without taking ownership of the reference, which stays with Java, and then calls GoBack.
        /// The other n_ methods follow the same pattern.
        /// </summary>
        static void n_GoBack (IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<INativeCallsProtocol> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.GoBack ();
        }

        /// <summary>
        /// The first call looks up goBack with signature ()V on the concrete class. Every call then
        /// makes a virtual JNI call on this object's handle.
        /// </summary>
        public void GoBack ()
        {
            if (id_goBack == IntPtr.Zero)
                id_goBack = JNIEnv.GetMethodID (class_ref, "goBack", "()V");
            JNIEnv.CallVoidMethod (Handle, id_goBack);
        }

        static Delegate GetSendCapturesHandler ()
        {
            if (cb_sendCaptures == null)
                cb_sendCaptures = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_SendCaptures));
            return cb_sendCaptures;
        }

        static void n_SendCaptures (IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<INativeCallsProtocol> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.SendCaptures ();
        }

        /// <summary>
        /// Same lazy lookup and call as GoBack, with its own cached ID for sendCaptures.
        /// </summary>
        public void SendCaptures ()
        {
            if (id_sendCaptures == IntPtr.Zero)
                id_sendCaptures = JNIEnv.GetMethodID (class_ref, "sendCaptures", "()V");
            JNIEnv.CallVoidMethod (Handle, id_sendCaptures);
        }

        static Delegate GetSetDontAskHandler ()
        {
            if (cb_setDontAsk == null)
                cb_setDontAsk = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_SetDontAsk));
            return cb_setDontAsk;
        }

        static void n_SetDontAsk (IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<INativeCallsProtocol> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.SetDontAsk ();
        }

        /// <summary>
        /// Same pattern for setDontAsk. A zero cached ID means it has not been looked up yet.
        /// </summary>
        public void SetDontAsk ()
        {
            if (id_setDontAsk == IntPtr.Zero)
                id_setDontAsk = JNIEnv.GetMethodID (class_ref, "setDontAsk", "()V");
            JNIEnv.CallVoidMethod (Handle, id_setDontAsk);
        }

        static Delegate GetSetHotspotTrackedSuccessfullyHandler ()
        {
            if (cb_setHotspotTrackedSuccessfully == null)
                cb_setHotspotTrackedSuccessfully = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_SetHotspotTrackedSuccessfully));
            return cb_setHotspotTrackedSuccessfully;
        }

        static void n_SetHotspotTrackedSuccessfully (IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<INativeCallsProtocol> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.SetHotspotTrackedSuccessfully ();
        }

        /// <summary>
        /// Same pattern for setHotspotTrackedSuccessfully, the last of the four protocol calls.
        /// </summary>
        public void SetHotspotTrackedSuccessfully ()
        {
            if (id_setHotspotTrackedSuccessfully == IntPtr.Zero)
                id_setHotspotTrackedSuccessfully = JNIEnv.GetMethodID (class_ref, "setHotspotTrackedSuccessfully", "()V");
            JNIEnv.CallVoidMethod (Handle, id_setHotspotTrackedSuccessfully);
        }

        /// <summary>
        /// Describes the Java interface type. java_class_ref, JniPeerMembers and ThresholdType all
        /// read from it.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/company/product/INativeCallsProtocol", typeof (INativeCallsProtocolInvoker));
    }

    /// <summary>
    /// Abstract managed view of a Java activity that extends UnityPlayerActivity. A concrete
    /// managed subclass supplies the five abstract methods, and Java calls reach it through the
    /// Get...Handler connectors named in each Register attribute.
    /// </summary>
    [Register ("com/company/product/OverrideUnityActivity", DoNotGenerateAcw = true)]
    public abstract class OverrideUnityActivity : UnityPlayerActivity, INativeCallsProtocol {
        /// <summary>
        /// Cached delegates for the five connectors. Each is created on first request and reused
        /// after that.
        /// </summary>
        static Delegate cb_goBack;
        static Delegate cb_sendCaptures;
        static Delegate cb_setDontAsk;
        static Delegate cb_setHotspotTrackedSuccessfully;
        static Delegate cb_showMainActivity;

        [Register ("goBack", "()V", "GetGoBackHandler")]
        public abstract void GoBack ();

        [Register ("sendCaptures", "()V", "GetSendCapturesHandler")]
        public abstract void SendCaptures ();

        [Register ("setDontAsk", "()V", "GetSetDontAskHandler")]
        public abstract void SetDontAsk ();

        [Register ("setHotspotTrackedSuccessfully", "()V", "GetSetHotspotTrackedSuccessfullyHandler")]
        public abstract void SetHotspotTrackedSuccessfully ();

        /// <summary>
        /// Protected, unlike the four protocol methods, because it is not part of
        /// INativeCallsProtocol.
        /// </summary>
        [Register ("showMainActivity", "()V", "GetShowMainActivityHandler")]
        protected abstract void ShowMainActivity ();

        /// <summary>
        /// Handle of the Java class. ThresholdClass returns the same handle, so inherited JNI calls
        /// are resolved against this class.
        /// </summary>
        internal static IntPtr class_ref {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used by the runtime to wrap an existing Java object. The transfer value says whether the
        /// given reference becomes owned by this peer.
        /// </summary>
        protected OverrideUnityActivity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// If a handle is already bound, the Java object exists and this peer is being attached to
        /// it, so no second Java instance is made. Otherwise the Java object is allocated and its
        /// local reference is handed to this peer. Only then does the Java ()V constructor run, so
        /// callbacks made during construction can find this managed object.
        /// </summary>
        [Register (".ctor", "()V", "")]
        public unsafe OverrideUnityActivity () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        /// <summary>
        /// Static property backed by Java static methods. The getter takes over the returned local
        /// reference and yields null when Java returns null.
        /// </summary>
        public static unsafe OverrideUnityActivity Instance {
            [Register ("getInstance", "()Lcom/company/product/OverrideUnityActivity;", "")]
            get {
                JniObjectReference reference = _members.StaticMethods.InvokeObjectMethod ("getInstance.()Lcom/company/product/OverrideUnityActivity;", null);
                return Java.Lang.Object.GetObject<OverrideUnityActivity> (reference.Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register ("setInstance", "(Lcom/company/product/OverrideUnityActivity;)V", "")]
            set {
                // A null value is sent as a null Java reference. KeepAlive keeps value reachable
                // until the call returns, so its handle cannot be released mid-call.
                try {
                    JniArgumentValue* args = stackalloc JniArgumentValue [1];
                    args [0] = new JniArgumentValue (value == null ? IntPtr.Zero : value.Handle);
                    _members.StaticMethods.InvokeVoidMethod ("setInstance.(Lcom/company/product/OverrideUnityActivity;)V", args);
                } finally {
                    GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// These connectors mirror those in INativeCallsProtocolInvoker but resolve the peer as
        /// OverrideUnityActivity, so Java calls land on the managed subclass's override.
        /// </summary>
        static Delegate GetGoBackHandler ()
        {
            if (cb_goBack == null)
                cb_goBack = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_GoBack));
            return cb_goBack;
        }

        static void n_GoBack (IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<OverrideUnityActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.GoBack ();
        }

        static Delegate GetSendCapturesHandler ()
        {
            if (cb_sendCaptures == null)
                cb_sendCaptures = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_SendCaptures));
            return cb_sendCaptures;
        }

        static void n_SendCaptures (IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<OverrideUnityActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.SendCaptures ();
        }

        static Delegate GetSetDontAskHandler ()
        {
            if (cb_setDontAsk == null)
                cb_setDontAsk = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_SetDontAsk));
            return cb_setDontAsk;
        }

        static void n_SetDontAsk (IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<OverrideUnityActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.SetDontAsk ();
        }

        static Delegate GetSetHotspotTrackedSuccessfullyHandler ()
        {
            if (cb_setHotspotTrackedSuccessfully == null)
                cb_setHotspotTrackedSuccessfully = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_SetHotspotTrackedSuccessfully));
            return cb_setHotspotTrackedSuccessfully;
        }

        static void n_SetHotspotTrackedSuccessfully (IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<OverrideUnityActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.SetHotspotTrackedSuccessfully ();
        }

        static Delegate GetShowMainActivityHandler ()
        {
            if (cb_showMainActivity == null)
                cb_showMainActivity = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_V (n_ShowMainActivity));
            return cb_showMainActivity;
        }

        /// <summary>
        /// Lets Java invoke the protected ShowMainActivity on the managed subclass.
        /// </summary>
        static void n_ShowMainActivity (IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<OverrideUnityActivity> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            self.ShowMainActivity ();
        }

        /// <summary>
        /// Shared by class_ref, ThresholdClass, the constructor and Instance. Every JNI lookup here
        /// goes through it by a name and signature string.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/company/product/OverrideUnityActivity", typeof (OverrideUnityActivity));
    }

    /// <summary>
    /// Concrete peer the runtime can create when a Java object of the abstract type must be
    /// wrapped. Its own _members points at the same Java class but records this invoker as the
    /// managed type.
    /// </summary>
    [Register ("com/company/product/OverrideUnityActivity", DoNotGenerateAcw = true)]
    internal class OverrideUnityActivityInvoker : OverrideUnityActivity {
        public OverrideUnityActivityInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
        {
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [DebuggerBrowsable (DebuggerBrowsableState.Never)]
        [EditorBrowsable (EditorBrowsableState.Never)]
        protected override Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// InvokeAbstractVoidMethod makes a virtual call by name and signature, so the Java
        /// object's own implementation runs. The other four overrides do the same.
        /// </summary>
        [Register ("goBack", "()V", "GetGoBackHandler")]
        public override unsafe void GoBack ()
        {
            _members.InstanceMethods.InvokeAbstractVoidMethod ("goBack.()V", this, null);
        }

        [Register ("sendCaptures", "()V", "GetSendCapturesHandler")]
        public override unsafe void SendCaptures ()
        {
            _members.InstanceMethods.InvokeAbstractVoidMethod ("sendCaptures.()V", this, null);
        }

        [Register ("setDontAsk", "()V", "GetSetDontAskHandler")]
        public override unsafe void SetDontAsk ()
        {
            _members.InstanceMethods.InvokeAbstractVoidMethod ("setDontAsk.()V", this, null);
        }

        [Register ("setHotspotTrackedSuccessfully", "()V", "GetSetHotspotTrackedSuccessfullyHandler")]
        public override unsafe void SetHotspotTrackedSuccessfully ()
        {
            _members.InstanceMethods.InvokeAbstractVoidMethod ("setHotspotTrackedSuccessfully.()V", this, null);
        }

        /// <summary>
        /// Stays protected to match the abstract declaration. The call goes to the Java
        /// implementation like the others.
        /// </summary>
        [Register ("showMainActivity", "()V", "GetShowMainActivityHandler")]
        protected override unsafe void ShowMainActivity ()
        {
            _members.InstanceMethods.InvokeAbstractVoidMethod ("showMainActivity.()V", this, null);
        }

        static readonly JniPeerMembers _members = new XAPeerMembers ("com/company/product/OverrideUnityActivity", typeof (OverrideUnityActivityInvoker));
    }
}
