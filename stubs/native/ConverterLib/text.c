/* Stand-in for ConverterLib.dll (the document converter behind 014_ViewersLib's viewers): Word
   to RTF (docConvertToRtf, docxConvertToRtf) and the spreadsheet reader (xls*). No document
   converter here: a document gives the lines of its text, as a plain-text file gives its lines,
   and a binary file (doc, xls) the runs of readable 8-bit and UTF-16LE text in its bytes. A
   spreadsheet is one sheet of those lines, a plain-text line split into cells at tabs, else at
   ';' or ','. Zip packages (docx, xlsx) are reported as not supported. */
#include "converter.h"
#include <stdio.h>

typedef uint16_t u16;
typedef struct { u16 *s; int n; } ustr;
typedef struct { ustr *v; int n, cap; } ulist;

static void ul_add(ulist *l, const u16 *s, int n) {
    if (l->n == l->cap) { l->cap = l->cap * 2 + 16; l->v = realloc(l->v, l->cap * sizeof *l->v); }
    ustr *u = &l->v[l->n++]; u->s = malloc((n + 1) * 2); memcpy(u->s, s, n * 2); u->s[n] = 0; u->n = n;
}
static void ul_free(ulist *l) { for (int i = 0; i < l->n; i++) free(l->v[i].s); free(l->v); }

/* UTF-8 (a byte that is not UTF-8 counts as Latin-1) or UTF-16LE with BOM into UTF-16. */
static u16 *decode(const unsigned char *b, int64_t len, int64_t *n) {
    u16 *u = malloc((len + 1) * 2); int64_t o = 0, i = 0;
    if (len >= 2 && b[0] == 0xFF && b[1] == 0xFE) for (i = 2; i + 1 < len; i += 2) u[o++] = b[i] | b[i + 1] << 8;
    else if (len >= 3 && !memcmp(b, "\xEF\xBB\xBF", 3)) i = 3;
    while (i < len) {
        unsigned c = b[i], k = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0, cp = k ? c & (0x3F >> k) : c, ok = c < 0x80 || (k && i + k < len);
        for (unsigned j = 1; ok && j <= k; j++) { if ((b[i + j] & 0xC0) != 0x80) ok = 0; else cp = cp << 6 | (b[i + j] & 0x3F); }
        if (!ok || (c >= 0x80 && !k)) { u[o++] = c; i++; continue; }
        if (cp >= 0x10000) { cp -= 0x10000; u[o++] = 0xD800 | cp >> 10; u[o++] = 0xDC00 | (cp & 0x3FF); }
        else u[o++] = cp;
        i += k + 1;
    }
    *n = o; return u;
}

static int ok8(unsigned c) { return (c >= 0x20 && c < 0x7F) || c == '\t' || c == '\r' || c == '\n'; }
static int ok16(unsigned c) { return ok8(c) || (c >= 0xC0 && c < 0x250) || (c >= 0x400 && c < 0x530); }

/* Splits at line ends into l. Plain text keeps its empty lines and drops a line's \r; a binary
   run also breaks at \r (Word's paragraph end) and drops empty lines. */
static void add_lines(ulist *l, const u16 *s, int64_t n, int plain) {
    int64_t start = 0;
    for (int64_t i = 0; i <= n; i++) {
        if (i < n && s[i] != '\n' && (plain || s[i] != '\r')) continue;
        int64_t end = i;
        if (plain && end > start && s[end - 1] == '\r') end--;
        if (end > start || (plain && i < n)) ul_add(l, s + start, end - start);
        start = i + 1;
    }
}

