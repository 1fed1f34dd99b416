/* Stand-in for the engine's shared object model (P2CNative, TarpanSessionsNative, RPCNative):
   a stream is a file's bytes (or a memory block), a storage is a folder, an error object is a
   small struct; NULL error = success. Header only, shared by the stand-in libraries. */
#ifndef P2C_H
#define P2C_H
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <fcntl.h>
#include <uchar.h>

enum { K_STREAM = 0x5354524d, K_STORAGE = 0x53544f52 };
typedef struct p2c_stream {
    int kind, fd; unsigned char *mem; int64_t size, pos; char *path; char *name; uint32_t format;
} p2c_stream;

static inline int64_t p2c_pread(p2c_stream *s, int64_t off, void *buf, int64_t n) {
    if (off >= s->size) return 0;
    if (n > s->size - off) n = s->size - off;
    if (s->mem) { memcpy(buf, s->mem + off, n); return n; }
    int64_t got = 0;
    while (got < n) { ssize_t r = pread(s->fd, (char *)buf + got, n - got, off + got); if (r <= 0) break; got += r; }
    return got;
}
/* Whole stream into a new malloc'd block; *len gets its size. */
static inline unsigned char *p2c_read_all(p2c_stream *s, int64_t *len) {
    unsigned char *b = malloc(s->size + 1); *len = p2c_pread(s, 0, b, s->size); return b;
}
static inline p2c_stream *p2c_stream_open(const char *path) {
    int fd = open(path, O_RDONLY); if (fd < 0) return NULL;
    p2c_stream *s = calloc(1, sizeof *s); s->kind = K_STREAM; s->fd = fd;
    s->size = lseek(fd, 0, SEEK_END); s->path = strdup(path);
    const char *n = strrchr(path, '/'); s->name = strdup(n ? n + 1 : path); return s;
}
static inline p2c_stream *p2c_stream_clone(p2c_stream *o) {
    p2c_stream *s = malloc(sizeof *s); *s = *o; s->pos = 0;
    if (o->mem) { s->mem = malloc(o->size + 1); memcpy(s->mem, o->mem, o->size); } else s->fd = dup(o->fd);
    s->path = o->path ? strdup(o->path) : NULL; s->name = o->name ? strdup(o->name) : NULL; return s;
}
static inline void p2c_stream_free(p2c_stream *s) {
    if (!s) return;
    if (s->mem) free(s->mem); else if (s->fd >= 0) close(s->fd);
    free(s->path); free(s->name); free(s);
}

/* UTF-16 (LPWStr) <-> UTF-8 */
static inline size_t u16len(const char16_t *w) { size_t n = 0; while (w && w[n]) n++; return n; }
static inline char *u16to8(const char16_t *w) {
    size_t n = u16len(w), o = 0; char *r = malloc(n * 3 + 1);
    for (size_t i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && w[i+1] >= 0xDC00 && w[i+1] < 0xE000) c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c < 0x80) r[o++] = c;
        else if (c < 0x800) { r[o++] = 0xC0 | c >> 6; r[o++] = 0x80 | (c & 63); }
        else if (c < 0x10000) { r[o++] = 0xE0 | c >> 12; r[o++] = 0x80 | (c >> 6 & 63); r[o++] = 0x80 | (c & 63); }
        else { r[o++] = 0xF0 | c >> 18; r[o++] = 0x80 | (c >> 12 & 63); r[o++] = 0x80 | (c >> 6 & 63); r[o++] = 0x80 | (c & 63); }
    }
    r[o] = 0; return r;
}
static inline char16_t *u8to16(const char *s) {
    size_t n = strlen(s), o = 0; char16_t *r = malloc((n + 1) * 2);
    for (size_t i = 0; i < n;) {
        unsigned char b = s[i]; uint32_t c; int k;
        if (b < 0x80) { c = b; k = 0; } else if (b >= 0xF0) { c = b & 7; k = 3; } else if (b >= 0xE0) { c = b & 15; k = 2; } else { c = b & 31; k = 1; }
        for (i++; k-- && i < n; i++) c = c << 6 | (s[i] & 63);
        if (c >= 0x10000) { c -= 0x10000; r[o++] = 0xD800 + (c >> 10); r[o++] = 0xDC00 + (c & 0x3FF); } else r[o++] = c;
    }
    r[o] = 0; return r;
}
#endif
