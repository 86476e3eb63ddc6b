/*
 * Binds a Java interface so managed code can call, or implement, its four methods through the
 * Android runtime's JNI bridge. In every mapping, "()V" is the JNI signature for a method with no
 * parameters and a void return.
 */
using Android.Runtime;

namespace Com.Company.Product {
	[Register ("com/company/product/INativeCallsProtocol", "", "Com.Company.Product.INativeCallsProtocolInvoker")]
	public interface INativeCallsProtocol : IJavaObject {

		/// <summary>
		/// Each Register gives the Java method name, its JNI signature and a handler getter on the
		/// invoker type.
		/// </summary>
		[Register ("goBack", "()V", "GetGoBackHandler:Com.Company.Product.INativeCallsProtocolInvoker, UnityBindings.Android")]
		void GoBack ();

		[Register ("sendCaptures", "()V", "GetSendCapturesHandler:Com.Company.Product.INativeCallsProtocolInvoker, UnityBindings.Android")]
		void SendCaptures ();

		[Register ("setDontAsk", "()V", "GetSetDontAskHandler:Com.Company.Product.INativeCallsProtocolInvoker, UnityBindings.Android")]
		void SetDontAsk ();

		[Register ("setHotspotTrackedSuccessfully", "()V", "GetSetHotspotTrackedSuccessfullyHandler:Com.Company.Product.INativeCallsProtocolInvoker, UnityBindings.Android")]
		void SetHotspotTrackedSuccessfully ();

	}
}