/* The text lines of a document. Returns a ConverterLib error, or NULL. */
static cl_exception *text_lines(cs_stream *stream, const void *stopper, ulist *l, int *plain) {
    int64_t len;
    unsigned char *b = cs_read_all(stream, &len);
    if (!b) return cl_error(EX_GENERIC, "Cannot read the stream");
    if (len >= 4 && !memcmp(b, "PK\3\4", 4)) { free(b); return cl_error(EX_NOT_SUPPORTED, ""); }
    *plain = len < 2 || (b[0] == 0xFF && b[1] == 0xFE) || !memchr(b, 0, len);
    if (*plain) {
        int64_t n; u16 *u = decode(b, len, &n);
        add_lines(l, u, n, 1);
        free(u);
    } else {
        u16 *run = malloc((len + 1) * 2);
        for (int64_t i = 0; i < len;) {
            if ((i & 0xFFFF) == 0 && stopped(stopper)) { free(run); free(b); return cl_error(EX_GENERIC, "Stopped"); }
            int64_t j = i, n = 0;
            while (j + 1 < len && ok16(b[j] | b[j + 1] << 8)) { run[n++] = b[j] | b[j + 1] << 8; j += 2; }
            if (n < 4) {
                for (j = i, n = 0; j < len && ok8(b[j]); j++) run[n++] = b[j];
                if (n < 5) { i++; continue; }
            }
            add_lines(l, run, n, 0);
            i = j;
        }
        free(run);
    }
    free(b);
    return stopped(stopper) ? cl_error(EX_GENERIC, "Stopped") : NULL;
}

static cl_exception *to_rtf(cs_stream *stream, void (*recv)(const char *s, int size), const void *stopper) {
    ulist l = {0}; int plain;
    cl_exception *e = text_lines(stream, stopper, &l, &plain);
    if (e) { ul_free(&l); return e; }
    buf_t out = {0}; char tmp[16];
    const char *head = "{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Arial;}}\\f0\\fs20 ";
    buf_add(&out, head, strlen(head));
    for (int i = 0; i < l.n; i++) {
        for (int k = 0; k < l.v[i].n; k++) {
            u16 c = l.v[i].s[k];
            if (c == '\\' || c == '{' || c == '}') { tmp[0] = '\\'; tmp[1] = c; buf_add(&out, tmp, 2); }
            else if (c == '\t') buf_add(&out, "\\tab ", 5);
            else if (c >= 0x20 && c < 0x80) { tmp[0] = c; buf_add(&out, tmp, 1); }
            else buf_add(&out, tmp, snprintf(tmp, sizeof tmp, "\\u%d?", (int16_t)c));
        }
        buf_add(&out, "\\par\n", 5);
    }
    buf_add(&out, "}", 2);
    recv((const char *)out.p, -1);
    free(out.p); ul_free(&l);
    return NULL;
}

cl_exception *docConvertToRtf(cs_stream *stream, void (*recv)(const char *s, int size), const void *stopper) { return to_rtf(stream, recv, stopper); }
cl_exception *docxConvertToRtf(cs_stream *stream, void (*recv)(const char *s, int size), const void *stopper) { return to_rtf(stream, recv, stopper); }

/* ---- spreadsheet: one sheet; cells[r * cols + c] ---- */
typedef struct { int type, rows, cols; ulist cells; int *widths; } workbook;
typedef struct { int fontIndex, formatIndex, parentStyle, hAlign, vAlign, rotation, indent, borders[8], diagStyle, diagColor,
                 fillPattern, patternFore, patternBack; unsigned char locked, formulaHidden, wrap, stacked, shrink, diagTL, diagBL; } format_data;
enum { XLSX_TYPE = 8 };

