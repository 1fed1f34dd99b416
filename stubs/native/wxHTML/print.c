/* Stand-in for wxHTML's RenderHTMLToBitmaps (001's HtmlPagePrintIterator, printing a mail's HTML
   body): a renderer, so each page comes back blank. It hands one white page of the first page's
   height as a GDI+ bitmap (what Mono's Image.FromHbitmap takes), made through Mono's libgdiplus,
   and reports that the content took no height on it. */
#include <dlfcn.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef void (*bitmap_cb)(void *hbitmap);
int RenderHTMLToBitmaps(void *instance, const uint16_t *html, int width, int height, int firstPageHeight, bitmap_cb cb) {
    void *gdi = dlopen("libgdiplus.so.0", RTLD_NOW);
    int (*create)(int, int, int, int, void *, void **) = gdi ? (int (*)(int, int, int, int, void *, void **))dlsym(gdi, "GdipCreateBitmapFromScan0") : NULL;
    int (*dispose)(void *) = gdi ? (int (*)(void *))dlsym(gdi, "GdipDisposeImage") : NULL;
    if (!create || !dispose || width <= 0 || firstPageHeight <= 0) return 0;
    uint32_t *pixels = malloc((size_t)width * firstPageHeight * 4); void *bitmap = NULL;
    memset(pixels, 0xFF, (size_t)width * firstPageHeight * 4);
    if (!create(width, firstPageHeight, width * 4, 0x22009 /* PixelFormat32bppRGB */, pixels, &bitmap)) { cb(bitmap); dispose(bitmap); }
    free(pixels);
    return 0;
}
