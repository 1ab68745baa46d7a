/*
 * Exposes the free functions, global variables and constants of a native sensor library to C# as
 * static members of one class, and every member forwards to a matching static method of
 * xsensdeviceapiPINVOKE. Results come back in three shapes: numbers and strings are returned as
 * they arrive, enums cross as int casts in both directions, and native pointers are wrapped in
 * proxy objects, or become null when the pointer is IntPtr.Zero. Properties and methods go to
 * native code on every call. The readonly static fields at the end are read only once, when the
 * type is initialized. Apart from those cached fields the class keeps no state of its own, and any
 * other state lives on the native side.
 */
namespace XDA {
using System;

/*
 * This was automatically generated from operating system specific ('wrapper') source files
 * Any changes will be overwritten next time wrappers are generated.
 */

public class xsensdeviceapi {
  /// <summary>
  /// The enum crosses as its underlying int and the native string comes back unchanged. The
  /// __SWIG_0 suffix separates this overload from the XsRejectReason one, which calls __SWIG_1. The
  /// cast does not validate, so an int that matches no declared XsDataFlags member is still passed
  /// through.
  /// </summary>
  public static string toXsString(XsDataFlags s) {
    string ret = xsensdeviceapiPINVOKE.toXsString__SWIG_0((int)s);
    return ret;
  }

  /// <summary>
  /// Each read asks native code for the descriptor's address again and builds a new wrapper, so two
  /// reads give two distinct objects and reference comparison between them fails. IntPtr.Zero
  /// becomes null, so check for null before use. The wrapper gets false as its second constructor
  /// argument. In SWIG proxies that flag marks memory the managed object does not own, so the
  /// wrapper is not expected to release the descriptor.
  /// </summary>
  public static SWIGTYPE_p_XsArrayDescriptor g_xsStringDescriptor {
    get {
      IntPtr cPtr = xsensdeviceapiPINVOKE.g_xsStringDescriptor_get();
      SWIGTYPE_p_XsArrayDescriptor ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsArrayDescriptor(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// The conversion goes both ways through int. The code enum is cast to int for the native call,
  /// and the int result is cast back to XsBaudRate without validation. A result that matches no
  /// XsBaudRate member therefore still arrives as an enum value instead of raising an error.
  /// </summary>
  public static XsBaudRate codeToRate(XsBaudCode baudcode) {
    XsBaudRate ret = (XsBaudRate)xsensdeviceapiPINVOKE.codeToRate((int)baudcode);
    return ret;
  }

  /// <summary>
  /// This is the mirror of codeToRate with the same unchecked casts. A round trip through both
  /// methods is decided entirely by native code, so nothing on this side ensures it returns the
  /// value you started with.
  /// </summary>
  public static XsBaudCode rateToCode(XsBaudRate baudrate) {
    XsBaudCode ret = (XsBaudCode)xsensdeviceapiPINVOKE.rateToCode((int)baudrate);
    return ret;
  }

  /// <summary>
  /// The only method in this group whose result is a plain int rather than an enum, so its value
  /// needs no cast before arithmetic.
  /// </summary>
  public static int rateToNumeric(XsBaudRate baudrate) {
    int ret = xsensdeviceapiPINVOKE.rateToNumeric((int)baudrate);
    return ret;
  }

  /// <summary>
  /// It accepts any int, including zero or negatives, with no managed check. Whatever int native
  /// code returns is cast to XsBaudRate unchecked, so compare the result with the expected members
  /// before relying on it.
  /// </summary>
  public static XsBaudRate numericToRate(int numeric) {
    XsBaudRate ret = (XsBaudRate)xsensdeviceapiPINVOKE.numericToRate(numeric);
    return ret;
  }

  /// <summary>
  /// This follows the same pattern as g_xsStringDescriptor: a fresh non-owning wrapper on every
  /// read, or null when the native address is zero.
  /// </summary>
  public static SWIGTYPE_p_XsArrayDescriptor g_xsByteArrayDescriptor {
    get {
      IntPtr cPtr = xsensdeviceapiPINVOKE.g_xsByteArrayDescriptor_get();
      SWIGTYPE_p_XsArrayDescriptor ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsArrayDescriptor(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// The XsMath_ properties each call their own native getter on every read and never cache the
  /// double. In a tight loop, read the value once into a local to avoid a native transition per
  /// use. This class holds none of these values; they are whatever the native library returns.
  /// </summary>
  public static double XsMath_e { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_e_get();
      return ret;
    } 
  }

  public static double XsMath_pi { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_pi_get();
      return ret;
    } 
  }

  public static double XsMath_tinyValue { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_tinyValue_get();
      return ret;
    } 
  }

  public static double XsMath_hugeValue { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_hugeValue_get();
      return ret;
    } 
  }

  public static double XsMath_epsilon { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_epsilon_get();
      return ret;
    } 
  }

  public static double XsMath_sqrtEpsilon { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_sqrtEpsilon_get();
      return ret;
    } 
  }

  public static double XsMath_denormalized { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_denormalized_get();
      return ret;
    } 
  }

