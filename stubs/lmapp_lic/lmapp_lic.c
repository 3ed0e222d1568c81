/*
 * Stand-in for the native licence checker lmapp_lic.dll, which can't be had.
 * It exports the one function the program imports (LicenseMethod.cs):
 *   [DllImport("lmapp_lic.dll", CallingConvention = Cdecl)] Boolean lmlic(LPStr licKey)
 * Boolean is marshalled as a 4-byte BOOL, so the function returns int.
 * This stand-in refuses every key: it returns 0 (false) whatever it is given.
 */
#if defined(_WIN32)
#define LMLIC_EXPORT __declspec(dllexport)
#else
#define LMLIC_EXPORT __attribute__((visibility("default")))
#endif

LMLIC_EXPORT int lmlic(const char *licKey)
{
    (void)licKey;
    return 0;
}
