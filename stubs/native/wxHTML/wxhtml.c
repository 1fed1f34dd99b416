/* Stand-in for wxHTML (the wxWidgets HTML window that 014_ViewersLib's HTMLControl and
   013_BraviDex's EmailHTMLControl parent into their control): a renderer, so a plain stand-in.
   A window object keeps the HTML it was given; no native window is made (htmlWnd stays 0, so the
   callers' resize skips MoveWindow). */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

/* A closed window keeps its small struct (closed = 1), so a second close or a late SetHTML on it
   is refused rather than touching freed memory. */
typedef struct { void *parent; uint16_t *html; int closed; } html_window;

void *CreateHTMLWindow(void *instance, void *parentWindow, void **htmlWnd, void **parent) {
    html_window *w = calloc(1, sizeof *w);
    (void)instance;
    w->parent = parentWindow;
    *parent = parentWindow;
    return w;
}

/* Returns 1 when the window took the text, 0 without a window. */
int HTMLWindow_SetHTML(html_window *w, const uint16_t *html) {
    if (!w || w->closed) return 0;
    size_t n = 0;
    while (html && html[n]) n++;
    free(w->html);
    w->html = malloc((n + 1) * 2);
    if (n) memcpy(w->html, html, n * 2);
    w->html[n] = 0;
    return 1;
}

int CloseHTMLWindow(html_window *w, void *parent) {
    (void)parent;
    if (!w || w->closed) return 0;
    free(w->html);
    w->html = NULL;
    w->closed = 1;
    return 1;
}