  public static double XsMath_sqrtDenormalized { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_sqrtDenormalized_get();
      return ret;
    } 
  }

  public static double XsMath_rad2degValue { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_rad2degValue_get();
      return ret;
    } 
  }

  /// <summary>
  /// Like its neighbours, this getter has no setter, so the value can only be read. No managed code
  /// ties it to rad2deg or deg2rad below.
  /// </summary>
  public static double XsMath_deg2radValue { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_deg2radValue_get();
      return ret;
    } 
  }

  public static double XsMath_zero { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_zero_get();
      return ret;
    } 
  }

  public static double XsMath_pt25 { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_pt25_get();
      return ret;
    } 
  }

  public static double XsMath_pt5 { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_pt5_get();
      return ret;
    } 
  }

  public static double XsMath_minusPt5 { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_minusPt5_get();
      return ret;
    } 
  }

  public static double XsMath_one { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_one_get();
      return ret;
    } 
  }

  public static double XsMath_minusOne { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_minusOne_get();
      return ret;
    } 
  }

  /// <summary>
  /// Each constant getter in this run is independent. Changing how one is fetched does not affect
  /// the others, because each calls a differently named native function.
  /// </summary>
  public static double XsMath_two { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_two_get();
      return ret;
    } 
  }

  public static double XsMath_four { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_four_get();
      return ret;
    } 
  }

  public static double XsMath_minusTwo { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_minusTwo_get();
      return ret;
    } 
  }

  public static double XsMath_minusHalfPi { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_minusHalfPi_get();
      return ret;
    } 
  }

  public static double XsMath_halfPi { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_halfPi_get();
      return ret;
    } 
  }

  public static double XsMath_twoPi { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_twoPi_get();
      return ret;
    } 
  }

  public static double XsMath_sqrt2 { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_sqrt2_get();
      return ret;
    } 
  }

  public static double XsMath_sqrtHalf { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_sqrtHalf_get();
      return ret;
    } 
  }

  /// <summary>
  /// The last XsMath_ getter. The double is returned exactly as native code supplies it, so
  /// comparisons against it follow ordinary IEEE floating-point rules.
  /// </summary>
  public static double XsMath_infinity { 
    get { 
      double ret = xsensdeviceapiPINVOKE.XsMath_infinity_get();
      return ret;
    } 
  }

  /// <summary>
  /// The second family of double getters, with unprefixed names, starts here, and each calls its
  /// own native accessor. Nothing in this class makes e equal to XsMath_e or pi equal to XsMath_pi.
  /// Any agreement between the two families comes only from native code, so don't assume it when
  /// swapping one for the other.
  /// </summary>
  public static double e { 
    get { 
      double ret = xsensdeviceapiPINVOKE.e_get();
      return ret;
    } 
  }

  public static double pi { 
    get { 
      double ret = xsensdeviceapiPINVOKE.pi_get();
      return ret;
    } 
  }

  /// <summary>
  /// This is also read from native code on every access. Because it is a property and not a
  /// readonly field, it is not fetched during type initialization, so a failure shows up here at
  /// the call site.
  /// </summary>
  public static double tinyValue { 
    get { 
      double ret = xsensdeviceapiPINVOKE.tinyValue_get();
      return ret;
    } 
  }

  public static double hugeValue { 
    get { 
      double ret = xsensdeviceapiPINVOKE.hugeValue_get();
      return ret;
    } 
  }

  public static double epsilon { 
    get { 
      double ret = xsensdeviceapiPINVOKE.epsilon_get();
      return ret;
    } 
  }

  public static double sqrtEpsilon { 
    get { 
      double ret = xsensdeviceapiPINVOKE.sqrtEpsilon_get();
      return ret;
    } 
  }

  public static double denormalized { 
    get { 
      double ret = xsensdeviceapiPINVOKE.denormalized_get();
      return ret;
    } 
  }

  public static double sqrtDenormalized { 
    get { 
      double ret = xsensdeviceapiPINVOKE.sqrtDenormalized_get();
      return ret;
    } 
  }

  public static double rad2degValue { 
    get { 
      double ret = xsensdeviceapiPINVOKE.rad2degValue_get();
      return ret;
    } 
  }

  public static double deg2radValue { 
    get { 
      double ret = xsensdeviceapiPINVOKE.deg2radValue_get();
      return ret;
    } 
  }

  /// <summary>
  /// The constant getters from zero onward follow the same shape: one native call, no caching, and
  /// the double returned unchanged.
  /// </summary>
  public static double zero { 
    get { 
      double ret = xsensdeviceapiPINVOKE.zero_get();
      return ret;
    } 
  }

  public static double pt25 { 
    get { 
      double ret = xsensdeviceapiPINVOKE.pt25_get();
      return ret;
    } 
  }

  public static double pt5 { 
    get { 
      double ret = xsensdeviceapiPINVOKE.pt5_get();
      return ret;
    } 
  }

  public static double minusPt5 { 
    get { 
      double ret = xsensdeviceapiPINVOKE.minusPt5_get();
      return ret;
    } 
  }

  public static double one { 
    get { 
      double ret = xsensdeviceapiPINVOKE.one_get();
      return ret;
    } 
  }

  public static double minusOne { 
    get { 
      double ret = xsensdeviceapiPINVOKE.minusOne_get();
      return ret;
    } 
  }

  public static double two { 
    get { 
      double ret = xsensdeviceapiPINVOKE.two_get();
      return ret;
    } 
  }

  public static double four { 
    get { 
      double ret = xsensdeviceapiPINVOKE.four_get();
      return ret;
    } 
  }

  public static double minusTwo { 
    get { 
      double ret = xsensdeviceapiPINVOKE.minusTwo_get();
      return ret;
    } 
  }

  public static double minusHalfPi { 
    get { 
      double ret = xsensdeviceapiPINVOKE.minusHalfPi_get();
      return ret;
    } 
  }

  public static double halfPi { 
    get { 
      double ret = xsensdeviceapiPINVOKE.halfPi_get();
      return ret;
    } 
  }

  public static double twoPi { 
    get { 
      double ret = xsensdeviceapiPINVOKE.twoPi_get();
      return ret;
    } 
  }

  public static double sqrt2 { 
    get { 
      double ret = xsensdeviceapiPINVOKE.sqrt2_get();
      return ret;
    } 
  }

  public static double sqrtHalf { 
    get { 
      double ret = xsensdeviceapiPINVOKE.sqrtHalf_get();
      return ret;
    } 
  }

  /// <summary>
  /// The last of the unprefixed double getters. The readonly fields further down are cached at type
  /// initialization, but this value is fetched again on every read.
  /// </summary>
  public static double infinity { 
    get { 
      double ret = xsensdeviceapiPINVOKE.infinity_get();
      return ret;
    } 
  }

  /// <summary>
  /// Pure forwarding: the argument goes to native code and the double comes back unchanged. Any
  /// clamping happens natively, and NaN or out-of-range inputs are not filtered on the managed
  /// side.
  /// </summary>
  public static double asinClamped(double x) {
    double ret = xsensdeviceapiPINVOKE.asinClamped(x);
    return ret;
  }

  /// <summary>
  /// Each call crosses into native code, and managed code adds nothing before or after. The deg2rad
  /// counterpart below works the same way.
  /// </summary>
  public static double rad2deg(double radians) {
    double ret = xsensdeviceapiPINVOKE.rad2deg(radians);
    return ret;
  }

  public static double deg2rad(double degrees) {
    double ret = xsensdeviceapiPINVOKE.deg2rad(degrees);
    return ret;
  }

  /// <summary>
  /// These power helpers are plain double-in, double-out calls with no managed logic. Each costs a
  /// native transition, which matters when they are called per sample.
  /// </summary>
  public static double pow2(double a) {
    double ret = xsensdeviceapiPINVOKE.pow2(a);
    return ret;
  }

  public static double pow3(double a) {
    double ret = xsensdeviceapiPINVOKE.pow3(a);
    return ret;
  }

  /// <summary>
  /// The result is typed int here, while doubleToInt64 below returns long. Rounding, truncation and
  /// the handling of doubles outside the int range are all decided natively.
  /// </summary>
  public static int doubleToLong(double d) {
    int ret = xsensdeviceapiPINVOKE.doubleToLong(d);
    return ret;
  }

  /// <summary>
  /// The same forwarding as doubleToLong, but with a 64-bit result. Pick it when the double may
  /// exceed the int range.
  /// </summary>
  public static long doubleToInt64(double d) {
    long ret = xsensdeviceapiPINVOKE.doubleToInt64(d);
    return ret;
  }

  /// <summary>
  /// A read returns a new XsAtomicInt wrapper around the pointer that native code hands back, not a
  /// managed copy of a number. The wrapper is built with the ownership flag false, or the read
  /// returns null for IntPtr.Zero.
  /// </summary>
  public static XsAtomicInt XsVector_allocCount { 
    get { 
      IntPtr cPtr = xsensdeviceapiPINVOKE.XsVector_allocCount_get();
      XsAtomicInt ret = (cPtr == IntPtr.Zero) ? null : new XsAtomicInt(cPtr, false);
      return ret;
    } 
    // Only the native address held by value crosses over, via XsAtomicInt.getCPtr. What ends up
    // stored in the native variable is decided by the native setter.
    set { 
      xsensdeviceapiPINVOKE.XsVector_allocCount_set(XsAtomicInt.getCPtr(value));
    } 
  }

  /// <summary>
  /// This is the same getter and setter shape as XsVector_allocCount. Each of the six counter
  /// properties has its own pair of native functions.
  /// </summary>
  public static XsAtomicInt XsVector_freeCount { 
    get { 
      IntPtr cPtr = xsensdeviceapiPINVOKE.XsVector_freeCount_get();
      XsAtomicInt ret = (cPtr == IntPtr.Zero) ? null : new XsAtomicInt(cPtr, false);
      return ret;
    } 
    set { 
      xsensdeviceapiPINVOKE.XsVector_freeCount_set(XsAtomicInt.getCPtr(value));
    } 
  }

  /// <summary>
  /// Matrix counters, with the same wrapping rules: a non-owning proxy or null on read, and an
  /// address on write.
  /// </summary>
  public static XsAtomicInt XsMatrix_allocCount { 
    get { 
      IntPtr cPtr = xsensdeviceapiPINVOKE.XsMatrix_allocCount_get();
      XsAtomicInt ret = (cPtr == IntPtr.Zero) ? null : new XsAtomicInt(cPtr, false);
      return ret;
    } 
    set { 
      xsensdeviceapiPINVOKE.XsMatrix_allocCount_set(XsAtomicInt.getCPtr(value));
    } 
  }

  public static XsAtomicInt XsMatrix_freeCount { 
    get { 
      IntPtr cPtr = xsensdeviceapiPINVOKE.XsMatrix_freeCount_get();
      XsAtomicInt ret = (cPtr == IntPtr.Zero) ? null : new XsAtomicInt(cPtr, false);
      return ret;
    } 
    set { 
      xsensdeviceapiPINVOKE.XsMatrix_freeCount_set(XsAtomicInt.getCPtr(value));
    } 
  }

  /// <summary>
  /// Array counters follow the identical pattern. A change to how counters are wrapped here should
  /// be made to all six counter properties to keep them consistent.
  /// </summary>
  public static XsAtomicInt XsArray_allocCount { 
    get { 
      IntPtr cPtr = xsensdeviceapiPINVOKE.XsArray_allocCount_get();
      XsAtomicInt ret = (cPtr == IntPtr.Zero) ? null : new XsAtomicInt(cPtr, false);
      return ret;
    } 
    set { 
      xsensdeviceapiPINVOKE.XsArray_allocCount_set(XsAtomicInt.getCPtr(value));
    } 
  }

  /// <summary>
  /// The last counter property. Like the others, a read never returns a cached object, so each
  /// access allocates a new wrapper.
  /// </summary>
  public static XsAtomicInt XsArray_freeCount { 
    get { 
      IntPtr cPtr = xsensdeviceapiPINVOKE.XsArray_freeCount_get();
      XsAtomicInt ret = (cPtr == IntPtr.Zero) ? null : new XsAtomicInt(cPtr, false);
      return ret;
    } 
    set { 
      xsensdeviceapiPINVOKE.XsArray_freeCount_set(XsAtomicInt.getCPtr(value));
    } 
  }

  /// <summary>
  /// This follows the g_xsStringDescriptor pattern: a new non-owning wrapper or null on each read.
  /// Every other g_xs...ArrayDescriptor property in this class has the same shape, with its own
  /// native getter.
  /// </summary>
  public static SWIGTYPE_p_XsArrayDescriptor g_xsDeviceIdArrayDescriptor {
    get {
      IntPtr cPtr = xsensdeviceapiPINVOKE.g_xsDeviceIdArrayDescriptor_get();
      SWIGTYPE_p_XsArrayDescriptor ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsArrayDescriptor(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// Another descriptor getter. Its result is a separate object from the one any other descriptor
  /// property returns, even if native code returns the same address.
  /// </summary>
  public static SWIGTYPE_p_XsArrayDescriptor g_xsInt64ArrayDescriptor {
    get {
      IntPtr cPtr = xsensdeviceapiPINVOKE.g_xsInt64ArrayDescriptor_get();
      SWIGTYPE_p_XsArrayDescriptor ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsArrayDescriptor(cPtr, false);
      return ret;
    } 
  }

  public static SWIGTYPE_p_XsArrayDescriptor g_xsIntArrayDescriptor {
    get {
      IntPtr cPtr = xsensdeviceapiPINVOKE.g_xsIntArrayDescriptor_get();
      SWIGTYPE_p_XsArrayDescriptor ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsArrayDescriptor(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// sz is a uint byte count passed straight through. A zero native pointer becomes null, and that
  /// null is this method's only failure signal, since it throws no exception. The block is wrapped
  /// with the ownership flag false, and nothing on the managed side releases it, so freeing it
  /// takes an explicit call such as xsFree.
  /// </summary>
  public static SWIGTYPE_p_void xsMalloc(uint sz) {
    IntPtr cPtr = xsensdeviceapiPINVOKE.xsMalloc(sz);
    SWIGTYPE_p_void ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_void(cPtr, false);
    return ret;
  }

  /// <summary>
  /// getCPtr(ptr) supplies the old address and the result is wrapped on its own. After the call the
  /// old wrapper and the returned one are different objects, so keep using the returned wrapper. A
  /// null result is returned as null and leaves ptr itself untouched. What happens to the old block
  /// is decided natively.
  /// </summary>
  public static SWIGTYPE_p_void xsRealloc(SWIGTYPE_p_void ptr, uint sz) {
    IntPtr cPtr = xsensdeviceapiPINVOKE.xsRealloc(SWIGTYPE_p_void.getCPtr(ptr), sz);
    SWIGTYPE_p_void ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_void(cPtr, false);
    return ret;
  }

  /// <summary>
  /// Only the address is passed. Nothing here clears ptr, so the wrapper still exists after the
  /// call and the caller should drop the reference.
  /// </summary>
  public static void xsFree(SWIGTYPE_p_void ptr) {
    xsensdeviceapiPINVOKE.xsFree(SWIGTYPE_p_void.getCPtr(ptr));
  }

  /// <summary>
  /// This uses the same null-on-zero, non-owning wrapping as xsMalloc. Both families return the
  /// same SWIGTYPE_p_void type, and its constructor receives only the address, so the caller must
  /// remember which family allocated a block.
  /// </summary>
  public static SWIGTYPE_p_void xsAlignedMalloc(uint sz) {
    IntPtr cPtr = xsensdeviceapiPINVOKE.xsAlignedMalloc(sz);
    SWIGTYPE_p_void ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_void(cPtr, false);
    return ret;
  }

  /// <summary>
  /// This mirrors xsRealloc for the aligned family, with the same handling of null results and the
  /// same separate wrapper for the new address.
  /// </summary>
  public static SWIGTYPE_p_void xsAlignedRealloc(SWIGTYPE_p_void ptr, uint sz) {
    IntPtr cPtr = xsensdeviceapiPINVOKE.xsAlignedRealloc(SWIGTYPE_p_void.getCPtr(ptr), sz);
    SWIGTYPE_p_void ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_void(cPtr, false);
    return ret;
  }

  /// <summary>
  /// This mirrors xsFree. Only the address of ptr is passed, and the wrapper is left as it was.
  /// </summary>
  public static void xsAlignedFree(SWIGTYPE_p_void ptr) {
    xsensdeviceapiPINVOKE.xsAlignedFree(SWIGTYPE_p_void.getCPtr(ptr));
  }

  /// <summary>
  /// Another descriptor getter. The remaining descriptor properties in this class behave the same
  /// way and differ only in the native function they call.
  /// </summary>
  public static SWIGTYPE_p_XsArrayDescriptor g_xsMessageArrayDescriptor {
    get {
      IntPtr cPtr = xsensdeviceapiPINVOKE.g_xsMessageArrayDescriptor_get();
      SWIGTYPE_p_XsArrayDescriptor ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsArrayDescriptor(cPtr, false);
      return ret;
    } 
  }

  public static SWIGTYPE_p_XsArrayDescriptor g_xsOutputConfigurationArrayDescriptor {
    get {
      IntPtr cPtr = xsensdeviceapiPINVOKE.g_xsOutputConfigurationArrayDescriptor_get();
      SWIGTYPE_p_XsArrayDescriptor ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsArrayDescriptor(cPtr, false);
      return ret;
    } 
  }

  public static SWIGTYPE_p_XsArrayDescriptor g_xsPortInfoArrayDescriptor {
    get {
      IntPtr cPtr = xsensdeviceapiPINVOKE.g_xsPortInfoArrayDescriptor_get();
      SWIGTYPE_p_XsArrayDescriptor ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsArrayDescriptor(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// These int getters read native code on every access, just like the double constants above, with
  /// no caching.
  /// </summary>
  public static int bias { 
    get { 
      int ret = xsensdeviceapiPINVOKE.bias_get();
      return ret;
    } 
  }

  public static int max { 
    get { 
      int ret = xsensdeviceapiPINVOKE.max_get();
      return ret;
    } 
  }

  public static int unknown { 
    get { 
      int ret = xsensdeviceapiPINVOKE.unknown_get();
      return ret;
    } 
  }

  public static int maxUnbiased { 
    get { 
      int ret = xsensdeviceapiPINVOKE.maxUnbiased_get();
      return ret;
    } 
  }

  /// <summary>
  /// Also read fresh on each access. Its relation to unbiased, if any, lives in native code.
  /// </summary>
  public static int unknownUnbiased { 
    get { 
      int ret = xsensdeviceapiPINVOKE.unknownUnbiased_get();
      return ret;
    } 
  }

  /// <summary>
  /// The raw int goes to native code untouched, and any adjustment is made there. Managed code
  /// neither checks the input nor transforms the result.
  /// </summary>
  public static int unbiased(int raw) {
    int ret = xsensdeviceapiPINVOKE.unbiased(raw);
    return ret;
  }

  /// <summary>
  /// This follows the same descriptor pattern as the others, returning either null or a new wrapper
  /// that does not own the native descriptor.
  /// </summary>
  public static SWIGTYPE_p_XsArrayDescriptor g_xsStringArrayDescriptor {
    get {
      IntPtr cPtr = xsensdeviceapiPINVOKE.g_xsStringArrayDescriptor_get();
      SWIGTYPE_p_XsArrayDescriptor ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsArrayDescriptor(cPtr, false);
      return ret;
    } 
  }

  public static SWIGTYPE_p_XsArrayDescriptor g_xsSyncSettingArrayDescriptor {
    get {
      IntPtr cPtr = xsensdeviceapiPINVOKE.g_xsSyncSettingArrayDescriptor_get();
      SWIGTYPE_p_XsArrayDescriptor ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsArrayDescriptor(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// A native pointer is wrapped in an XsTimeStamp proxy with the ownership flag false, or null is
  /// returned when the pointer is zero. This property and the next two return views of native
  /// storage, not freshly created timestamps.
  /// </summary>
  public static XsTimeStamp XsTime_secPerDay { 
    get { 
      IntPtr cPtr = xsensdeviceapiPINVOKE.XsTime_secPerDay_get();
      XsTimeStamp ret = (cPtr == IntPtr.Zero) ? null : new XsTimeStamp(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// This has the same null check and non-owning wrapping as XsTime_secPerDay.
  /// </summary>
  public static XsTimeStamp XsTime_milliSecPerDay { 
    get { 
      IntPtr cPtr = xsensdeviceapiPINVOKE.XsTime_milliSecPerDay_get();
      XsTimeStamp ret = (cPtr == IntPtr.Zero) ? null : new XsTimeStamp(cPtr, false);
      return ret;
    } 
  }

  public static XsTimeStamp XsTime_timeStampMax { 
    get { 
      IntPtr cPtr = xsensdeviceapiPINVOKE.XsTime_timeStampMax_get();
      XsTimeStamp ret = (cPtr == IntPtr.Zero) ? null : new XsTimeStamp(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// Unlike the XsTime_ properties, this getter and the next two pass the native result straight to
  /// the XsTimeStamp constructor with no IntPtr.Zero check. They therefore never return null, and a
  /// zero pointer still produces a wrapper object.
  /// </summary>
  public static XsTimeStamp secPerDay { 
    get { 
      XsTimeStamp ret = new XsTimeStamp(xsensdeviceapiPINVOKE.secPerDay_get(), false);
      return ret;
    } 
  }

  /// <summary>
  /// This has the same unconditional wrapping as secPerDay. A non-null return does not show that
  /// the native pointer was non-zero.
  /// </summary>
  public static XsTimeStamp milliSecPerDay { 
    get { 
      XsTimeStamp ret = new XsTimeStamp(xsensdeviceapiPINVOKE.milliSecPerDay_get(), false);
      return ret;
    } 
  }

  public static XsTimeStamp timeStampMax { 
    get { 
      XsTimeStamp ret = new XsTimeStamp(xsensdeviceapiPINVOKE.timeStampMax_get(), false);
      return ret;
    } 
  }

  /// <summary>
  /// Three overloads map to three native entry points by suffix. This one passes both pointers, the
  /// next passes only date_, and the last passes neither. The proxies are reduced to addresses with
  /// getCPtr, and the uint result is returned unchanged.
  /// </summary>
  public static uint getTimeOfDay(SWIGTYPE_p_tm date_, SWIGTYPE_p_time_t secs_) {
    uint ret = xsensdeviceapiPINVOKE.getTimeOfDay__SWIG_0(SWIGTYPE_p_tm.getCPtr(date_), SWIGTYPE_p_time_t.getCPtr(secs_));
    return ret;
  }

  public static uint getTimeOfDay(SWIGTYPE_p_tm date_) {
    uint ret = xsensdeviceapiPINVOKE.getTimeOfDay__SWIG_1(SWIGTYPE_p_tm.getCPtr(date_));
    return ret;
  }

  /// <summary>
  /// Calls its own native entry point rather than forwarding to the two-argument overload with
  /// default values.
  /// </summary>
  public static uint getTimeOfDay() {
    uint ret = xsensdeviceapiPINVOKE.getTimeOfDay__SWIG_2();
    return ret;
  }

  /// <summary>
  /// The native long is returned as is. The parameterless overload below calls a separate entry
  /// point rather than passing a null date.
  /// </summary>
  public static long getDateTime(SWIGTYPE_p_tm date) {
    long ret = xsensdeviceapiPINVOKE.getDateTime__SWIG_0(SWIGTYPE_p_tm.getCPtr(date));
    return ret;
  }

  public static long getDateTime() {
    long ret = xsensdeviceapiPINVOKE.getDateTime__SWIG_1();
    return ret;
  }

  public static void getDateAsString(string dest, SWIGTYPE_p_tm date) {
    xsensdeviceapiPINVOKE.getDateAsString__SWIG_0(dest, SWIGTYPE_p_tm.getCPtr(date));
  }

  public static void getDateAsString(string dest) {
    xsensdeviceapiPINVOKE.getDateAsString__SWIG_1(dest);
  }

  public static void getTimeAsString(string dest, SWIGTYPE_p_tm date) {
    xsensdeviceapiPINVOKE.getTimeAsString__SWIG_0(dest, SWIGTYPE_p_tm.getCPtr(date));
  }

  public static void getTimeAsString(string dest) {
    xsensdeviceapiPINVOKE.getTimeAsString__SWIG_1(dest);
  }

  /// <summary>
  /// The result is wrapped with the ownership flag true, unlike the pointer getters above. In SWIG
  /// proxies that flag makes the returned XsString the managed side's to dispose. The same holds
  /// for all four XsString-returning date and time overloads.
  /// </summary>
  public static XsString getDateAsString(SWIGTYPE_p_tm date) {
    XsString ret = new XsString(xsensdeviceapiPINVOKE.getDateAsString__SWIG_2(SWIGTYPE_p_tm.getCPtr(date)), true);
    return ret;
  }

  /// <summary>
  /// Builds a new owning XsString on each call, so each call creates one more native-backed object
  /// for the caller to dispose.
  /// </summary>
  public static XsString getDateAsString() {
    XsString ret = new XsString(xsensdeviceapiPINVOKE.getDateAsString__SWIG_3(), true);
    return ret;
  }

  public static XsString getTimeAsString(SWIGTYPE_p_tm time) {
    XsString ret = new XsString(xsensdeviceapiPINVOKE.getTimeAsString__SWIG_2(SWIGTYPE_p_tm.getCPtr(time)), true);
    return ret;
  }

  /// <summary>
  /// This has the same owning-wrapper rule as getDateAsString(). Disposing the XsString is the
  /// caller's responsibility.
  /// </summary>
  public static XsString getTimeAsString() {
    XsString ret = new XsString(xsensdeviceapiPINVOKE.getTimeAsString__SWIG_3(), true);
    return ret;
  }

  /// <summary>
  /// The uint goes straight to native code. udelay below takes a ulong, so the two calls accept
  /// different ranges.
  /// </summary>
  public static void msleep(uint ms) {
    xsensdeviceapiPINVOKE.msleep(ms);
  }

  public static void udelay(ulong us) {
    xsensdeviceapiPINVOKE.udelay(us);
  }

  /// <summary>
  /// A parameterless native call with no managed state. Any initialization it performs lives in the
  /// native library.
  /// </summary>
  public static void initializeTime() {
    xsensdeviceapiPINVOKE.initializeTime();
  }

  /// <summary>
  /// Passes the address of now to native code and also returns a long. The parameterless overload
  /// calls a different entry point, so a caller can pick either, with or without supplying an
  /// XsTimeStamp.
  /// </summary>
  public static long timeStampNow(XsTimeStamp now) {
    long ret = xsensdeviceapiPINVOKE.timeStampNow__SWIG_0(XsTimeStamp.getCPtr(now));
    return ret;
  }

  public static long timeStampNow() {
    long ret = xsensdeviceapiPINVOKE.timeStampNow__SWIG_1();
    return ret;
  }

  /// <summary>
  /// The string is handed to the native function with no managed check for null or length.
  /// </summary>
  public static void xsNameThisThread(string threadName) {
    xsensdeviceapiPINVOKE.xsNameThisThread(threadName);
  }

  /// <summary>
  /// Only the address of version is passed and the method returns nothing. Any result therefore
  /// lands in the native object behind version rather than in a return value.
  /// </summary>
  public static void XsTypesInfoGetVersion(SWIGTYPE_p_XsVersion version) {
    xsensdeviceapiPINVOKE.XsTypesInfoGetVersion(SWIGTYPE_p_XsVersion.getCPtr(version));
  }

  public static SWIGTYPE_p_XsArrayDescriptor g_xsDevicePtrArrayDescriptor {
    get {
      IntPtr cPtr = xsensdeviceapiPINVOKE.g_xsDevicePtrArrayDescriptor_get();
      SWIGTYPE_p_XsArrayDescriptor ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsArrayDescriptor(cPtr, false);
      return ret;
    } 
  }

  public static SWIGTYPE_p_XsArrayDescriptor g_xsFilterProfileArrayDescriptor {
    get {
      IntPtr cPtr = xsensdeviceapiPINVOKE.g_xsFilterProfileArrayDescriptor_get();
      SWIGTYPE_p_XsArrayDescriptor ret = (cPtr == IntPtr.Zero) ? null : new SWIGTYPE_p_XsArrayDescriptor(cPtr, false);
      return ret;
    } 
  }

  /// <summary>
  /// The second toXsString overload, routed to a separate native entry point. Overload resolution
  /// on the argument's enum type decides which native function runs, so a value cast to the wrong
  /// enum type reaches the other function.
  /// </summary>
  public static string toXsString(XsRejectReason r) {
    string ret = xsensdeviceapiPINVOKE.toXsString__SWIG_1((int)r);
    return ret;
  }

  /// <summary>
  /// This works like XsTypesInfoGetVersion. The version proxy is passed by address, and nothing is
  /// returned to managed code directly.
  /// </summary>
  public static void xdaVersion(SWIGTYPE_p_XsVersion version) {
    xsensdeviceapiPINVOKE.xdaVersion(SWIGTYPE_p_XsVersion.getCPtr(version));
  }

  /// <summary>
  /// Takes an XsString proxy rather than a .NET string, so callers need an XsString first. Only its
  /// native address crosses over.
  /// </summary>
  public static void xdaSetLogPath(XsString path) {
    xsensdeviceapiPINVOKE.xdaSetLogPath(XsString.getCPtr(path));
  }

  /// <summary>
  /// A parameterless native call. It touches no managed object in this class, so wrappers obtained
  /// earlier from the properties above are not cleared or invalidated on the managed side.
  /// </summary>
  public static void xdaTerminate() {
    xsensdeviceapiPINVOKE.xdaTerminate();
  }

  /// <summary>
  /// int in and int out, with no managed range check on either side of the call.
  /// </summary>
  public static int xsScaleBatteryLevel(int batteryLevel) {
    int ret = xsensdeviceapiPINVOKE.xsScaleBatteryLevel(batteryLevel);
    return ret;
  }

  /// <summary>
  /// From here to the end every member is a public readonly static field initialized from a native
  /// getter. Field initializers run in textual order during type initialization, which happens no
  /// later than the first access to a static field. If any getter throws, the runtime raises
  /// TypeInitializationException, and every later use of the class fails the same way.
  /// </summary>
  public readonly static int THREAD_PRIORITY_IDLE = xsensdeviceapiPINVOKE.THREAD_PRIORITY_IDLE_get();
  public readonly static int THREAD_PRIORITY_LOWEST = xsensdeviceapiPINVOKE.THREAD_PRIORITY_LOWEST_get();
  public readonly static int THREAD_PRIORITY_BELOW_NORMAL = xsensdeviceapiPINVOKE.THREAD_PRIORITY_BELOW_NORMAL_get();
  public readonly static int THREAD_PRIORITY_NORMAL = xsensdeviceapiPINVOKE.THREAD_PRIORITY_NORMAL_get();
  public readonly static int THREAD_PRIORITY_ABOVE_NORMAL = xsensdeviceapiPINVOKE.THREAD_PRIORITY_ABOVE_NORMAL_get();
  public readonly static int THREAD_PRIORITY_HIGHEST = xsensdeviceapiPINVOKE.THREAD_PRIORITY_HIGHEST_get();
  public readonly static int THREAD_PRIORITY_TIME_CRITICAL = xsensdeviceapiPINVOKE.THREAD_PRIORITY_TIME_CRITICAL_get();
  /// <summary>
  /// These baud-rate related values are plain ints, not XsBaudRate members, and nothing in this
  /// class converts between the two. codeToRate and rateToCode work only on the enums.
  /// </summary>
  public readonly static int CBR_110 = xsensdeviceapiPINVOKE.CBR_110_get();
  public readonly static int CBR_300 = xsensdeviceapiPINVOKE.CBR_300_get();
  public readonly static int CBR_600 = xsensdeviceapiPINVOKE.CBR_600_get();
  public readonly static int CBR_1200 = xsensdeviceapiPINVOKE.CBR_1200_get();
  public readonly static int CBR_2400 = xsensdeviceapiPINVOKE.CBR_2400_get();
  public readonly static int CBR_4800 = xsensdeviceapiPINVOKE.CBR_4800_get();
  public readonly static int CBR_9600 = xsensdeviceapiPINVOKE.CBR_9600_get();
  public readonly static int CBR_14400 = xsensdeviceapiPINVOKE.CBR_14400_get();
  public readonly static int CBR_19200 = xsensdeviceapiPINVOKE.CBR_19200_get();
  public readonly static int CBR_38400 = xsensdeviceapiPINVOKE.CBR_38400_get();
  public readonly static int CBR_56000 = xsensdeviceapiPINVOKE.CBR_56000_get();
  public readonly static int CBR_57600 = xsensdeviceapiPINVOKE.CBR_57600_get();
  public readonly static int CBR_115200 = xsensdeviceapiPINVOKE.CBR_115200_get();
  public readonly static int CBR_128000 = xsensdeviceapiPINVOKE.CBR_128000_get();
  public readonly static int CBR_256000 = xsensdeviceapiPINVOKE.CBR_256000_get();
  /// <summary>
  /// A string field filled once from native code during type initialization, like the ints around
  /// it.
  /// </summary>
  public readonly static string __LOC__ = xsensdeviceapiPINVOKE.__LOC___get();
  /// <summary>
  /// Because these are readonly rather than const, none of them can serve as a switch case label,
  /// an attribute argument or a default parameter value. Compare with if statements instead.
  /// </summary>
  public readonly static int _CRT_SECURE_CPP_OVERLOAD_STANDARD_NAMES = xsensdeviceapiPINVOKE._CRT_SECURE_CPP_OVERLOAD_STANDARD_NAMES_get();
  public readonly static int QT_NO_DEBUG = xsensdeviceapiPINVOKE.QT_NO_DEBUG_get();
  public readonly static int XSENS_CONFIG = xsensdeviceapiPINVOKE.XSENS_CONFIG_get();
  /// <summary>
  /// These ids are cached as int. Code that holds ids in smaller unsigned types must widen or cast
  /// before comparing with them.
  /// </summary>
  public readonly static int XSENS_VENDOR_ID = xsensdeviceapiPINVOKE.XSENS_VENDOR_ID_get();
  public readonly static int FTDI_VENDOR_ID = xsensdeviceapiPINVOKE.FTDI_VENDOR_ID_get();
  public readonly static int ATMEL_VENDOR_ID = xsensdeviceapiPINVOKE.ATMEL_VENDOR_ID_get();
  public readonly static int ATMEL_BORROWED_PRODUCT_ID = xsensdeviceapiPINVOKE.ATMEL_BORROWED_PRODUCT_ID_get();
  public readonly static int ST_VENDOR_ID = xsensdeviceapiPINVOKE.ST_VENDOR_ID_get();
  /// <summary>
  /// These ids are fetched once like the rest. Since they are fields, reading them after
  /// initialization costs no further native call.
  /// </summary>
  public readonly static int XS_BID_MASTER = xsensdeviceapiPINVOKE.XS_BID_MASTER_get();
  public readonly static int XS_BID_BROADCAST = xsensdeviceapiPINVOKE.XS_BID_BROADCAST_get();
  public readonly static int XS_BID_MT = xsensdeviceapiPINVOKE.XS_BID_MT_get();
  public readonly static int XS_BID_INVALID = xsensdeviceapiPINVOKE.XS_BID_INVALID_get();
  public readonly static int XS_BID_DYNAMIC = xsensdeviceapiPINVOKE.XS_BID_DYNAMIC_get();
  public readonly static int XS_EXTOUTPUTMODE_DISABLED = xsensdeviceapiPINVOKE.XS_EXTOUTPUTMODE_DISABLED_get();
  public readonly static int XS_EXTOUTPUTMODE_EULER = xsensdeviceapiPINVOKE.XS_EXTOUTPUTMODE_EULER_get();
  /// <summary>
  /// The message-layout ints in this run are cached once. Any code that sizes buffers from them
  /// gets the values native code reported during type initialization.
  /// </summary>
  public readonly static int XS_PREAMBLE = xsensdeviceapiPINVOKE.XS_PREAMBLE_get();
  public readonly static int XS_EXTLENCODE = xsensdeviceapiPINVOKE.XS_EXTLENCODE_get();
  public readonly static int XS_LEN_MSGHEADER = xsensdeviceapiPINVOKE.XS_LEN_MSGHEADER_get();
  public readonly static int XS_LEN_MSGEXTHEADER = xsensdeviceapiPINVOKE.XS_LEN_MSGEXTHEADER_get();
  public readonly static int XS_LEN_MSGHEADERCS = xsensdeviceapiPINVOKE.XS_LEN_MSGHEADERCS_get();
  public readonly static int XS_LEN_MSGEXTHEADERCS = xsensdeviceapiPINVOKE.XS_LEN_MSGEXTHEADERCS_get();
  public readonly static int XS_LEN_CHECKSUM = xsensdeviceapiPINVOKE.XS_LEN_CHECKSUM_get();
  public readonly static int XS_LEN_UNSIGSHORT = xsensdeviceapiPINVOKE.XS_LEN_UNSIGSHORT_get();
  public readonly static int XS_LEN_UNSIGINT = xsensdeviceapiPINVOKE.XS_LEN_UNSIGINT_get();
  public readonly static int XS_LEN_FLOAT = xsensdeviceapiPINVOKE.XS_LEN_FLOAT_get();
  public readonly static int XS_MAXDATALEN = xsensdeviceapiPINVOKE.XS_MAXDATALEN_get();
  public readonly static int XS_MAXSHORTDATALEN = xsensdeviceapiPINVOKE.XS_MAXSHORTDATALEN_get();
  public readonly static int XS_MAXMSGLEN = xsensdeviceapiPINVOKE.XS_MAXMSGLEN_get();
  public readonly static int XS_MAXSHORTMSGLEN = xsensdeviceapiPINVOKE.XS_MAXSHORTMSGLEN_get();
  public readonly static int XS_MAXGARBAGE = xsensdeviceapiPINVOKE.XS_MAXGARBAGE_get();
  /// <summary>
  /// Shift amounts are stored as int. In C# a shift count on an int uses only its low five bits, so
  /// very large values wrap.
  /// </summary>
  public readonly static int FSFL_ClipAccShift = xsensdeviceapiPINVOKE.FSFL_ClipAccShift_get();
  public readonly static int FSFL_ClipGyrShift = xsensdeviceapiPINVOKE.FSFL_ClipGyrShift_get();
  public readonly static int FSFL_ClipMagshift = xsensdeviceapiPINVOKE.FSFL_ClipMagshift_get();
  public readonly static int FSFL_RotationShift = xsensdeviceapiPINVOKE.FSFL_RotationShift_get();
  /// <summary>
  /// Masks and shifts are plain ints here, and no helper in this class applies them. Any combining
  /// with device ids happens outside this file.
  /// </summary>
  public readonly static int XS_DID_TYPEL_MASK = xsensdeviceapiPINVOKE.XS_DID_TYPEL_MASK_get();
  public readonly static int XS_DID_TYPEH_MASK = xsensdeviceapiPINVOKE.XS_DID_TYPEH_MASK_get();
  public readonly static int XS_DID_GPL_MASK = xsensdeviceapiPINVOKE.XS_DID_GPL_MASK_get();
  public readonly static int XS_DID_GPH_MASK = xsensdeviceapiPINVOKE.XS_DID_GPH_MASK_get();
  public readonly static int XS_DID_TYPE_MASK = xsensdeviceapiPINVOKE.XS_DID_TYPE_MASK_get();
  public readonly static int XS_DID_GP_MASK = xsensdeviceapiPINVOKE.XS_DID_GP_MASK_get();
  public readonly static int XS_DID_MK4TYPE_MASK = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MASK_get();
  public readonly static int XS_DID_ID_MASK = xsensdeviceapiPINVOKE.XS_DID_ID_MASK_get();
  public readonly static int XS_DID_FULLTYPE_MASK = xsensdeviceapiPINVOKE.XS_DID_FULLTYPE_MASK_get();
  public readonly static int XS_DID_TYPEL_SHIFT = xsensdeviceapiPINVOKE.XS_DID_TYPEL_SHIFT_get();
  public readonly static int XS_DID_TYPEH_SHIFT = xsensdeviceapiPINVOKE.XS_DID_TYPEH_SHIFT_get();
  public readonly static int XS_DID_GPL_SHIFT = xsensdeviceapiPINVOKE.XS_DID_GPL_SHIFT_get();
  public readonly static int XS_DID_GPH_SHIFT = xsensdeviceapiPINVOKE.XS_DID_GPH_SHIFT_get();
  /// <summary>
  /// The TYPEH, TYPEL, GPL and TYPE groups that follow are independent fields. Adding or removing
  /// one changes only the number of native calls made at initialization.
  /// </summary>
  public readonly static int XS_DID_TYPEH_INTERNAL = xsensdeviceapiPINVOKE.XS_DID_TYPEH_INTERNAL_get();
  public readonly static int XS_DID_TYPEH_XM = xsensdeviceapiPINVOKE.XS_DID_TYPEH_XM_get();
  public readonly static int XS_DID_TYPEH_AWINDAMASTER = xsensdeviceapiPINVOKE.XS_DID_TYPEH_AWINDAMASTER_get();
  public readonly static int XS_DID_TYPEH_MTI_MTX = xsensdeviceapiPINVOKE.XS_DID_TYPEH_MTI_MTX_get();
  public readonly static int XS_DID_TYPEH_MTIG = xsensdeviceapiPINVOKE.XS_DID_TYPEH_MTIG_get();
  public readonly static int XS_DID_TYPEH_MT_X0 = xsensdeviceapiPINVOKE.XS_DID_TYPEH_MT_X0_get();
  public readonly static int XS_DID_TYPEH_MT_X00 = xsensdeviceapiPINVOKE.XS_DID_TYPEH_MT_X00_get();
  public readonly static int XS_DID_TYPEH_MTX2_MTW2 = xsensdeviceapiPINVOKE.XS_DID_TYPEH_MTX2_MTW2_get();
  public readonly static int XS_DID_TYPEH_BODYPACK = xsensdeviceapiPINVOKE.XS_DID_TYPEH_BODYPACK_get();
  public readonly static int XS_DID_TYPEH_MT_X_MPU = xsensdeviceapiPINVOKE.XS_DID_TYPEH_MT_X_MPU_get();
  public readonly static int XS_DID_TYPEH_MT_X_FIS = xsensdeviceapiPINVOKE.XS_DID_TYPEH_MT_X_FIS_get();
  public readonly static int XS_DID_TYPEL_STATION = xsensdeviceapiPINVOKE.XS_DID_TYPEL_STATION_get();
  public readonly static int XS_DID_TYPEL_DONGLE = xsensdeviceapiPINVOKE.XS_DID_TYPEL_DONGLE_get();
  public readonly static int XS_DID_TYPEL_OEM = xsensdeviceapiPINVOKE.XS_DID_TYPEL_OEM_get();
  public readonly static int XS_DID_TYPEL_SYNCSTATION = xsensdeviceapiPINVOKE.XS_DID_TYPEL_SYNCSTATION_get();
  public readonly static int XS_DID_TYPEL_BUS_MASTER = xsensdeviceapiPINVOKE.XS_DID_TYPEL_BUS_MASTER_get();
  public readonly static int XS_DID_TYPEL_RS232 = xsensdeviceapiPINVOKE.XS_DID_TYPEL_RS232_get();
  public readonly static int XS_DID_TYPEL_RS422 = xsensdeviceapiPINVOKE.XS_DID_TYPEL_RS422_get();
  public readonly static int XS_DID_TYPEL_RS485XM = xsensdeviceapiPINVOKE.XS_DID_TYPEL_RS485XM_get();
  public readonly static int XS_DID_TYPEL_RS485 = xsensdeviceapiPINVOKE.XS_DID_TYPEL_RS485_get();
  public readonly static int XS_DID_TYPEL_WIRELESS = xsensdeviceapiPINVOKE.XS_DID_TYPEL_WIRELESS_get();
  public readonly static int XS_DID_TYPEL_MULTI = xsensdeviceapiPINVOKE.XS_DID_TYPEL_MULTI_get();
  /// <summary>
  /// Each XS_DID_GPL_ value is fetched by its own getter. The digits in a name are part of the
  /// identifier only, and the value is whatever native code returns.
  /// </summary>
  public readonly static int XS_DID_GPL_1 = xsensdeviceapiPINVOKE.XS_DID_GPL_1_get();
  public readonly static int XS_DID_GPL_2 = xsensdeviceapiPINVOKE.XS_DID_GPL_2_get();
  public readonly static int XS_DID_GPL_3 = xsensdeviceapiPINVOKE.XS_DID_GPL_3_get();
  public readonly static int XS_DID_GPL_10 = xsensdeviceapiPINVOKE.XS_DID_GPL_10_get();
  public readonly static int XS_DID_GPL_20 = xsensdeviceapiPINVOKE.XS_DID_GPL_20_get();
  public readonly static int XS_DID_GPL_30 = xsensdeviceapiPINVOKE.XS_DID_GPL_30_get();
  public readonly static int XS_DID_GPL_100 = xsensdeviceapiPINVOKE.XS_DID_GPL_100_get();
  public readonly static int XS_DID_GPL_200 = xsensdeviceapiPINVOKE.XS_DID_GPL_200_get();
  public readonly static int XS_DID_GPL_300 = xsensdeviceapiPINVOKE.XS_DID_GPL_300_get();
  public readonly static int XS_DID_GPL_400 = xsensdeviceapiPINVOKE.XS_DID_GPL_400_get();
  public readonly static int XS_DID_GPL_500 = xsensdeviceapiPINVOKE.XS_DID_GPL_500_get();
  public readonly static int XS_DID_GPL_600 = xsensdeviceapiPINVOKE.XS_DID_GPL_600_get();
  public readonly static int XS_DID_GPL_700 = xsensdeviceapiPINVOKE.XS_DID_GPL_700_get();
  public readonly static int XS_DID_GPL_800 = xsensdeviceapiPINVOKE.XS_DID_GPL_800_get();
  public readonly static int XS_DID_GPL_900 = xsensdeviceapiPINVOKE.XS_DID_GPL_900_get();
  public readonly static int XS_DID_GPL_IMU = xsensdeviceapiPINVOKE.XS_DID_GPL_IMU_get();
  public readonly static int XS_DID_GPL_VRU = xsensdeviceapiPINVOKE.XS_DID_GPL_VRU_get();
  public readonly static int XS_DID_GPL_AHRS = xsensdeviceapiPINVOKE.XS_DID_GPL_AHRS_get();
  public readonly static int XS_DID_GPL_AWINDA2 = xsensdeviceapiPINVOKE.XS_DID_GPL_AWINDA2_get();
  public readonly static int XS_DID_GPL_AHRSGNSS = xsensdeviceapiPINVOKE.XS_DID_GPL_AHRSGNSS_get();
  public readonly static int XS_DID_GPL_AHRSGNSSG = xsensdeviceapiPINVOKE.XS_DID_GPL_AHRSGNSSG_get();
  public readonly static int XS_DID_GPL_GNSSINS = xsensdeviceapiPINVOKE.XS_DID_GPL_GNSSINS_get();
  public readonly static int XS_DID_GPL_GNSSINSG = xsensdeviceapiPINVOKE.XS_DID_GPL_GNSSINSG_get();
  public readonly static int XS_DID_TYPE_XBUS_MASTER = xsensdeviceapiPINVOKE.XS_DID_TYPE_XBUS_MASTER_get();
  public readonly static int XS_DID_TYPE_AWINDA = xsensdeviceapiPINVOKE.XS_DID_TYPE_AWINDA_get();
  public readonly static int XS_DID_TYPE_AWINDA_STATION = xsensdeviceapiPINVOKE.XS_DID_TYPE_AWINDA_STATION_get();
  public readonly static int XS_DID_TYPE_AWINDA_DONGLE = xsensdeviceapiPINVOKE.XS_DID_TYPE_AWINDA_DONGLE_get();
  public readonly static int XS_DID_TYPE_AWINDA_OEM = xsensdeviceapiPINVOKE.XS_DID_TYPE_AWINDA_OEM_get();
  public readonly static int XS_DID_TYPE_SYNCSTATION = xsensdeviceapiPINVOKE.XS_DID_TYPE_SYNCSTATION_get();
  public readonly static int XS_DID_FULLTYPE_AWINDA1_STATION = xsensdeviceapiPINVOKE.XS_DID_FULLTYPE_AWINDA1_STATION_get();
  public readonly static int XS_DID_FULLTYPE_AWINDA1_DONGLE = xsensdeviceapiPINVOKE.XS_DID_FULLTYPE_AWINDA1_DONGLE_get();
  public readonly static int XS_DID_FULLTYPE_AWINDA1_OEM = xsensdeviceapiPINVOKE.XS_DID_FULLTYPE_AWINDA1_OEM_get();
  public readonly static int XS_DID_FULLTYPE_SYNCSTATION1 = xsensdeviceapiPINVOKE.XS_DID_FULLTYPE_SYNCSTATION1_get();
  public readonly static int XS_DID_FULLTYPE_AWINDA2_STATION = xsensdeviceapiPINVOKE.XS_DID_FULLTYPE_AWINDA2_STATION_get();
  public readonly static int XS_DID_FULLTYPE_AWINDA2_DONGLE = xsensdeviceapiPINVOKE.XS_DID_FULLTYPE_AWINDA2_DONGLE_get();
  public readonly static int XS_DID_FULLTYPE_AWINDA2_OEM = xsensdeviceapiPINVOKE.XS_DID_FULLTYPE_AWINDA2_OEM_get();
  public readonly static int XS_DID_FULLTYPE_SYNCSTATION2 = xsensdeviceapiPINVOKE.XS_DID_FULLTYPE_SYNCSTATION2_get();
  public readonly static int XS_DID_TYPE_MTW1 = xsensdeviceapiPINVOKE.XS_DID_TYPE_MTW1_get();
  public readonly static int XS_DID_TYPE_MTIX_RS232 = xsensdeviceapiPINVOKE.XS_DID_TYPE_MTIX_RS232_get();
  public readonly static int XS_DID_TYPE_MTIX_RS422 = xsensdeviceapiPINVOKE.XS_DID_TYPE_MTIX_RS422_get();
  public readonly static int XS_DID_TYPE_MTIX_RS485 = xsensdeviceapiPINVOKE.XS_DID_TYPE_MTIX_RS485_get();
  public readonly static int XS_DID_TYPE_MTX_XBUS = xsensdeviceapiPINVOKE.XS_DID_TYPE_MTX_XBUS_get();
  public readonly static int XS_DID_TYPE_MTX2 = xsensdeviceapiPINVOKE.XS_DID_TYPE_MTX2_get();
  public readonly static int XS_DID_TYPE_MTW2 = xsensdeviceapiPINVOKE.XS_DID_TYPE_MTW2_get();
  /// <summary>
  /// These are fetched like the other device-id fields. Their values come only from native code, so
  /// this file does not show how they relate to each other.
  /// </summary>
  public readonly static int XS_DID_MK4TYPE_MT_1_FIS = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_1_FIS_get();
  public readonly static int XS_DID_MK4TYPE_MT_2_FIS = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_2_FIS_get();
  public readonly static int XS_DID_MK4TYPE_MT_3_FIS = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_3_FIS_get();
  public readonly static int XS_DID_MK4TYPE_MT_1_MPU = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_1_MPU_get();
  public readonly static int XS_DID_MK4TYPE_MT_2_MPU = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_2_MPU_get();
  public readonly static int XS_DID_MK4TYPE_MT_3_MPU = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_3_MPU_get();
  public readonly static int XS_DID_MK4TYPE_MT_10 = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_10_get();
  public readonly static int XS_DID_MK4TYPE_MT_20 = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_20_get();
  public readonly static int XS_DID_MK4TYPE_MT_30 = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_30_get();
  public readonly static int XS_DID_MK4TYPE_MT_100 = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_100_get();
  public readonly static int XS_DID_MK4TYPE_MT_200 = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_200_get();
  public readonly static int XS_DID_MK4TYPE_MT_300 = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_300_get();
  public readonly static int XS_DID_MK4TYPE_MT_400 = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_400_get();
  public readonly static int XS_DID_MK4TYPE_MT_500 = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_500_get();
  public readonly static int XS_DID_MK4TYPE_MT_600 = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_600_get();
  public readonly static int XS_DID_MK4TYPE_MT_700 = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_700_get();
  public readonly static int XS_DID_MK4TYPE_MT_800 = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_800_get();
  public readonly static int XS_DID_MK4TYPE_MT_900 = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_900_get();
  public readonly static int XS_DID_BROADCAST = xsensdeviceapiPINVOKE.XS_DID_BROADCAST_get();
  public readonly static int XS_DID_MASTER = xsensdeviceapiPINVOKE.XS_DID_MASTER_get();
  public readonly static int XS_DID_ABMCLOCKMASTER = xsensdeviceapiPINVOKE.XS_DID_ABMCLOCKMASTER_get();
  /// <summary>
  /// A single range-start field. Any range end or comparison logic lives outside this class.
  /// </summary>
  public readonly static int XS_DID_MK4TYPE_MT_710_RANGE_START = xsensdeviceapiPINVOKE.XS_DID_MK4TYPE_MT_710_RANGE_START_get();
  public readonly static int XS_DID_TYPEH_FAIRCHILD_DEVICE = xsensdeviceapiPINVOKE.XS_DID_TYPEH_FAIRCHILD_DEVICE_get();
  public readonly static int XS_DID_TYPEL_FIS1100EVK = xsensdeviceapiPINVOKE.XS_DID_TYPEL_FIS1100EVK_get();
  public readonly static int XS_DID_TYPE_FIS1100EVK = xsensdeviceapiPINVOKE.XS_DID_TYPE_FIS1100EVK_get();
  /// <summary>
  /// A limit cached as an int. Code that checks lengths against it reads the same number for the
  /// whole lifetime of the application domain.
  /// </summary>
  public readonly static int XS_MAX_FILENAME_LENGTH = xsensdeviceapiPINVOKE.XS_MAX_FILENAME_LENGTH_get();
  public readonly static int XS_MAX_OUTPUTCONFIGURATIONS = xsensdeviceapiPINVOKE.XS_MAX_OUTPUTCONFIGURATIONS_get();
  public readonly static int XS_RSSI_MAX = xsensdeviceapiPINVOKE.XS_RSSI_MAX_get();
  public readonly static int XS_RSSI_UNKNOWN = xsensdeviceapiPINVOKE.XS_RSSI_UNKNOWN_get();
  public readonly static int XSSOCKET_INFINITE_TIMEOUT = xsensdeviceapiPINVOKE.XSSOCKET_INFINITE_TIMEOUT_get();
  /// <summary>
  /// The native side's build settings are exposed as ints as well and read the same way as every
  /// other field.
  /// </summary>
  public readonly static int WINVER = xsensdeviceapiPINVOKE.WINVER_get();
  public readonly static int _WIN32_WINNT = xsensdeviceapiPINVOKE._WIN32_WINNT_get();
  public readonly static int _WIN32_WINDOWS = xsensdeviceapiPINVOKE._WIN32_WINDOWS_get();
  public readonly static int _WIN32_IE = xsensdeviceapiPINVOKE._WIN32_IE_get();
  public readonly static int XS_DEFAULT_UPDATE_RATE = xsensdeviceapiPINVOKE.XS_DEFAULT_UPDATE_RATE_get();
  public readonly static int XS_DEFAULT_PERIOD = xsensdeviceapiPINVOKE.XS_DEFAULT_PERIOD_get();
  public readonly static int XS_DEFAULT_SKIP = xsensdeviceapiPINVOKE.XS_DEFAULT_SKIP_get();
  /// <summary>
  /// The filter-profile limits here are ints read once, like their neighbours.
  /// </summary>
  public readonly static int XS_MAX_FILTERPROFILES = xsensdeviceapiPINVOKE.XS_MAX_FILTERPROFILES_get();
  public readonly static int XS_LEN_FILTERPROFILELABEL_TERM = xsensdeviceapiPINVOKE.XS_LEN_FILTERPROFILELABEL_TERM_get();
  public readonly static int XS_MAX_FILTERPROFILES_IN_MT = xsensdeviceapiPINVOKE.XS_MAX_FILTERPROFILES_IN_MT_get();
  /// <summary>
  /// These index fields are plain ints. Nothing in this class uses them to read message bytes.
  /// </summary>
  public readonly static int XS_IND_PREAMBLE = xsensdeviceapiPINVOKE.XS_IND_PREAMBLE_get();
  public readonly static int XS_IND_BID = xsensdeviceapiPINVOKE.XS_IND_BID_get();
  public readonly static int XS_IND_MID = xsensdeviceapiPINVOKE.XS_IND_MID_get();
  public readonly static int XS_IND_LEN = xsensdeviceapiPINVOKE.XS_IND_LEN_get();
  public readonly static int XS_IND_DATA0 = xsensdeviceapiPINVOKE.XS_IND_DATA0_get();
  public readonly static int XS_IND_LENEXTH = xsensdeviceapiPINVOKE.XS_IND_LENEXTH_get();
  public readonly static int XS_IND_LENEXTL = xsensdeviceapiPINVOKE.XS_IND_LENEXTL_get();
  public readonly static int XS_IND_DATAEXT0 = xsensdeviceapiPINVOKE.XS_IND_DATAEXT0_get();
  /// <summary>
  /// The long run of XS_LEN_ fields each costs one native call during type initialization. That
  /// cost is paid up front, on first static field access, not spread over later reads.
  /// </summary>
  public readonly static int XS_SELFTEST_OK = xsensdeviceapiPINVOKE.XS_SELFTEST_OK_get();
  public readonly static int XS_LEN_TRANSPORTMODE = xsensdeviceapiPINVOKE.XS_LEN_TRANSPORTMODE_get();
  public readonly static int XS_LEN_DEVICEID = xsensdeviceapiPINVOKE.XS_LEN_DEVICEID_get();
  public readonly static int XS_LEN_INITBUSRESULTS = xsensdeviceapiPINVOKE.XS_LEN_INITBUSRESULTS_get();
  public readonly static int XS_LEN_PERIOD = xsensdeviceapiPINVOKE.XS_LEN_PERIOD_get();
  public readonly static int XS_LEN_BUSPWR = xsensdeviceapiPINVOKE.XS_LEN_BUSPWR_get();
  public readonly static int XS_LEN_DATALENGTH = xsensdeviceapiPINVOKE.XS_LEN_DATALENGTH_get();
  public readonly static int XS_LEN_CONFIGURATION = xsensdeviceapiPINVOKE.XS_LEN_CONFIGURATION_get();
  public readonly static int XS_LEN_FIRMWAREREV = xsensdeviceapiPINVOKE.XS_LEN_FIRMWAREREV_get();
  public readonly static int XS_LEN_BTDISABLE = xsensdeviceapiPINVOKE.XS_LEN_BTDISABLE_get();
  public readonly static int XS_LEN_OPMODE = xsensdeviceapiPINVOKE.XS_LEN_OPMODE_get();
  public readonly static int XS_LEN_BAUDRATE = xsensdeviceapiPINVOKE.XS_LEN_BAUDRATE_get();
  public readonly static int XS_LEN_SYNCMODE = xsensdeviceapiPINVOKE.XS_LEN_SYNCMODE_get();
  public readonly static int XS_LEN_PRODUCTCODE = xsensdeviceapiPINVOKE.XS_LEN_PRODUCTCODE_get();
  public readonly static int XS_LEN_PROCESSINGFLAGS = xsensdeviceapiPINVOKE.XS_LEN_PROCESSINGFLAGS_get();
  public readonly static int XS_LEN_XMPWROFF = xsensdeviceapiPINVOKE.XS_LEN_XMPWROFF_get();
  public readonly static int XS_LEN_OUTPUTMODE = xsensdeviceapiPINVOKE.XS_LEN_OUTPUTMODE_get();
  public readonly static int XS_LEN_OUTPUTSETTINGS = xsensdeviceapiPINVOKE.XS_LEN_OUTPUTSETTINGS_get();
  public readonly static int XS_LEN_OUTPUTSKIPFACTOR = xsensdeviceapiPINVOKE.XS_LEN_OUTPUTSKIPFACTOR_get();
  public readonly static int XS_LEN_SYNCINMODE = xsensdeviceapiPINVOKE.XS_LEN_SYNCINMODE_get();
  public readonly static int XS_LEN_SYNCINSKIPFACTOR = xsensdeviceapiPINVOKE.XS_LEN_SYNCINSKIPFACTOR_get();
  public readonly static int XS_LEN_SYNCINOFFSET = xsensdeviceapiPINVOKE.XS_LEN_SYNCINOFFSET_get();
  public readonly static int XS_LEN_SYNCOUTMODE = xsensdeviceapiPINVOKE.XS_LEN_SYNCOUTMODE_get();
  public readonly static int XS_LEN_SYNCOUTSKIPFACTOR = xsensdeviceapiPINVOKE.XS_LEN_SYNCOUTSKIPFACTOR_get();
  public readonly static int XS_LEN_SYNCOUTOFFSET = xsensdeviceapiPINVOKE.XS_LEN_SYNCOUTOFFSET_get();
  public readonly static int XS_LEN_SYNCOUTPULSEWIDTH = xsensdeviceapiPINVOKE.XS_LEN_SYNCOUTPULSEWIDTH_get();
  public readonly static int XS_LEN_ERRORMODE = xsensdeviceapiPINVOKE.XS_LEN_ERRORMODE_get();
  public readonly static int XS_LEN_TRANSMITDELAY = xsensdeviceapiPINVOKE.XS_LEN_TRANSMITDELAY_get();
  public readonly static int XS_LEN_OBJECTALIGNMENT = xsensdeviceapiPINVOKE.XS_LEN_OBJECTALIGNMENT_get();
  public readonly static int XS_LEN_ALIGNMENTROTATION = xsensdeviceapiPINVOKE.XS_LEN_ALIGNMENTROTATION_get();
  public readonly static int XS_LEN_XMERRORMODE = xsensdeviceapiPINVOKE.XS_LEN_XMERRORMODE_get();
  public readonly static int XS_LEN_BUFFERSIZE = xsensdeviceapiPINVOKE.XS_LEN_BUFFERSIZE_get();
  public readonly static int XS_LEN_HEADING = xsensdeviceapiPINVOKE.XS_LEN_HEADING_get();
  public readonly static int XS_LEN_MAGNETICFIELD = xsensdeviceapiPINVOKE.XS_LEN_MAGNETICFIELD_get();
  public readonly static int XS_LEN_LOCATIONID = xsensdeviceapiPINVOKE.XS_LEN_LOCATIONID_get();
  public readonly static int XS_LEN_EXTOUTPUTMODE = xsensdeviceapiPINVOKE.XS_LEN_EXTOUTPUTMODE_get();
  public readonly static int XS_LEN_INITTRACKMODE = xsensdeviceapiPINVOKE.XS_LEN_INITTRACKMODE_get();
  public readonly static int XS_LEN_STOREFILTERSTATE = xsensdeviceapiPINVOKE.XS_LEN_STOREFILTERSTATE_get();
  public readonly static int XS_LEN_UTCTIME = xsensdeviceapiPINVOKE.XS_LEN_UTCTIME_get();
  public readonly static int XS_LEN_FILTERPROFILELABEL = xsensdeviceapiPINVOKE.XS_LEN_FILTERPROFILELABEL_get();
  public readonly static int XS_LEN_FILTERPROFILEFULL = xsensdeviceapiPINVOKE.XS_LEN_FILTERPROFILEFULL_get();
  public readonly static int XS_LEN_AVAILABLEFILTERPROFILES = xsensdeviceapiPINVOKE.XS_LEN_AVAILABLEFILTERPROFILES_get();
  public readonly static int XS_LEN_REQFILTERPROFILEACK = xsensdeviceapiPINVOKE.XS_LEN_REQFILTERPROFILEACK_get();
  public readonly static int XS_LEN_SETFILTERPROFILE = xsensdeviceapiPINVOKE.XS_LEN_SETFILTERPROFILE_get();
  public readonly static int XS_LEN_GRAVITYMAGNITUDE = xsensdeviceapiPINVOKE.XS_LEN_GRAVITYMAGNITUDE_get();
  public readonly static int XS_LEN_GPSLEVERARM = xsensdeviceapiPINVOKE.XS_LEN_GPSLEVERARM_get();
  public readonly static int XS_LEN_LATLONALT = xsensdeviceapiPINVOKE.XS_LEN_LATLONALT_get();
  public readonly static int XS_LEN_SETNOROTATION = xsensdeviceapiPINVOKE.XS_LEN_SETNOROTATION_get();
  public readonly static int XS_LEN_FILTERSETTINGS = xsensdeviceapiPINVOKE.XS_LEN_FILTERSETTINGS_get();
  public readonly static int XS_LEN_AMD = xsensdeviceapiPINVOKE.XS_LEN_AMD_get();
  public readonly static int XS_LEN_RESETORIENTATION = xsensdeviceapiPINVOKE.XS_LEN_RESETORIENTATION_get();
  public readonly static int XS_LEN_GPSSTATUS = xsensdeviceapiPINVOKE.XS_LEN_GPSSTATUS_get();
  public readonly static int XS_LEN_CLIENTUSAGE = xsensdeviceapiPINVOKE.XS_LEN_CLIENTUSAGE_get();
  public readonly static int XS_LEN_CLIENTPRIORITY = xsensdeviceapiPINVOKE.XS_LEN_CLIENTPRIORITY_get();
  public readonly static int XS_LEN_WIRELESSCONFIG = xsensdeviceapiPINVOKE.XS_LEN_WIRELESSCONFIG_get();
  public readonly static int XS_LEN_INFOREQUEST = xsensdeviceapiPINVOKE.XS_LEN_INFOREQUEST_get();
  public readonly static int XS_LEN_SETOUTPUTTRIGGER = xsensdeviceapiPINVOKE.XS_LEN_SETOUTPUTTRIGGER_get();
  public readonly static int XS_LEN_SETINPUTTRIGGER = xsensdeviceapiPINVOKE.XS_LEN_SETINPUTTRIGGER_get();
  public readonly static int XS_LEN_RAWDATA = xsensdeviceapiPINVOKE.XS_LEN_RAWDATA_get();
  public readonly static int XS_LEN_CALIBDATA = xsensdeviceapiPINVOKE.XS_LEN_CALIBDATA_get();
  public readonly static int XS_LEN_CALIB_ACCDATA = xsensdeviceapiPINVOKE.XS_LEN_CALIB_ACCDATA_get();
  public readonly static int XS_LEN_CALIB_GYRDATA = xsensdeviceapiPINVOKE.XS_LEN_CALIB_GYRDATA_get();
  public readonly static int XS_LEN_CALIB_MAGDATA = xsensdeviceapiPINVOKE.XS_LEN_CALIB_MAGDATA_get();
  public readonly static int XS_LEN_ORIENT_QUATDATA = xsensdeviceapiPINVOKE.XS_LEN_ORIENT_QUATDATA_get();
  public readonly static int XS_LEN_ORIENT_EULERDATA = xsensdeviceapiPINVOKE.XS_LEN_ORIENT_EULERDATA_get();
  public readonly static int XS_LEN_ORIENT_MATRIXSTA = xsensdeviceapiPINVOKE.XS_LEN_ORIENT_MATRIXSTA_get();
  public readonly static int XS_LEN_SAMPLECNT = xsensdeviceapiPINVOKE.XS_LEN_SAMPLECNT_get();
  public readonly static int XS_LEN_TEMPDATA = xsensdeviceapiPINVOKE.XS_LEN_TEMPDATA_get();
  public readonly static int XS_LEN_CALIBDATA_FLT = xsensdeviceapiPINVOKE.XS_LEN_CALIBDATA_FLT_get();
  public readonly static int XS_LEN_TEMPDATA_FLT = xsensdeviceapiPINVOKE.XS_LEN_TEMPDATA_FLT_get();
  public readonly static int XS_LEN_ORIENT_QUATDATA_FLT = xsensdeviceapiPINVOKE.XS_LEN_ORIENT_QUATDATA_FLT_get();
  public readonly static int XS_LEN_ORIENT_EULERDATA_FLT = xsensdeviceapiPINVOKE.XS_LEN_ORIENT_EULERDATA_FLT_get();
  public readonly static int XS_LEN_ORIENT_MATRIXSTA_FLT = xsensdeviceapiPINVOKE.XS_LEN_ORIENT_MATRIXSTA_FLT_get();
  /// <summary>
  /// Cached like the rest. Comparing a setting against it is a plain int comparison with no managed
  /// meaning attached.
  /// </summary>
  public readonly static int XS_INVALIDSETTINGVALUE = xsensdeviceapiPINVOKE.XS_INVALIDSETTINGVALUE_get();
  /// <summary>
  /// The XS_CONF_ offsets and their ...LEN partners below are separate fields. Nothing here keeps
  /// an offset and its length consistent.
  /// </summary>
  public readonly static int XS_CONF_MASTERDID = xsensdeviceapiPINVOKE.XS_CONF_MASTERDID_get();
  public readonly static int XS_CONF_PERIOD = xsensdeviceapiPINVOKE.XS_CONF_PERIOD_get();
  public readonly static int XS_CONF_OUTPUTSKIPFACTOR = xsensdeviceapiPINVOKE.XS_CONF_OUTPUTSKIPFACTOR_get();
  public readonly static int XS_CONF_SYNCIN_MODE = xsensdeviceapiPINVOKE.XS_CONF_SYNCIN_MODE_get();
  public readonly static int XS_CONF_SYNCIN_SKIPFACTOR = xsensdeviceapiPINVOKE.XS_CONF_SYNCIN_SKIPFACTOR_get();
  public readonly static int XS_CONF_SYNCIN_OFFSET = xsensdeviceapiPINVOKE.XS_CONF_SYNCIN_OFFSET_get();
  public readonly static int XS_CONF_DATE = xsensdeviceapiPINVOKE.XS_CONF_DATE_get();
  public readonly static int XS_CONF_TIME = xsensdeviceapiPINVOKE.XS_CONF_TIME_get();
  public readonly static int XS_CONF_NUMDEVICES = xsensdeviceapiPINVOKE.XS_CONF_NUMDEVICES_get();
  public readonly static int XS_CONF_DID = xsensdeviceapiPINVOKE.XS_CONF_DID_get();
  public readonly static int XS_CONF_DATALENGTH = xsensdeviceapiPINVOKE.XS_CONF_DATALENGTH_get();
  public readonly static int XS_CONF_OUTPUTMODE = xsensdeviceapiPINVOKE.XS_CONF_OUTPUTMODE_get();
  public readonly static int XS_CONF_OUTPUTSETTINGS = xsensdeviceapiPINVOKE.XS_CONF_OUTPUTSETTINGS_get();
  public readonly static int XS_CONF_BLOCKLEN = xsensdeviceapiPINVOKE.XS_CONF_BLOCKLEN_get();
  /// <summary>
  /// The length half of the configuration layout. These are also plain ints fixed at
  /// initialization.
  /// </summary>
  public readonly static int XS_CONF_MASTERDIDLEN = xsensdeviceapiPINVOKE.XS_CONF_MASTERDIDLEN_get();
  public readonly static int XS_CONF_PERIODLEN = xsensdeviceapiPINVOKE.XS_CONF_PERIODLEN_get();
  public readonly static int XS_CONF_OUTPUTSKIPFACTORLEN = xsensdeviceapiPINVOKE.XS_CONF_OUTPUTSKIPFACTORLEN_get();
  public readonly static int XS_CONF_SYNCIN_MODELEN = xsensdeviceapiPINVOKE.XS_CONF_SYNCIN_MODELEN_get();
  public readonly static int XS_CONF_SYNCIN_SKIPFACTORLEN = xsensdeviceapiPINVOKE.XS_CONF_SYNCIN_SKIPFACTORLEN_get();
  public readonly static int XS_CONF_SYNCIN_OFFSETLEN = xsensdeviceapiPINVOKE.XS_CONF_SYNCIN_OFFSETLEN_get();
  public readonly static int XS_CONF_DATELEN = xsensdeviceapiPINVOKE.XS_CONF_DATELEN_get();
  public readonly static int XS_CONF_TIMELEN = xsensdeviceapiPINVOKE.XS_CONF_TIMELEN_get();
  public readonly static int XS_CONF_RESERVED_CLIENTLEN = xsensdeviceapiPINVOKE.XS_CONF_RESERVED_CLIENTLEN_get();
  public readonly static int XS_CONF_RESERVED_HOSTLEN = xsensdeviceapiPINVOKE.XS_CONF_RESERVED_HOSTLEN_get();
  public readonly static int XS_CONF_NUMDEVICESLEN = xsensdeviceapiPINVOKE.XS_CONF_NUMDEVICESLEN_get();
  public readonly static int XS_CONF_DIDLEN = xsensdeviceapiPINVOKE.XS_CONF_DIDLEN_get();
  public readonly static int XS_CONF_DATALENGTHLEN = xsensdeviceapiPINVOKE.XS_CONF_DATALENGTHLEN_get();
  public readonly static int XS_CONF_OUTPUTMODELEN = xsensdeviceapiPINVOKE.XS_CONF_OUTPUTMODELEN_get();
  public readonly static int XS_CONF_OUTPUTSETTINGSLEN = xsensdeviceapiPINVOKE.XS_CONF_OUTPUTSETTINGSLEN_get();
  /// <summary>
  /// The sync-clock fields are doubles, not ints, so arithmetic with them follows floating-point
  /// rules. Cast explicitly, choosing how to round, when an integer tick count is needed.
  /// </summary>
  public readonly static double XS_SYNC_CLOCKFREQMHZ = xsensdeviceapiPINVOKE.XS_SYNC_CLOCKFREQMHZ_get();
  public readonly static double XS_SYNC_CLOCK_NS_TO_TICKS = xsensdeviceapiPINVOKE.XS_SYNC_CLOCK_NS_TO_TICKS_get();
  public readonly static double XS_SYNC_CLOCK_TICKS_TO_NS = xsensdeviceapiPINVOKE.XS_SYNC_CLOCK_TICKS_TO_NS_get();
  public readonly static double XS_SYNC_CLOCK_US_TO_TICKS = xsensdeviceapiPINVOKE.XS_SYNC_CLOCK_US_TO_TICKS_get();
  public readonly static double XS_SYNC_CLOCK_TICKS_TO_US = xsensdeviceapiPINVOKE.XS_SYNC_CLOCK_TICKS_TO_US_get();
  /// <summary>
  /// Parameter selectors for sync input, read once as ints. Using them in a switch requires if
  /// chains, because they are not constants.
  /// </summary>
  public readonly static int XS_PARAM_SYNCIN_MODE = xsensdeviceapiPINVOKE.XS_PARAM_SYNCIN_MODE_get();
  public readonly static int XS_PARAM_SYNCIN_SKIPFACTOR = xsensdeviceapiPINVOKE.XS_PARAM_SYNCIN_SKIPFACTOR_get();
  public readonly static int XS_PARAM_SYNCIN_OFFSET = xsensdeviceapiPINVOKE.XS_PARAM_SYNCIN_OFFSET_get();
  /// <summary>
  /// Each mode, edge and type mask in this group is a separate cached int. Combining them with
  /// bitwise operators works on plain ints and carries no enum type safety.
  /// </summary>
  public readonly static int XS_SYNCIN_DISABLED = xsensdeviceapiPINVOKE.XS_SYNCIN_DISABLED_get();
  public readonly static int XS_SYNCIN_EDGE_RISING = xsensdeviceapiPINVOKE.XS_SYNCIN_EDGE_RISING_get();
  public readonly static int XS_SYNCIN_EDGE_FALLING = xsensdeviceapiPINVOKE.XS_SYNCIN_EDGE_FALLING_get();
  public readonly static int XS_SYNCIN_EDGE_BOTH = xsensdeviceapiPINVOKE.XS_SYNCIN_EDGE_BOTH_get();
  public readonly static int XS_SYNCIN_EDGE_MASK = xsensdeviceapiPINVOKE.XS_SYNCIN_EDGE_MASK_get();
  public readonly static int XS_SYNCIN_TYPE_DOSAMPLING = xsensdeviceapiPINVOKE.XS_SYNCIN_TYPE_DOSAMPLING_get();
  public readonly static int XS_SYNCIN_TYPE_SENDLASTDATA = xsensdeviceapiPINVOKE.XS_SYNCIN_TYPE_SENDLASTDATA_get();
  public readonly static int XS_SYNCIN_TYPE_CLOCK = xsensdeviceapiPINVOKE.XS_SYNCIN_TYPE_CLOCK_get();
  public readonly static int XS_SYNCIN_TYPE_MASK = xsensdeviceapiPINVOKE.XS_SYNCIN_TYPE_MASK_get();
  public readonly static int XS_PARAM_SYNCOUT_MODE = xsensdeviceapiPINVOKE.XS_PARAM_SYNCOUT_MODE_get();
  public readonly static int XS_PARAM_SYNCOUT_SKIPFACTOR = xsensdeviceapiPINVOKE.XS_PARAM_SYNCOUT_SKIPFACTOR_get();
  public readonly static int XS_PARAM_SYNCOUT_OFFSET = xsensdeviceapiPINVOKE.XS_PARAM_SYNCOUT_OFFSET_get();
  public readonly static int XS_PARAM_SYNCOUT_PULSEWIDTH = xsensdeviceapiPINVOKE.XS_PARAM_SYNCOUT_PULSEWIDTH_get();
  /// <summary>
  /// The sync-output fields follow the same pattern, with no enum wrapping. Mixing them up with
  /// sync-input values is not caught at compile time.
  /// </summary>
  public readonly static int XS_SYNCOUT_DISABLED = xsensdeviceapiPINVOKE.XS_SYNCOUT_DISABLED_get();
  public readonly static int XS_SYNCOUT_TYPE_TOGGLE = xsensdeviceapiPINVOKE.XS_SYNCOUT_TYPE_TOGGLE_get();
  public readonly static int XS_SYNCOUT_TYPE_PULSE = xsensdeviceapiPINVOKE.XS_SYNCOUT_TYPE_PULSE_get();
  public readonly static int XS_SYNCOUT_POL_NEG = xsensdeviceapiPINVOKE.XS_SYNCOUT_POL_NEG_get();
  public readonly static int XS_SYNCOUT_POL_POS = xsensdeviceapiPINVOKE.XS_SYNCOUT_POL_POS_get();
  public readonly static int XS_SYNCOUT_TYPE_MASK = xsensdeviceapiPINVOKE.XS_SYNCOUT_TYPE_MASK_get();
  public readonly static int XS_SYNCOUT_POL_MASK = xsensdeviceapiPINVOKE.XS_SYNCOUT_POL_MASK_get();
  /// <summary>
  /// Two init-track fields read once. They share the int type with everything else here, so the
  /// compiler cannot tell them apart from unrelated values.
  /// </summary>
  public readonly static int XS_INITTRACKMODE_DISABLED = xsensdeviceapiPINVOKE.XS_INITTRACKMODE_DISABLED_get();
  public readonly static int XS_INITTRACKMODE_ENABLED = xsensdeviceapiPINVOKE.XS_INITTRACKMODE_ENABLED_get();
  /// <summary>
  /// Filter parameter selectors cached as ints and fetched during type initialization like the
  /// rest.
  /// </summary>
  public readonly static int XS_PARAM_FILTER_GAIN = xsensdeviceapiPINVOKE.XS_PARAM_FILTER_GAIN_get();
  public readonly static int XS_PARAM_FILTER_RHO = xsensdeviceapiPINVOKE.XS_PARAM_FILTER_RHO_get();
  /// <summary>
  /// The store and do-not-store values are fetched separately. Nothing here keeps the two distinct.
  /// </summary>
  public readonly static int XS_DONOTSTORE = xsensdeviceapiPINVOKE.XS_DONOTSTORE_get();
  public readonly static int XS_STORE = xsensdeviceapiPINVOKE.XS_STORE_get();
  public readonly static int XS_AMDSETTING_DISABLED = xsensdeviceapiPINVOKE.XS_AMDSETTING_DISABLED_get();
  public readonly static int XS_AMDSETTING_ENABLED = xsensdeviceapiPINVOKE.XS_AMDSETTING_ENABLED_get();
  public readonly static int XS_PARAM_ROTSENSOR = xsensdeviceapiPINVOKE.XS_PARAM_ROTSENSOR_get();
  public readonly static int XS_PARAM_ROTLOCAL = xsensdeviceapiPINVOKE.XS_PARAM_ROTLOCAL_get();
  /// <summary>
  /// The send-raw-string and timeout groups below are also plain readonly ints filled once.
  /// </summary>
  public readonly static int XS_SENDRAWSTRING_INIT = xsensdeviceapiPINVOKE.XS_SENDRAWSTRING_INIT_get();
  public readonly static int XS_SENDRAWSTRING_DEFAULT = xsensdeviceapiPINVOKE.XS_SENDRAWSTRING_DEFAULT_get();
  public readonly static int XS_SENDRAWSTRING_SEND = xsensdeviceapiPINVOKE.XS_SENDRAWSTRING_SEND_get();
  public readonly static int XS_TO_DEFAULT = xsensdeviceapiPINVOKE.XS_TO_DEFAULT_get();
  public readonly static int XS_TO_INIT = xsensdeviceapiPINVOKE.XS_TO_INIT_get();
  public readonly static int XS_TO_RETRY = xsensdeviceapiPINVOKE.XS_TO_RETRY_get();
  /// <summary>
  /// Each XS_PERIOD_ field is a separate native read. The frequency in each name is part of the
  /// identifier only, and the value itself comes from native code.
  /// </summary>
  public readonly static int XS_PERIOD_10HZ = xsensdeviceapiPINVOKE.XS_PERIOD_10HZ_get();
  public readonly static int XS_PERIOD_12HZ = xsensdeviceapiPINVOKE.XS_PERIOD_12HZ_get();
  public readonly static int XS_PERIOD_15HZ = xsensdeviceapiPINVOKE.XS_PERIOD_15HZ_get();
  public readonly static int XS_PERIOD_16HZ = xsensdeviceapiPINVOKE.XS_PERIOD_16HZ_get();
  public readonly static int XS_PERIOD_18HZ = xsensdeviceapiPINVOKE.XS_PERIOD_18HZ_get();
  public readonly static int XS_PERIOD_20HZ = xsensdeviceapiPINVOKE.XS_PERIOD_20HZ_get();
  public readonly static int XS_PERIOD_24HZ = xsensdeviceapiPINVOKE.XS_PERIOD_24HZ_get();
  public readonly static int XS_PERIOD_25HZ = xsensdeviceapiPINVOKE.XS_PERIOD_25HZ_get();
  public readonly static int XS_PERIOD_30HZ = xsensdeviceapiPINVOKE.XS_PERIOD_30HZ_get();
  public readonly static int XS_PERIOD_32HZ = xsensdeviceapiPINVOKE.XS_PERIOD_32HZ_get();
  public readonly static int XS_PERIOD_36HZ = xsensdeviceapiPINVOKE.XS_PERIOD_36HZ_get();
  public readonly static int XS_PERIOD_40HZ = xsensdeviceapiPINVOKE.XS_PERIOD_40HZ_get();
  public readonly static int XS_PERIOD_45HZ = xsensdeviceapiPINVOKE.XS_PERIOD_45HZ_get();
  public readonly static int XS_PERIOD_48HZ = xsensdeviceapiPINVOKE.XS_PERIOD_48HZ_get();
  public readonly static int XS_PERIOD_50HZ = xsensdeviceapiPINVOKE.XS_PERIOD_50HZ_get();
  public readonly static int XS_PERIOD_60HZ = xsensdeviceapiPINVOKE.XS_PERIOD_60HZ_get();
  public readonly static int XS_PERIOD_64HZ = xsensdeviceapiPINVOKE.XS_PERIOD_64HZ_get();
  public readonly static int XS_PERIOD_72HZ = xsensdeviceapiPINVOKE.XS_PERIOD_72HZ_get();
  public readonly static int XS_PERIOD_75HZ = xsensdeviceapiPINVOKE.XS_PERIOD_75HZ_get();
  public readonly static int XS_PERIOD_80HZ = xsensdeviceapiPINVOKE.XS_PERIOD_80HZ_get();
  public readonly static int XS_PERIOD_90HZ = xsensdeviceapiPINVOKE.XS_PERIOD_90HZ_get();
  public readonly static int XS_PERIOD_96HZ = xsensdeviceapiPINVOKE.XS_PERIOD_96HZ_get();
  public readonly static int XS_PERIOD_100HZ = xsensdeviceapiPINVOKE.XS_PERIOD_100HZ_get();
  public readonly static int XS_PERIOD_120HZ = xsensdeviceapiPINVOKE.XS_PERIOD_120HZ_get();
  public readonly static int XS_PERIOD_128HZ = xsensdeviceapiPINVOKE.XS_PERIOD_128HZ_get();
  public readonly static int XS_PERIOD_144HZ = xsensdeviceapiPINVOKE.XS_PERIOD_144HZ_get();
  public readonly static int XS_PERIOD_150HZ = xsensdeviceapiPINVOKE.XS_PERIOD_150HZ_get();
  public readonly static int XS_PERIOD_160HZ = xsensdeviceapiPINVOKE.XS_PERIOD_160HZ_get();
  public readonly static int XS_PERIOD_180HZ = xsensdeviceapiPINVOKE.XS_PERIOD_180HZ_get();
  public readonly static int XS_PERIOD_192HZ = xsensdeviceapiPINVOKE.XS_PERIOD_192HZ_get();
  public readonly static int XS_PERIOD_200HZ = xsensdeviceapiPINVOKE.XS_PERIOD_200HZ_get();
  public readonly static int XS_PERIOD_225HZ = xsensdeviceapiPINVOKE.XS_PERIOD_225HZ_get();
  public readonly static int XS_PERIOD_240HZ = xsensdeviceapiPINVOKE.XS_PERIOD_240HZ_get();
  public readonly static int XS_PERIOD_256HZ = xsensdeviceapiPINVOKE.XS_PERIOD_256HZ_get();
  public readonly static int XS_PERIOD_288HZ = xsensdeviceapiPINVOKE.XS_PERIOD_288HZ_get();
  public readonly static int XS_PERIOD_300HZ = xsensdeviceapiPINVOKE.XS_PERIOD_300HZ_get();
  public readonly static int XS_PERIOD_320HZ = xsensdeviceapiPINVOKE.XS_PERIOD_320HZ_get();
  public readonly static int XS_PERIOD_360HZ = xsensdeviceapiPINVOKE.XS_PERIOD_360HZ_get();
  public readonly static int XS_PERIOD_384HZ = xsensdeviceapiPINVOKE.XS_PERIOD_384HZ_get();
  public readonly static int XS_PERIOD_400HZ = xsensdeviceapiPINVOKE.XS_PERIOD_400HZ_get();
  public readonly static int XS_PERIOD_450HZ = xsensdeviceapiPINVOKE.XS_PERIOD_450HZ_get();
  public readonly static int XS_PERIOD_480HZ = xsensdeviceapiPINVOKE.XS_PERIOD_480HZ_get();
  public readonly static int XS_PERIOD_512HZ = xsensdeviceapiPINVOKE.XS_PERIOD_512HZ_get();
  public readonly static int XS_PERIOD_576HZ = xsensdeviceapiPINVOKE.XS_PERIOD_576HZ_get();
  public readonly static int XS_PERIOD_600HZ = xsensdeviceapiPINVOKE.XS_PERIOD_600HZ_get();
  public readonly static int XS_PERIOD_640HZ = xsensdeviceapiPINVOKE.XS_PERIOD_640HZ_get();
  public readonly static int XS_PERIOD_720HZ = xsensdeviceapiPINVOKE.XS_PERIOD_720HZ_get();
  public readonly static int XS_PERIOD_768HZ = xsensdeviceapiPINVOKE.XS_PERIOD_768HZ_get();
  public readonly static int XS_PERIOD_800HZ = xsensdeviceapiPINVOKE.XS_PERIOD_800HZ_get();
  public readonly static int XS_PERIOD_900HZ = xsensdeviceapiPINVOKE.XS_PERIOD_900HZ_get();
  public readonly static int XS_PERIOD_960HZ = xsensdeviceapiPINVOKE.XS_PERIOD_960HZ_get();
  /// <summary>
  /// The higher-rate period fields continue the same pattern. Each adds one more native call to
  /// type initialization.
  /// </summary>
  public readonly static int XS_PERIOD_1152HZ = xsensdeviceapiPINVOKE.XS_PERIOD_1152HZ_get();
  public readonly static int XS_PERIOD_1200HZ = xsensdeviceapiPINVOKE.XS_PERIOD_1200HZ_get();
  public readonly static int XS_PERIOD_1280HZ = xsensdeviceapiPINVOKE.XS_PERIOD_1280HZ_get();
  public readonly static int XS_PERIOD_1440HZ = xsensdeviceapiPINVOKE.XS_PERIOD_1440HZ_get();
  public readonly static int XS_PERIOD_1536HZ = xsensdeviceapiPINVOKE.XS_PERIOD_1536HZ_get();
  public readonly static int XS_PERIOD_1600HZ = xsensdeviceapiPINVOKE.XS_PERIOD_1600HZ_get();
  public readonly static int XS_PERIOD_1800HZ = xsensdeviceapiPINVOKE.XS_PERIOD_1800HZ_get();
  public readonly static int XS_PERIOD_1920HZ = xsensdeviceapiPINVOKE.XS_PERIOD_1920HZ_get();
  public readonly static int XS_PERIOD_2304HZ = xsensdeviceapiPINVOKE.XS_PERIOD_2304HZ_get();
  public readonly static int XS_PERIOD_2400HZ = xsensdeviceapiPINVOKE.XS_PERIOD_2400HZ_get();
  public readonly static int XS_PERIOD_2560HZ = xsensdeviceapiPINVOKE.XS_PERIOD_2560HZ_get();
  public readonly static int XS_PERIOD_2880HZ = xsensdeviceapiPINVOKE.XS_PERIOD_2880HZ_get();
  public readonly static int XS_PERIOD_3200HZ = xsensdeviceapiPINVOKE.XS_PERIOD_3200HZ_get();
  public readonly static int XS_PERIOD_3600HZ = xsensdeviceapiPINVOKE.XS_PERIOD_3600HZ_get();
  public readonly static int XS_PERIOD_3840HZ = xsensdeviceapiPINVOKE.XS_PERIOD_3840HZ_get();
  public readonly static int XS_PERIOD_4608HZ = xsensdeviceapiPINVOKE.XS_PERIOD_4608HZ_get();
  public readonly static int XS_PERIOD_4800HZ = xsensdeviceapiPINVOKE.XS_PERIOD_4800HZ_get();
  public readonly static int XS_PERIOD_5760HZ = xsensdeviceapiPINVOKE.XS_PERIOD_5760HZ_get();
  public readonly static int XS_PERIOD_6400HZ = xsensdeviceapiPINVOKE.XS_PERIOD_6400HZ_get();
  public readonly static int XS_PERIOD_7200HZ = xsensdeviceapiPINVOKE.XS_PERIOD_7200HZ_get();
  public readonly static int XS_PERIOD_7680HZ = xsensdeviceapiPINVOKE.XS_PERIOD_7680HZ_get();
  public readonly static int XS_PERIOD_9600HZ = xsensdeviceapiPINVOKE.XS_PERIOD_9600HZ_get();
  public readonly static int XS_PERIOD_11520HZ = xsensdeviceapiPINVOKE.XS_PERIOD_11520HZ_get();
  /// <summary>
  /// The last fields of the class. Like all the others they are readonly, so assigning to them
  /// outside the type initializer does not compile, and their values stay fixed after
  /// initialization.
  /// </summary>
  public readonly static int XS_AUTO_SAVE_FRAMES = xsensdeviceapiPINVOKE.XS_AUTO_SAVE_FRAMES_get();
  public readonly static int XS_FILE_LAST_FRAME = xsensdeviceapiPINVOKE.XS_FILE_LAST_FRAME_get();
  /// <summary>
  /// A size value cached once. Any buffer sized from it uses the number native code reported during
  /// type initialization.
  /// </summary>
  public readonly static int XEMTS_SIZE = xsensdeviceapiPINVOKE.XEMTS_SIZE_get();
  public readonly static int XS_MAX_VPORTNAME_LEN = xsensdeviceapiPINVOKE.XS_MAX_VPORTNAME_LEN_get();
}

}
