/* Stand-in for the one gdi32.dll call TorlaTro makes, AddFontMemResourceEx (Mono maps gdi32 to libgdiplus,
 * which lacks it). The font itself is used through the PrivateFontCollection; this only lets the call succeed,
 * reporting one font installed. Mapped by the <dllmap> in TorlaTro's App.config. */
#include <stddef.h>
#include <stdint.h>

void *AddFontMemResourceEx(void *font, uint32_t size, void *reserved, uint32_t *fonts)
{
    (void)reserved;
    if (font == NULL || size == 0 || fonts == NULL)
        return NULL;
    *fonts = 1;
    return font;
}
