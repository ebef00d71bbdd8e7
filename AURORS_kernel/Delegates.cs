/*
 * Callback shapes: void over a string, a bool or any T, and a function from T2 to T1.
 */
namespace AURORS_kernel {
    public delegate void FUNC_VOID_STRING(string value);
    public delegate void FUNC_VOID_BOOLEAN(bool value);
    public delegate void FUNC_VOID_GENERIC<T>(T value);
    public delegate T1 FUNC__GENERIC1___GENERIC2<T1, T2>(T2 value);
}
