/* Stand-in for the gdi32.dll calls TorlaTro makes, AddFontMemResourceEx and DeleteObject (Mono maps gdi32 to
 * libgdiplus, which lacks them). The font itself is used through the PrivateFontCollection; AddFontMemResourceEx
 * only lets the call succeed, reporting one font installed. Mapped by the <dllmap> in TorlaTro's App.config. */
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

/* On Mono an HBITMAP (Bitmap.GetHbitmap) is a libgdiplus image of its own: deleting it disposes that image. */
int GdipDisposeImage(void *image);

int DeleteObject(void *object)
{
    return object != NULL && GdipDisposeImage(object) == 0;
}
