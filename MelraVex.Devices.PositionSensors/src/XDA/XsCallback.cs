/*
 * Lets managed code receive device events from a native callback object by overriding protected
 * virtual methods. The public constructor creates and owns a native callback. It then uses
 * reflection to find each of the sixteen event methods the running type overrides, binds each one
 * to a delegate, and passes all the delegates to native code in one connect call. Native events
 * arrive at private trampolines, which wrap raw pointers in non-owning objects and call the
 * virtual method. A base call from an override forwards to one of two native entry points, chosen
 * by whether the running type overrides that method. Dispose frees the native object at most once,
 * whether it is called directly or from the finalizer.
 */
namespace XDA
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Subclasses override only the events they need; a method left alone is never bound, so its
    /// native slot receives a null delegate.
    /// </summary>
    public class XsCallback : XDA.XsCallbackPlainC
    {
        /// <summary>
        /// The base class receives the pointer after the upcast call, while this class keeps the
        /// original pointer in swigCPtr for its own native calls; cMemoryOwn decides whether
        /// Dispose deletes the native object.
        /// </summary>
        internal XsCallback(IntPtr cPtr, bool cMemoryOwn) : base(xsensdeviceapiPINVOKE.XsCallback_SWIGUpcast(cPtr), cMemoryOwn)
        {
            // This runs before the public constructor's body, so swigCPtr is already set when
            // SwigDirectorConnect passes it to native code.
            this.swigCPtr = new HandleRef(this, cPtr);
        }

        internal static HandleRef getCPtr(XsCallback obj)
        {
            // A null wrapper maps to a zero handle, so native calls receive a null pointer instead
            // of the call throwing.
            return ((obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr);
        }

        ~XsCallback()
        {
            // The finalizer only runs if Dispose was never called, because Dispose suppresses
            // finalization; both paths share the same release logic.
            this.Dispose();
        }

        public override void Dispose()
        {
            // Locking the instance serializes concurrent Dispose calls on the same object, so the
            // checks below cannot both pass at once.
            lock (this)
            {
                // A zero handle means this wrapper already gave up its pointer, so a repeated
                // Dispose skips the native delete.
                if (this.swigCPtr.Handle != IntPtr.Zero)
                {
                    // Only an owning wrapper deletes the native object; a non-owning one just
                    // drops its pointer.
                    if (this.swigCMemOwn)
                    {
                        // Ownership is cleared before the delete, so if the delete throws, a later
                        // Dispose still will not try to delete a second time.
                        this.swigCMemOwn = false;
                        xsensdeviceapiPINVOKE.delete_XsCallback(this.swigCPtr);
                    }
                    // After this, getCPtr on this object returns a zero handle.
                    this.swigCPtr = new HandleRef(null, IntPtr.Zero);
                }
                // Finalization is suppressed on every Dispose, including calls that found nothing
                // to free.
                GC.SuppressFinalize(this);
                // Base cleanup runs last, still inside the lock.
                base.Dispose();
            }
        }

        /// <summary>
        /// Ownership is true, so Dispose or the finalizer will delete this native callback.
        /// </summary>
        public XsCallback() : this(xsensdeviceapiPINVOKE.new_XsCallback(), true)
        {
            // This inspects this.GetType(), so even though it runs from the base constructor, it
            // sees the overrides of the concrete subclass being built.
            this.SwigDirectorConnect();
        }

        /// <summary>
        /// All on* methods follow the same pattern. An override that calls base lands here and is
        /// forwarded to native code, with the enums sent as ints. Native events reach an override
        /// through SwigDirectoronDeviceStateChanged.
        /// </summary>
        protected virtual void onDeviceStateChanged(SWIGTYPE_p_XsDevice dev, XDA.XsDeviceState newState, XDA.XsDeviceState oldState)
        {
            // The choice depends on the running type, not on the caller. For a subclass that
            // overrides only onError, base.onError uses the ...SwigExplicitXsCallback entry, while
            // a call to onWakeupReceived uses the plain entry. Each call repeats the reflection
            // lookup.
            if (this.SwigDerivedClassHasMethod("onDeviceStateChanged", swigMethodTypes0))
            {
                xsensdeviceapiPINVOKE.XsCallback_onDeviceStateChangedSwigExplicitXsCallback(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), (int)newState, (int)oldState);
            }
            else
            {
                xsensdeviceapiPINVOKE.XsCallback_onDeviceStateChanged(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), (int)newState, (int)oldState);
            }
        }

        /// <summary>
        /// Forwards a single device and its packet; both come back as non-owning wrappers in the
        /// trampoline.
        /// </summary>
        protected virtual void onLiveDataAvailable(SWIGTYPE_p_XsDevice dev, XsDataPacket packet)
        {
            if (this.SwigDerivedClassHasMethod("onLiveDataAvailable", swigMethodTypes1))
            {
                xsensdeviceapiPINVOKE.XsCallback_onLiveDataAvailableSwigExplicitXsCallback(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), XsDataPacket.getCPtr(packet));
            }
            else
            {
                xsensdeviceapiPINVOKE.XsCallback_onLiveDataAvailable(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), XsDataPacket.getCPtr(packet));
            }
        }

        /// <summary>
        /// count, first and last are passed through unchanged as ints.
        /// </summary>
        protected virtual void onMissedPackets(SWIGTYPE_p_XsDevice dev, int count, int first, int last)
        {
            if (this.SwigDerivedClassHasMethod("onMissedPackets", swigMethodTypes2))
            {
                xsensdeviceapiPINVOKE.XsCallback_onMissedPacketsSwigExplicitXsCallback(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), count, first, last);
            }
            else
            {
                xsensdeviceapiPINVOKE.XsCallback_onMissedPackets(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), count, first, last);
            }
        }

        /// <summary>
        /// Takes only the device; this uses the one-element signature in swigMethodTypes3.
        /// </summary>
        protected virtual void onWakeupReceived(SWIGTYPE_p_XsDevice dev)
        {
            if (this.SwigDerivedClassHasMethod("onWakeupReceived", swigMethodTypes3))
            {
                xsensdeviceapiPINVOKE.XsCallback_onWakeupReceivedSwigExplicitXsCallback(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev));
            }
            else
            {
                xsensdeviceapiPINVOKE.XsCallback_onWakeupReceived(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev));
            }
        }

        /// <summary>
        /// current and total pass through as ints, and the identifier goes as the string's native
        /// pointer.
        /// </summary>
        protected virtual void onProgressUpdated(SWIGTYPE_p_XsDevice dev, int current, int total, XsString identifier)
        {
            if (this.SwigDerivedClassHasMethod("onProgressUpdated", swigMethodTypes4))
            {
                xsensdeviceapiPINVOKE.XsCallback_onProgressUpdatedSwigExplicitXsCallback(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), current, total, XsString.getCPtr(identifier));
            }
            else
            {
                xsensdeviceapiPINVOKE.XsCallback_onProgressUpdated(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), current, total, XsString.getCPtr(identifier));
            }
        }

        /// <summary>
        /// This is the only event that returns a value. Native code's int is returned unchanged
        /// here, and through the trampoline an override's int goes straight back to the native
        /// caller.
        /// </summary>
        protected virtual int onWriteMessageToLogFile(SWIGTYPE_p_XsDevice dev, XsMessage message)
        {
            // Uses the same override test as the void methods, written as a conditional
            // expression.
            int ret = this.SwigDerivedClassHasMethod("onWriteMessageToLogFile", swigMethodTypes5) ? xsensdeviceapiPINVOKE.XsCallback_onWriteMessageToLogFileSwigExplicitXsCallback(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), XsMessage.getCPtr(message)) : xsensdeviceapiPINVOKE.XsCallback_onWriteMessageToLogFile(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), XsMessage.getCPtr(message));
            return ret;
        }

        /// <summary>
        /// Has the same signature as onLiveDataAvailable; only the method name tells the two
        /// lookups apart.
        /// </summary>
        protected virtual void onRecordingDataAvailable(SWIGTYPE_p_XsDevice dev, XsDataPacket data)
        {
            if (this.SwigDerivedClassHasMethod("onRecordingDataAvailable", swigMethodTypes6))
            {
                xsensdeviceapiPINVOKE.XsCallback_onRecordingDataAvailableSwigExplicitXsCallback(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), XsDataPacket.getCPtr(data));
            }
            else
            {
                xsensdeviceapiPINVOKE.XsCallback_onRecordingDataAvailable(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), XsDataPacket.getCPtr(data));  
            }
                
        }

        /// <summary>
        /// The connectivity state crosses the boundary as an int.
        /// </summary>
        protected virtual void onConnectivityChanged(SWIGTYPE_p_XsDevice dev, XDA.XsConnectivityState newState)
        {
            if (this.SwigDerivedClassHasMethod("onConnectivityChanged", swigMethodTypes7))
            {
                xsensdeviceapiPINVOKE.XsCallback_onConnectivityChangedSwigExplicitXsCallback(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), (int)newState);
            }
            else
            {
                xsensdeviceapiPINVOKE.XsCallback_onConnectivityChanged(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), (int)newState);
            }
        }

        /// <summary>
        /// The request enum is sent as an int.
        /// </summary>
        protected virtual void onInfoResponse(SWIGTYPE_p_XsDevice dev, XDA.XsInfoRequest request)
        {
            if (this.SwigDerivedClassHasMethod("onInfoResponse", swigMethodTypes8))
            {
                xsensdeviceapiPINVOKE.XsCallback_onInfoResponseSwigExplicitXsCallback(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), (int)request);
            }
            else
            {
                xsensdeviceapiPINVOKE.XsCallback_onInfoResponse(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), (int)request);
            }
        }

        /// <summary>
        /// The result value is sent as an int, and the trampoline casts the incoming int back to
        /// XsResultValue.
        /// </summary>
        protected virtual void onError(SWIGTYPE_p_XsDevice dev, XDA.XsResultValue error)
        {
            if (this.SwigDerivedClassHasMethod("onError", swigMethodTypes9))
            {
                xsensdeviceapiPINVOKE.XsCallback_onErrorSwigExplicitXsCallback(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), (int)error);
            }
            else
            {
                xsensdeviceapiPINVOKE.XsCallback_onError(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), (int)error);
            }
        }

        /// <summary>
        /// Shares its signature with onWriteMessageToLogFile and the two message events below, but
        /// returns nothing.
        /// </summary>
        protected virtual void onNonDataMessage(SWIGTYPE_p_XsDevice dev, XsMessage message)
        {
            if (this.SwigDerivedClassHasMethod("onNonDataMessage", swigMethodTypes10))
            {
                xsensdeviceapiPINVOKE.XsCallback_onNonDataMessageSwigExplicitXsCallback(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), XsMessage.getCPtr(message));
            }
            else
            {
                xsensdeviceapiPINVOKE.XsCallback_onNonDataMessage(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), XsMessage.getCPtr(message));
            }
        }

        /// <summary>
        /// Same shape as onNonDataMessage, but it uses its own native entries and slot 11.
        /// </summary>
        protected virtual void onMessageReceivedFromDevice(SWIGTYPE_p_XsDevice dev, XsMessage message)
        {
            if (this.SwigDerivedClassHasMethod("onMessageReceivedFromDevice", swigMethodTypes11))
            {
                xsensdeviceapiPINVOKE.XsCallback_onMessageReceivedFromDeviceSwigExplicitXsCallback(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), XsMessage.getCPtr(message));
            }
            else
            {
                xsensdeviceapiPINVOKE.XsCallback_onMessageReceivedFromDevice(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), XsMessage.getCPtr(message));
            }
        }

        /// <summary>
        /// Same shape again, using slot 12.
        /// </summary>
        protected virtual void onMessageSentToDevice(SWIGTYPE_p_XsDevice dev, XsMessage message)
        {
            if (this.SwigDerivedClassHasMethod("onMessageSentToDevice", swigMethodTypes12))
            {
                xsensdeviceapiPINVOKE.XsCallback_onMessageSentToDeviceSwigExplicitXsCallback(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), XsMessage.getCPtr(message));
            }
            else
            {
                xsensdeviceapiPINVOKE.XsCallback_onMessageSentToDevice(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), XsMessage.getCPtr(message));
            }
        }

        /// <summary>
        /// Receives a device array and a pointer-to-pointer of packets instead of a single device.
        /// </summary>
        protected virtual void onAllLiveDataAvailable(XDA.XsDevicePtrArray devs, SWIGTYPE_p_p_XsDataPacket packets)
        {
            if (this.SwigDerivedClassHasMethod("onAllLiveDataAvailable", swigMethodTypes13))
            {
                xsensdeviceapiPINVOKE.XsCallback_onAllLiveDataAvailableSwigExplicitXsCallback(this.swigCPtr, XsDevicePtrArray.getCPtr(devs), SWIGTYPE_p_p_XsDataPacket.getCPtr(packets));
            }
            else
            {
                xsensdeviceapiPINVOKE.XsCallback_onAllLiveDataAvailable(this.swigCPtr, XsDevicePtrArray.getCPtr(devs), SWIGTYPE_p_p_XsDataPacket.getCPtr(packets));
            }
        }

        /// <summary>
        /// Same signature as onAllLiveDataAvailable, using slot 14.
        /// </summary>
        protected virtual void onAllRecordingDataAvailable(XDA.XsDevicePtrArray devs, SWIGTYPE_p_p_XsDataPacket packets)
        {
            if (this.SwigDerivedClassHasMethod("onAllRecordingDataAvailable", swigMethodTypes14))
            {
                xsensdeviceapiPINVOKE.XsCallback_onAllRecordingDataAvailableSwigExplicitXsCallback(this.swigCPtr, XsDevicePtrArray.getCPtr(devs), SWIGTYPE_p_p_XsDataPacket.getCPtr(packets));
            }
            else
            {
                xsensdeviceapiPINVOKE.XsCallback_onAllRecordingDataAvailable(this.swigCPtr, XsDevicePtrArray.getCPtr(devs), SWIGTYPE_p_p_XsDataPacket.getCPtr(packets));
            }
        }

        /// <summary>
        /// The packet id is a 64-bit long, the only such parameter among the events.
        /// </summary>
        protected virtual void onDataUnavailable(SWIGTYPE_p_XsDevice dev, long packetId)
        {
            if (this.SwigDerivedClassHasMethod("onDataUnavailable", swigMethodTypes15))
            {
                xsensdeviceapiPINVOKE.XsCallback_onDataUnavailableSwigExplicitXsCallback(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), packetId);
            }
            else
            {
                xsensdeviceapiPINVOKE.XsCallback_onDataUnavailable(this.swigCPtr, SWIGTYPE_p_XsDevice.getCPtr(dev), packetId);
            }
        }

        /// <summary>
        /// Creates one delegate per overridden method and stores it in a field. Delegates passed to
        /// native code as function pointers must stay reachable, and the fields keep them alive as
        /// long as this object is.
        /// </summary>
        private void SwigDirectorConnect()
        {
            if (this.SwigDerivedClassHasMethod("onDeviceStateChanged", swigMethodTypes0))
            {
                this.swigDelegate0 = new SwigDelegateXsCallback_0(this.SwigDirectoronDeviceStateChanged);
            }
            if (this.SwigDerivedClassHasMethod("onLiveDataAvailable", swigMethodTypes1))
            {
                this.swigDelegate1 = new SwigDelegateXsCallback_1(this.SwigDirectoronLiveDataAvailable);
            }
            if (this.SwigDerivedClassHasMethod("onMissedPackets", swigMethodTypes2))
            {
                this.swigDelegate2 = new SwigDelegateXsCallback_2(this.SwigDirectoronMissedPackets);
            }
            if (this.SwigDerivedClassHasMethod("onWakeupReceived", swigMethodTypes3))
            {
                this.swigDelegate3 = new SwigDelegateXsCallback_3(this.SwigDirectoronWakeupReceived);
            }
            if (this.SwigDerivedClassHasMethod("onProgressUpdated", swigMethodTypes4))
            {
                this.swigDelegate4 = new SwigDelegateXsCallback_4(this.SwigDirectoronProgressUpdated);
            }
            if (this.SwigDerivedClassHasMethod("onWriteMessageToLogFile", swigMethodTypes5))
            {
                this.swigDelegate5 = new SwigDelegateXsCallback_5(this.SwigDirectoronWriteMessageToLogFile);
            }
            if (this.SwigDerivedClassHasMethod("onRecordingDataAvailable", swigMethodTypes6))
            {
                this.swigDelegate6 = new SwigDelegateXsCallback_6(this.SwigDirectoronRecordingDataAvailable);
            }
            if (this.SwigDerivedClassHasMethod("onConnectivityChanged", swigMethodTypes7))
            {
                this.swigDelegate7 = new SwigDelegateXsCallback_7(this.SwigDirectoronConnectivityChanged);
            }
            if (this.SwigDerivedClassHasMethod("onInfoResponse", swigMethodTypes8))
            {
                this.swigDelegate8 = new SwigDelegateXsCallback_8(this.SwigDirectoronInfoResponse);
            }
            if (this.SwigDerivedClassHasMethod("onError", swigMethodTypes9))
            {
                this.swigDelegate9 = new SwigDelegateXsCallback_9(this.SwigDirectoronError);
            }
            if (this.SwigDerivedClassHasMethod("onNonDataMessage", swigMethodTypes10))
            {
                this.swigDelegate10 = new SwigDelegateXsCallback_10(this.SwigDirectoronNonDataMessage);
            }
            if (this.SwigDerivedClassHasMethod("onMessageReceivedFromDevice", swigMethodTypes11))
            {
                this.swigDelegate11 = new SwigDelegateXsCallback_11(this.SwigDirectoronMessageReceivedFromDevice);
            }
            if (this.SwigDerivedClassHasMethod("onMessageSentToDevice", swigMethodTypes12))
            {
                this.swigDelegate12 = new SwigDelegateXsCallback_12(this.SwigDirectoronMessageSentToDevice);
            }
            if (this.SwigDerivedClassHasMethod("onAllLiveDataAvailable", swigMethodTypes13))
            {
                this.swigDelegate13 = new SwigDelegateXsCallback_13(this.SwigDirectoronAllLiveDataAvailable);
            }
            if (this.SwigDerivedClassHasMethod("onAllRecordingDataAvailable", swigMethodTypes14))
            {
                this.swigDelegate14 = new SwigDelegateXsCallback_14(this.SwigDirectoronAllRecordingDataAvailable);
            }
            if (this.SwigDerivedClassHasMethod("onDataUnavailable", swigMethodTypes15))
            {
                this.swigDelegate15 = new SwigDelegateXsCallback_15(this.SwigDirectoronDataUnavailable);
            }
            // The arguments are positional in slot order 0 to 15, so swapping two would route an
            // event to the wrong handler.
            xsensdeviceapiPINVOKE.XsCallback_director_connect(this.swigCPtr, this.swigDelegate0, this.swigDelegate1, this.swigDelegate2, this.swigDelegate3, this.swigDelegate4, this.swigDelegate5, this.swigDelegate6, this.swigDelegate7, this.swigDelegate8, this.swigDelegate9, this.swigDelegate10, this.swigDelegate11, this.swigDelegate12, this.swigDelegate13, this.swigDelegate14, this.swigDelegate15);
        }

        private bool SwigDerivedClassHasMethod(string methodName, Type[] methodTypes)
        {
            // Searches public and non-public instance methods of the runtime type by name and
            // exact parameter types. For an overridden virtual method, GetMethod returns the
            // most-derived declaration.
            System.Reflection.MethodInfo method = this.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, methodTypes, null);
            // Returns false when the declaring type is XsCallback itself, because IsSubclassOf
            // excludes the type itself. For a subclass MyCb that overrides onError, DeclaringType
            // is MyCb, so the result is true.
            return method.DeclaringType.IsSubclassOf(typeof(XsCallback));
        }

        /// <summary>
        /// Native code calls this with raw values. dev is wrapped with ownership false, so
        /// disposing the wrapper never deletes the device, and a zero pointer becomes null. The
        /// ints are cast back to XsDeviceState.
        /// </summary>
        private void SwigDirectoronDeviceStateChanged(IntPtr dev, int newState, int oldState)
        {
            this.onDeviceStateChanged((dev == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(dev, false), (XsDeviceState)newState, (XsDeviceState)oldState);
        }

        private void SwigDirectoronLiveDataAvailable(IntPtr dev, IntPtr packet)
        {
            // Both the device and the packet are wrapped without ownership, and a zero pointer
            // becomes null.
            this.onLiveDataAvailable((dev == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(dev, false), (packet == IntPtr.Zero) ? null : new XsDataPacket(packet, false));
        }

        private void SwigDirectoronMissedPackets(IntPtr dev, int count, int first, int last)
        {
            // Only dev is wrapped; the three ints pass through as they are.
            this.onMissedPackets((dev == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(dev, false), count, first, last);
        }

        private void SwigDirectoronWakeupReceived(IntPtr dev)
        {
            // A zero dev pointer reaches the override as null.
            this.onWakeupReceived((dev == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(dev, false));
        }

        private void SwigDirectoronProgressUpdated(IntPtr dev, int current, int total, IntPtr identifier)
        {
            // The identifier is wrapped as a non-owning string, or becomes null for a zero
            // pointer.
            this.onProgressUpdated((dev == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(dev, false), current, total, (identifier == IntPtr.Zero) ? null : new XsString(identifier, false));
        }

        private int SwigDirectoronWriteMessageToLogFile(IntPtr dev, IntPtr message)
        {
            // The override's result is returned directly to native code.
            return this.onWriteMessageToLogFile((dev == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(dev, false), (message == IntPtr.Zero) ? null : new XsMessage(message, false));
        }

        private void SwigDirectoronRecordingDataAvailable(IntPtr dev, IntPtr data)
        {
            // The data packet is wrapped without ownership.
            this.onRecordingDataAvailable((dev == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(dev, false), (data == IntPtr.Zero) ? null : new XsDataPacket(data, false));
        }

        private void SwigDirectoronConnectivityChanged(IntPtr dev, int newState)
        {
            // The int from native code is cast to XsConnectivityState without a range check.
            this.onConnectivityChanged((dev == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(dev, false), (XsConnectivityState)newState);
        }

        private void SwigDirectoronInfoResponse(IntPtr dev, int request)
        {
            // The int is cast to XsInfoRequest without a range check.
            this.onInfoResponse((dev == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(dev, false), (XsInfoRequest)request);
        }

        private void SwigDirectoronError(IntPtr dev, int error)
        {
            // The int is cast to XsResultValue without a range check.
            this.onError((dev == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(dev, false), (XsResultValue)error);
        }

        private void SwigDirectoronNonDataMessage(IntPtr dev, IntPtr message)
        {
            // The message is wrapped without ownership.
            this.onNonDataMessage((dev == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(dev, false), (message == IntPtr.Zero) ? null : new XsMessage(message, false));
        }

        private void SwigDirectoronMessageReceivedFromDevice(IntPtr dev, IntPtr message)
        {
            // Same wrapping as the other message trampolines.
            this.onMessageReceivedFromDevice((dev == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(dev, false), (message == IntPtr.Zero) ? null : new XsMessage(message, false));
        }

        private void SwigDirectoronMessageSentToDevice(IntPtr dev, IntPtr message)
        {
            // Same wrapping as the other message trampolines.
            this.onMessageSentToDevice((dev == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(dev, false), (message == IntPtr.Zero) ? null : new XsMessage(message, false));
        }

        private void SwigDirectoronAllLiveDataAvailable(IntPtr devs, IntPtr packets)
        {
            // The array and the packet pointer-to-pointer are both wrapped without ownership.
            this.onAllLiveDataAvailable((devs == IntPtr.Zero) ? null : new XsDevicePtrArray(devs, false), (packets == IntPtr.Zero) ? null : new SWIGTYPE_p_p_XsDataPacket(packets, false));
        }

        private void SwigDirectoronAllRecordingDataAvailable(IntPtr devs, IntPtr packets)
        {
            // Same wrapping as the live-data batch trampoline.
            this.onAllRecordingDataAvailable((devs == IntPtr.Zero) ? null : new XsDevicePtrArray(devs, false), (packets == IntPtr.Zero) ? null : new SWIGTYPE_p_p_XsDataPacket(packets, false));
        }

        private void SwigDirectoronDataUnavailable(IntPtr dev, long packetId)
        {
            // The 64-bit packet id passes through unchanged.
            this.onDataUnavailable((dev == IntPtr.Zero) ? null : new SWIGTYPE_p_XsDevice(dev, false), packetId);
        }

        /// <summary>
        /// These are the parameter signatures for the reflection lookup; index N pairs with method
        /// and delegate N. Identical arrays, such as 1 and 6, 5 and 10 to 12, or 13 and 14, are
        /// told apart only by the method name.
        /// </summary>
        private static Type[] swigMethodTypes0 = new Type[] { typeof(SWIGTYPE_p_XsDevice), typeof(XsDeviceState), typeof(XsDeviceState) };
        private static Type[] swigMethodTypes1 = new Type[] { typeof(SWIGTYPE_p_XsDevice), typeof(XsDataPacket) };
        private static Type[] swigMethodTypes2 = new Type[] { typeof(SWIGTYPE_p_XsDevice), typeof(int), typeof(int), typeof(int) };
        private static Type[] swigMethodTypes3 = new Type[] { typeof(SWIGTYPE_p_XsDevice) };
        private static Type[] swigMethodTypes4 = new Type[] { typeof(SWIGTYPE_p_XsDevice), typeof(int), typeof(int), typeof(XsString) };
        private static Type[] swigMethodTypes5 = new Type[] { typeof(SWIGTYPE_p_XsDevice), typeof(XsMessage) };
        private static Type[] swigMethodTypes6 = new Type[] { typeof(SWIGTYPE_p_XsDevice), typeof(XsDataPacket) };
        private static Type[] swigMethodTypes7 = new Type[] { typeof(SWIGTYPE_p_XsDevice), typeof(XsConnectivityState) };
        private static Type[] swigMethodTypes8 = new Type[] { typeof(SWIGTYPE_p_XsDevice), typeof(XsInfoRequest) };
        private static Type[] swigMethodTypes9 = new Type[] { typeof(SWIGTYPE_p_XsDevice), typeof(XsResultValue) };
        private static Type[] swigMethodTypes10 = new Type[] { typeof(SWIGTYPE_p_XsDevice), typeof(XsMessage) };
        private static Type[] swigMethodTypes11 = new Type[] { typeof(SWIGTYPE_p_XsDevice), typeof(XsMessage) };
        private static Type[] swigMethodTypes12 = new Type[] { typeof(SWIGTYPE_p_XsDevice), typeof(XsMessage) };
        private static Type[] swigMethodTypes13 = new Type[] { typeof(XsDevicePtrArray), typeof(SWIGTYPE_p_p_XsDataPacket) };
        private static Type[] swigMethodTypes14 = new Type[] { typeof(XsDevicePtrArray), typeof(SWIGTYPE_p_p_XsDataPacket) };
        private static Type[] swigMethodTypes15 = new Type[] { typeof(SWIGTYPE_p_XsDevice), typeof(long) };
        /// <summary>
        /// Holds the pointer typed for this class, separate from the upcast pointer given to the
        /// base.
        /// </summary>
        private HandleRef swigCPtr;
        /// <summary>
        /// Each delegate field stays null unless the matching method is overridden, and null is
        /// what native code receives in that slot.
        /// </summary>
        private SwigDelegateXsCallback_0 swigDelegate0;
        private SwigDelegateXsCallback_1 swigDelegate1;
        private SwigDelegateXsCallback_2 swigDelegate2;
        private SwigDelegateXsCallback_3 swigDelegate3;
        private SwigDelegateXsCallback_4 swigDelegate4;
        private SwigDelegateXsCallback_5 swigDelegate5;
        private SwigDelegateXsCallback_6 swigDelegate6;
        private SwigDelegateXsCallback_7 swigDelegate7;
        private SwigDelegateXsCallback_8 swigDelegate8;
        private SwigDelegateXsCallback_9 swigDelegate9;
        private SwigDelegateXsCallback_10 swigDelegate10;
        private SwigDelegateXsCallback_11 swigDelegate11;
        private SwigDelegateXsCallback_12 swigDelegate12;
        private SwigDelegateXsCallback_13 swigDelegate13;
        private SwigDelegateXsCallback_14 swigDelegate14;
        private SwigDelegateXsCallback_15 swigDelegate15;

        /// <summary>
        /// These signatures mirror the native slots, with pointers as IntPtr and enums as int; only
        /// _5 returns a value. Their declaration order here differs from slot order, which is fixed
        /// by the connect call.
        /// </summary>
        public delegate void SwigDelegateXsCallback_0(IntPtr dev, int newState, int oldState);
        public delegate void SwigDelegateXsCallback_1(IntPtr dev, IntPtr packet);
        public delegate void SwigDelegateXsCallback_10(IntPtr dev, IntPtr message);
        public delegate void SwigDelegateXsCallback_11(IntPtr dev, IntPtr message);
        public delegate void SwigDelegateXsCallback_12(IntPtr dev, IntPtr message);
        public delegate void SwigDelegateXsCallback_13(IntPtr devs, IntPtr packets);
        public delegate void SwigDelegateXsCallback_14(IntPtr devs, IntPtr packets);
        public delegate void SwigDelegateXsCallback_15(IntPtr dev, long packetId);
        public delegate void SwigDelegateXsCallback_2(IntPtr dev, int count, int first, int last);
        public delegate void SwigDelegateXsCallback_3(IntPtr dev);
        public delegate void SwigDelegateXsCallback_4(IntPtr dev, int current, int total, IntPtr identifier);
        public delegate int SwigDelegateXsCallback_5(IntPtr dev, IntPtr message);
        public delegate void SwigDelegateXsCallback_6(IntPtr dev, IntPtr data);
        public delegate void SwigDelegateXsCallback_7(IntPtr dev, int newState);
        public delegate void SwigDelegateXsCallback_8(IntPtr dev, int request);
        public delegate void SwigDelegateXsCallback_9(IntPtr dev, int error);
    }
}