cl_exception *xlsCreateWorkbook(cs_stream *stream, int type, void (*formatCb)(const format_data *), void (*colorCb)(int),
                                void (*fontCb)(const u16 *name, int nameSize, float height, unsigned char flags, int color),
                                workbook **result, const void *stopper) {
    ulist lines = {0}; int plain;
    *result = NULL;
    cl_exception *e = text_lines(stream, stopper, &lines, &plain);
    if (e) { ul_free(&lines); return e; }
    u16 delim = 0;
    for (int i = 0; plain && i < lines.n && !delim; i++)
        for (int k = 0; k < lines.v[i].n; k++) if (lines.v[i].s[k] == '\t') { delim = '\t'; break; }
    if (plain && !delim && lines.n) {
        int sc = 0, cc = 0;
        for (int k = 0; k < lines.v[0].n; k++) { sc += lines.v[0].s[k] == ';'; cc += lines.v[0].s[k] == ','; }
        delim = sc > cc ? ';' : cc ? ',' : 0;
    }
    workbook *wb = calloc(1, sizeof *wb);
    wb->type = type; wb->rows = lines.n; wb->cols = lines.n ? 1 : 0;
    for (int i = 0; delim && i < lines.n; i++) {
        int c = 1;
        for (int k = 0; k < lines.v[i].n; k++) c += lines.v[i].s[k] == delim;
        if (c > wb->cols) wb->cols = c;
    }
    wb->widths = calloc(wb->cols + 1, sizeof(int));
    for (int i = 0; i < lines.n; i++) {
        const u16 *s = lines.v[i].s; int n = lines.v[i].n, start = 0, c = 0;
        for (int k = 0; k <= n; k++)
            if (k == n || (delim && s[k] == delim)) {
                ul_add(&wb->cells, s + start, k - start);
                if (k - start > wb->widths[c]) wb->widths[c] = k - start;
                start = k + 1; c++;
            }
        for (; c < wb->cols; c++) ul_add(&wb->cells, s, 0);
    }
    ul_free(&lines);
    static const u16 arial[] = { 'A', 'r', 'i', 'a', 'l' };
    fontCb(arial, 5, 10.0f, 0, 0x7FFF);
    format_data f = {0};
    f.vAlign = 2;
    formatCb(&f);
    (void)colorCb;
    *result = wb;
    return NULL;
}

cl_exception *xlsDestroyWorkbook(workbook *wb) {
    if (wb) { ul_free(&wb->cells); free(wb->widths); free(wb); }
    return NULL;
}

static cl_exception *check(workbook *wb, int sheet) {
    return wb && sheet == 0 ? NULL : cl_error(EX_INCORRECT_ARGS, "");
}

cl_exception *xlsGetSheetCount(workbook *wb, int *result) { if (!wb) return check(wb, 0); *result = 1; return NULL; }

cl_exception *xlsGetSheetName(workbook *wb, int sheet, void (*recv)(const u16 *s, int size)) {
    static const u16 name[] = { 'S', 'h', 'e', 'e', 't', '1' };
    cl_exception *e = check(wb, sheet);
    if (!e) recv(name, 6);
    return e;
}

cl_exception *xlsGetRowCount(workbook *wb, int sheet, int *result) { cl_exception *e = check(wb, sheet); if (!e) *result = wb->rows; return e; }
cl_exception *xlsGetColumnCount(workbook *wb, int sheet, int *result) { cl_exception *e = check(wb, sheet); if (!e) *result = wb->cols; return e; }

/* Width of the column's longest text (8 to 50 characters), in units that ViewersLib scales by 5
   (xls) or 8 (xlsx) to about 8 pixels a character. */
cl_exception *xlsGetColumnWidth(workbook *wb, int sheet, int index, int *result) {
    cl_exception *e = check(wb, sheet);
    if (e) return e;
    int w = index >= 0 && index < wb->cols ? wb->widths[index] : 0;
    w = w < 8 ? 8 : w > 50 ? 50 : w;
    *result = wb->type == XLSX_TYPE ? w : w * 2 - w / 2;
    return NULL;
}

cl_exception *xlsGetRowHeight(workbook *wb, int sheet, int index, int *result) {
    cl_exception *e = check(wb, sheet);
    if (!e) *result = wb->type == XLSX_TYPE ? 12 : 10;
    return e;
}

cl_exception *xlsGetMergeAreas(workbook *wb, int sheet, void (*recv)(int fr, int lr, int fc, int lc)) { (void)recv; return check(wb, sheet); }

cl_exception *xlsGetCell(workbook *wb, int sheet, int row, int column, void (*recv)(const u16 *text, const u16 *comment, int format)) {
    static const u16 empty[] = { 0 };
    cl_exception *e = check(wb, sheet);
    if (e) return e;
    recv(row >= 0 && row < wb->rows && column >= 0 && column < wb->cols ? wb->cells.v[row * wb->cols + column].s : empty, empty, 0);
    return NULL;
}
