/*
 * Stand-in for Windows' dwmapi.dll under Mono, where no Desktop Window Manager exists. Mono
 * resolves Theme's DllImport("dwmapi.dll") to the libdwmapi.so built from this file. It darkens
 * nothing: it only answers DwmSetWindowAttribute as DWM on a current Windows does, so that Theme's
 * code runs and its fallback from attribute 20 to 19 keeps its meaning.
 */
#include <stdint.h>

#define DWMWA_USE_IMMERSIVE_DARK_MODE 20
#define S_OK 0
#define E_INVALIDARG ((int32_t)0x80070057)

/* Accepts attribute 20 with a 4-byte value and rejects everything else, as DWM does. */
int32_t DwmSetWindowAttribute(void *hwnd, int32_t attribute, const void *value, int32_t size)
{
    (void)hwnd;
    (void)value;
    return attribute == DWMWA_USE_IMMERSIVE_DARK_MODE && size == 4 ? S_OK : E_INVALIDARG;
}
