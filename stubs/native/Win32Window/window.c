/* Stand-in for the user32 and gdi32 calls of 001 (TransparentSplashForm through Forms/API.cs), 012
   (Constructor.CloseForms), 013 (ListViewEx, ListViewImagePreview, EmailHTMLControl) and 014
   (HTMLControl), mapped by dllentry lines in their configs. Under Mono the windows are Mono's own,
   which this library cannot reach: each window call answers as Windows does for a handle that is
   no window (GetWindow finds no popup, the others fail and return 0). A device context is a small
   block that remembers the object selected into it. */
#include <stdint.h>
#include <stdlib.h>

void *GetWindow(void *hWnd, unsigned cmd) { return NULL; }
intptr_t SendMessage(void *hWnd, unsigned msg, intptr_t wParam, intptr_t lParam) { return 0; }
int MoveWindow(void *hWnd, int x, int y, int width, int height, int repaint) { return 0; }
int GetScrollPos(void *hWnd, int bar) { return 0; }
int ValidateRect(void *hWnd, const void *rect) { return 0; }
int UpdateLayeredWindow(void *hWnd, void *dcDst, void *ptDst, void *size, void *dcSrc, void *ptSrc, int key, void *blend, int flags) { return 0; }

typedef struct { void *selected; } dc;
void *GetDC(void *hWnd) { return calloc(1, sizeof(dc)); }
int ReleaseDC(void *hWnd, dc *d) { free(d); return d != NULL; }
void *CreateCompatibleDC(dc *d) { return calloc(1, sizeof(dc)); }
int DeleteDC(dc *d) { free(d); return d != NULL; }
void *SelectObject(dc *d, void *object) {
    if (!d || !object) return NULL;
    void *old = d->selected; d->selected = object; return old;
}
/* The bitmaps given here are Mono's GDI+ images, which Mono frees itself. */
int DeleteObject(void *object) { return object != NULL; }
