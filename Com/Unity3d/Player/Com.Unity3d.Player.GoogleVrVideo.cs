/*
 * Binds two Java interfaces to C#: one whose methods take a listener object or a float-array
 * transform, and the callbacks interface that type of listener must implement. Because the
 * register and deregister methods take the callbacks interface, a managed object passed to them
 * must be a Java-bridged implementation of it.
 */
using Android.Runtime;

namespace Com.Unity3d.Player {
	[global::Android.Runtime.Register ("com/unity3d/player/GoogleVrVideo", "", "Com.Unity3d.Player.IGoogleVrVideoInvoker")]
	public interface IGoogleVrVideo : global::Android.Runtime.IJavaObject {

		/// <summary>
		/// In the JNI signature, "$" marks GoogleVrVideoCallbacks as a type nested in
		/// GoogleVrVideo. The C# binding flattens that into IGoogleVrVideoGoogleVrVideoCallbacks.
		/// </summary>
		[global::Android.Runtime.Register ("deregisterGoogleVrVideoListener", "(Lcom/unity3d/player/GoogleVrVideo$GoogleVrVideoCallbacks;)V", "GetDeregisterGoogleVrVideoListener_Lcom_unity3d_player_GoogleVrVideo_GoogleVrVideoCallbacks_Handler:Com.Unity3d.Player.IGoogleVrVideoInvoker, UnityBindings.Android")]
		void DeregisterGoogleVrVideoListener (global::Com.Unity3d.Player.IGoogleVrVideoGoogleVrVideoCallbacks p0);

		[global::Android.Runtime.Register ("registerGoogleVrVideoListener", "(Lcom/unity3d/player/GoogleVrVideo$GoogleVrVideoCallbacks;)V", "GetRegisterGoogleVrVideoListener_Lcom_unity3d_player_GoogleVrVideo_GoogleVrVideoCallbacks_Handler:Com.Unity3d.Player.IGoogleVrVideoInvoker, UnityBindings.Android")]
		void RegisterGoogleVrVideoListener (global::Com.Unity3d.Player.IGoogleVrVideoGoogleVrVideoCallbacks p0);

		/// <summary>
		/// "[F" is the JNI form of a Java float array, so p0 crosses the bridge as float[].
		/// </summary>
		[global::Android.Runtime.Register ("setVideoLocationTransform", "([F)V", "GetSetVideoLocationTransform_arrayFHandler:Com.Unity3d.Player.IGoogleVrVideoInvoker, UnityBindings.Android")]
		void SetVideoLocationTransform (float[] p0);

	}

	/// <summary>
	/// The Java name holds the nested type.
	/// </summary>
	[global::Android.Runtime.Register ("com/unity3d/player/GoogleVrVideo$GoogleVrVideoCallbacks", "", "Com.Unity3d.Player.IGoogleVrVideoGoogleVrVideoCallbacksInvoker")]
	public interface IGoogleVrVideoGoogleVrVideoCallbacks : global::Android.Runtime.IJavaObject {

		[global::Android.Runtime.Register ("onFrameAvailable", "()V", "GetOnFrameAvailableHandler:Com.Unity3d.Player.IGoogleVrVideoGoogleVrVideoCallbacksInvoker, UnityBindings.Android")]
		void OnFrameAvailable ();

		/// <summary>
		/// The Java android.view.Surface arrives wrapped as Android.Views.Surface.
		/// </summary>
		[global::Android.Runtime.Register ("onSurfaceAvailable", "(Landroid/view/Surface;)V", "GetOnSurfaceAvailable_Landroid_view_Surface_Handler:Com.Unity3d.Player.IGoogleVrVideoGoogleVrVideoCallbacksInvoker, UnityBindings.Android")]
		void OnSurfaceAvailable (global::Android.Views.Surface p0);

		[global::Android.Runtime.Register ("onSurfaceUnavailable", "()V", "GetOnSurfaceUnavailableHandler:Com.Unity3d.Player.IGoogleVrVideoGoogleVrVideoCallbacksInvoker, UnityBindings.Android")]
		void OnSurfaceUnavailable ();

	}
}
