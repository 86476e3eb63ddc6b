/*
 * Binds a Java class that is built from an Activity and a float alpha and implements Android's
 * sensor listener interface, so it can be passed wherever a listener is expected. Managed code
 * reads its current heading through CurrentHeading. Each member has a managed method that calls
 * the Java implementation via JNI. It also has a static n_ entry point through which Java reaches
 * a managed override, and a Get...Handler connector that creates and caches that entry point's
 * delegate.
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
    [Register ("com/mivovel/magneticdeclination/NativeHeading", DoNotGenerateAcw = true)]
    public class NativeHeading : Java.Lang.Object, ISensorEventListener {
        /// <summary>
        /// Delegates for the three connectors, made on first request and kept.
        /// </summary>
        static Delegate cb_GetCurrentHeading;
        static Delegate cb_onAccuracyChanged_Landroid_hardware_Sensor_I;
        static Delegate cb_onSensorChanged_Landroid_hardware_SensorEvent_;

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

        protected NativeHeading (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Both arguments go to the Java (Landroid/app/Activity;F)V constructor, and a null
        /// activity is sent as a null reference. The handle is bound between allocation and the
        /// constructor call, so callbacks during construction reach this peer. KeepAlive holds
        /// unityActivity until construction ends.
        /// </summary>
        [Register (".ctor", "(Landroid/app/Activity;F)V", "")]
        public unsafe NativeHeading (Activity unityActivity, float alpha) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            try {
                JniArgumentValue* args = stackalloc JniArgumentValue [2];
                args [0] = new JniArgumentValue (unityActivity == null ? IntPtr.Zero : unityActivity.Handle);
                args [1] = new JniArgumentValue (alpha);
                JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("(Landroid/app/Activity;F)V", GetType (), args);
                SetHandle (reference.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Landroid/app/Activity;F)V", this, args);
            } finally {
                GC.KeepAlive (unityActivity);
            }
        }

        static Delegate GetGetCurrentHeadingHandler ()
        {
            if (cb_GetCurrentHeading == null)
                cb_GetCurrentHeading = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_F (n_GetCurrentHeading));
            return cb_GetCurrentHeading;
        }

        /// <summary>
        /// Reads the CurrentHeading property, so when a managed subclass overrides it, Java gets
        /// the override's value.
        /// </summary>
        static float n_GetCurrentHeading (IntPtr jnienv, IntPtr native__this)
        {
            var self = Java.Lang.Object.GetObject<NativeHeading> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return self.CurrentHeading;
        }

        /// <summary>
        /// The getter calls Java's GetCurrentHeading ()F on every read and keeps no managed copy of
        /// the value.
        /// </summary>
        public virtual unsafe float CurrentHeading {
            [Register ("GetCurrentHeading", "()F", "GetGetCurrentHeadingHandler")]
            get {
                return _members.InstanceMethods.InvokeVirtualSingleMethod ("GetCurrentHeading.()F", this, null);
            }
        }

        static Delegate GetOnAccuracyChanged_Landroid_hardware_Sensor_IHandler ()
        {
            if (cb_onAccuracyChanged_Landroid_hardware_Sensor_I == null)
                cb_onAccuracyChanged_Landroid_hardware_Sensor_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPLI_V (n_OnAccuracyChanged_Landroid_hardware_Sensor_I));
            return cb_onAccuracyChanged_Landroid_hardware_Sensor_I;
        }

        /// <summary>
        /// Wraps sensor without taking ownership and casts the raw int straight to SensorStatus
        /// without a range check. A value with no named member, such as 7, arrives as
        /// (SensorStatus)7.
        /// </summary>
        static void n_OnAccuracyChanged_Landroid_hardware_Sensor_I (IntPtr jnienv, IntPtr native__this, IntPtr native_sensor, int native_accuracy)
        {
            var self = Java.Lang.Object.GetObject<NativeHeading> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var sensor = Java.Lang.Object.GetObject<Sensor> (native_sensor, JniHandleOwnership.DoNotTransfer);
            var accuracy = (SensorStatus) native_accuracy;
            self.OnAccuracyChanged (sensor, accuracy);
        }

        /// <summary>
        /// Turns the arguments back into a handle and an int for the Java listener method.
        /// KeepAlive holds sensor until the call returns.
        /// </summary>
        [Register ("onAccuracyChanged", "(Landroid/hardware/Sensor;I)V", "GetOnAccuracyChanged_Landroid_hardware_Sensor_IHandler")]
        public virtual unsafe void OnAccuracyChanged (Sensor sensor, [GeneratedEnum] SensorStatus accuracy)
        {
            try {
                JniArgumentValue* args = stackalloc JniArgumentValue [2];
                args [0] = new JniArgumentValue (sensor == null ? IntPtr.Zero : sensor.Handle);
                args [1] = new JniArgumentValue ((int) accuracy);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("onAccuracyChanged.(Landroid/hardware/Sensor;I)V", this, args);
            } finally {
                GC.KeepAlive (sensor);
            }
        }

        static Delegate GetOnSensorChanged_Landroid_hardware_SensorEvent_Handler ()
        {
            if (cb_onSensorChanged_Landroid_hardware_SensorEvent_ == null)
                cb_onSensorChanged_Landroid_hardware_SensorEvent_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPL_V (n_OnSensorChanged_Landroid_hardware_SensorEvent_));
            return cb_onSensorChanged_Landroid_hardware_SensorEvent_;
        }

        /// <summary>
        /// Same pattern for sensor events: the event is wrapped without taking over the reference,
        /// which Java still owns.
        /// </summary>
        static void n_OnSensorChanged_Landroid_hardware_SensorEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_e)
        {
            var self = Java.Lang.Object.GetObject<NativeHeading> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var e = Java.Lang.Object.GetObject<SensorEvent> (native_e, JniHandleOwnership.DoNotTransfer);
            self.OnSensorChanged (e);
        }

        /// <summary>
        /// Sends a null event as a null reference and keeps e alive for the length of the call.
        /// </summary>
        [Register ("onSensorChanged", "(Landroid/hardware/SensorEvent;)V", "GetOnSensorChanged_Landroid_hardware_SensorEvent_Handler")]
        public virtual unsafe void OnSensorChanged (SensorEvent e)
        {
            try {
                JniArgumentValue* args = stackalloc JniArgumentValue [1];
                args [0] = new JniArgumentValue (e == null ? IntPtr.Zero : e.Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("onSensorChanged.(Landroid/hardware/SensorEvent;)V", this, args);
            } finally {
                GC.KeepAlive (e);
            }
        }

        /// <summary>
        /// Describes the Java class. Every constructor, property and method call above goes through
        /// it by name and signature.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/mivovel/magneticdeclination/NativeHeading", typeof (NativeHeading));
    }
}
