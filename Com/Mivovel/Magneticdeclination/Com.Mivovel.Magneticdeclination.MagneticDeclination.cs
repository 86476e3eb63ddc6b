/*
 * Exposes a Java class with one method that takes three floats named latitude, longitude and
 * altitude plus a long time, and returns a float computed on the Java side. Managed code calls it
 * through JNI. A managed subclass may override it, and Java calls then come back through the
 * registered connector.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.App;
using Android.Hardware;
using Android.Runtime;
using Android.Views;
using Java.Interop;

namespace Com.Mivovel.Magneticdeclination {
    [Register ("com/mivovel/magneticdeclination/MagneticDeclination", DoNotGenerateAcw = true)]
    public class MagneticDeclination : Java.Lang.Object {
        static Delegate cb_GetMagneticDeclination_FFFJ;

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

        protected MagneticDeclination (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Skips Java construction when a handle is already bound. Otherwise it allocates the Java
        /// object, binds the handle, then runs the no-argument constructor.
        /// </summary>
        [Register (".ctor", "()V", "")]
        public unsafe MagneticDeclination () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        /// <summary>
        /// Creates the entry-point delegate on first request and reuses it on later requests.
        /// </summary>
        static Delegate GetGetMagneticDeclination_FFFJHandler ()
        {
            if (cb_GetMagneticDeclination_FFFJ == null)
                cb_GetMagneticDeclination_FFFJ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPFFFJ_F (n_GetMagneticDeclination_FFFJ));
            return cb_GetMagneticDeclination_FFFJ;
        }

        /// <summary>
        /// Native entry point Java uses to reach a managed override. It finds the peer without
        /// taking over the reference and returns the override's result to Java.
        /// </summary>
        static float n_GetMagneticDeclination_FFFJ (IntPtr jnienv, IntPtr native__this, float lat, float lng, float altitude, long time)
        {
            var self = Java.Lang.Object.GetObject<MagneticDeclination> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return self.GetMagneticDeclination (lat, lng, altitude, time);
        }

        [Register ("GetMagneticDeclination", "(FFFJ)F", "GetGetMagneticDeclination_FFFJHandler")]
        public virtual unsafe float GetMagneticDeclination (float lat, float lng, float altitude, long time)
        {
            // Packs the four arguments in Java parameter order into a stack buffer. When this
            // object's type is a managed subclass, the call goes non-virtually to the Java
            // implementation, so an override that calls base does not loop back into itself.
            JniArgumentValue* args = stackalloc JniArgumentValue [4];
            args [0] = new JniArgumentValue (lat);
            args [1] = new JniArgumentValue (lng);
            args [2] = new JniArgumentValue (altitude);
            args [3] = new JniArgumentValue (time);
            return _members.InstanceMethods.InvokeVirtualSingleMethod ("GetMagneticDeclination.(FFFJ)F", this, args);
        }

        static readonly JniPeerMembers _members = new XAPeerMembers ("com/mivovel/magneticdeclination/MagneticDeclination", typeof (MagneticDeclination));
    }
}

/// <summary>
/// Delegate type for the native entry point: JNI environment, object pointer, three floats and a
/// long, returning a float.
/// </summary>
internal delegate float _JniMarshal_PPFFFJ_F (IntPtr jnienv, IntPtr klass, float p0, float p1, float p2, long p3);
