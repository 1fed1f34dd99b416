/* Stand-in for ConverterLib.dll (the document converter behind 014_ViewersLib's viewers): the
   bridge that lets native code read a .NET Stream (CsInputStream_*) and the error objects
   (GetExceptionType, GetExceptionMessage, DestroyException). */
#include "converter.h"

void *CsInputStream_CreateInstance(cs_length_fn length, cs_seek_fn seek, cs_pos_fn pos, cs_read_fn read, cs_canread_fn canread) {
    cs_stream *s = malloc(sizeof *s);
    s->length = length; s->seek = seek; s->pos = pos; s->read = read; s->canread = canread;
    return s;
}

void *CsInputStream_DeleteInstance(void *inst) { free(inst); return NULL; }

unsigned char *cs_read_all(cs_stream *s, int64_t *len) {
    int64_t n = 0; int32_t can = 0;
    if (!s || s->canread(&can) || !can || s->length(&n) || n < 0) return NULL;
    unsigned char *b = malloc(n + 1);
    int64_t got = 0;
    while (got < n) {
        int32_t r = 0, want = n - got > (1 << 20) ? (1 << 20) : (int32_t)(n - got);
        if (s->read(&r, got, b + got, want) || r <= 0) break;
        got += r;
    }
    b[got] = 0; *len = got; return b;
}

void buf_add(buf_t *b, const void *data, size_t n) {
    if (b->n + n > b->cap) { b->cap = (b->n + n) * 2 + 256; b->p = realloc(b->p, b->cap); }
    memcpy(b->p + b->n, data, n); b->n += n;
}

cl_exception *cl_error(int type, const char *msg) {
    cl_exception *e = malloc(sizeof *e);
    e->type = type; e->msg = strdup(msg ? msg : ""); return e;
}

int GetExceptionType(cl_exception *e) { return e ? e->type : EX_UNKNOWN; }

void GetExceptionMessage(cl_exception *e, void (*recv)(const char *s, int size)) { if (e) recv(e->msg, -1); }

void DestroyException(cl_exception *e) { if (e) { free(e->msg); free(e); } }
