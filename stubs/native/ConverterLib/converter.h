/* Stand-in for ConverterLib.dll (the document converter behind 014_ViewersLib's viewers): shared
   declarations of the stand-in's files: the .NET stream bridge, the error objects, a byte buffer. */
#ifndef CONVERTER_H
#define CONVERTER_H
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

/* Callbacks of 014's CsStreamWrapper; each returns 0 (ErrCode.None) on success. */
typedef int (*cs_length_fn)(int64_t *res);
typedef int (*cs_seek_fn)(int64_t *res, int64_t offset, int32_t origin);
typedef int (*cs_pos_fn)(int64_t *res);
typedef int (*cs_read_fn)(int32_t *res, int64_t offset, void *buf, int32_t count);
typedef int (*cs_canread_fn)(int32_t *res);
typedef struct { cs_length_fn length; cs_seek_fn seek; cs_pos_fn pos; cs_read_fn read; cs_canread_fn canread; } cs_stream;

/* Error object; its type is ViewerLibExceptionType. */
enum { EX_UNKNOWN, EX_GENERIC, EX_INCORRECT_FORMAT, EX_INCORRECT_ARGS, EX_NOT_SUPPORTED, EX_PASSWORD };
typedef struct { int type; char *msg; } cl_exception;
cl_exception *cl_error(int type, const char *msg);

/* Whole stream into a malloc'd block (NULL on a failed callback); *len gets its size. */
unsigned char *cs_read_all(cs_stream *s, int64_t *len);

typedef struct { unsigned char *p; size_t n, cap; } buf_t;
void buf_add(buf_t *b, const void *data, size_t n);
static inline void buf_i32(buf_t *b, int32_t v) { buf_add(b, &v, 4); }

/* The stopper of 014's ParsingStopperWrapper: a 32-bit int, non-zero when stopped. */
static inline int stopped(const void *stopper) { return stopper && *(volatile const int32_t *)stopper; }
#endif
