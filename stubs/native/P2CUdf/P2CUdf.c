/* Stand-in for the Firebird UDF library udf\P2CUdf: reads an NSRL hash file (NSRLFile.txt, CSV
   "SHA-1","MD5","CRC32","FileName",...) for the hash database's p2c_ExportFromNIST procedure, and
   reports errors and progress through the callbacks P2CDatabase's DataProviderManager sets. */
#define _FILE_OFFSET_BITS 64
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <ctype.h>
#include <time.h>

typedef void (*NistErrorCallback)(const char *message);
typedef int (*NistProgressCallback)(long long pos, long long fileSize);

static NistErrorCallback errorCallback;
static NistProgressCallback progressCallback;

void SetNISTImportCallbacks(NistErrorCallback onError, NistProgressCallback onProgress)
{
    errorCallback = onError;
    progressCallback = onProgress;
}

/* A Firebird VARCHAR argument passed by reference. */
typedef struct { unsigned short length; unsigned char data[1]; } Vary;

typedef struct { FILE *file; long long size; long long intervalMs; long long lastReport; } Import;
static Import imports[16];

static long long NowMs(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (long long)ts.tv_sec * 1000 + ts.tv_nsec / 1000000;
}

/* Opens the file named by the UTF-16LE path at byte position *pos; returns a handle, or 0 after
   reporting the error. */
int NistOpen(Vary *path, long long *pos, int *intervalMs)
{
    char name[4096], message[4300];
    int n = 0, i, h;
    for (i = 0; i + 1 < path->length && n < (int)sizeof(name) - 4; i += 2) {
        unsigned c = path->data[i] | (path->data[i + 1] << 8);
        if (c == '\\') c = '/';
        if (c < 0x80) name[n++] = (char)c;
        else if (c < 0x800) { name[n++] = (char)(0xC0 | (c >> 6)); name[n++] = (char)(0x80 | (c & 0x3F)); }
        else { name[n++] = (char)(0xE0 | (c >> 12)); name[n++] = (char)(0x80 | ((c >> 6) & 0x3F)); name[n++] = (char)(0x80 | (c & 0x3F)); }
    }
    name[n] = 0;
    for (h = 0; h < 16 && imports[h].file; h++) ;
    FILE *file = h < 16 ? fopen(name, "rb") : NULL;
    if (!file) {
        snprintf(message, sizeof(message), "Cannot open NIST file \"%s\"", name);
        if (errorCallback) errorCallback(message);
        return 0;
    }
    fseeko(file, 0, SEEK_END);
    imports[h].size = ftello(file);
    fseeko(file, *pos, SEEK_SET);
    imports[h].file = file;
    imports[h].intervalMs = *intervalMs;
    imports[h].lastReport = NowMs();
    return h + 1;
}

/* Copies CSV field number index (0-based, quotes removed) of line into out. */
static void Field(const char *line, int index, char *out, int size)
{
    int n = 0, quoted = 0;
    for (; *line && index > 0; line++) {
        if (*line == '"') quoted = !quoted;
        else if (*line == ',' && !quoted) index--;
    }
    for (quoted = 0; *line && *line != '\r' && *line != '\n'; line++) {
        if (*line == '"') { quoted = !quoted; continue; }
        if (*line == ',' && !quoted) break;
        if (n < size - 1) out[n++] = *line;
    }
    out[n] = 0;
}

/* Writes the next record as "MD5|file name" into out (CSTRING(300)); an empty string ends the
   import: at the end of the file, or when the progress callback asks to stop. */
char *NistNext(int *handle, char *out)
{
    char line[4096], md5[64], fileName[300];
    Import *imp = (*handle > 0 && *handle <= 16) ? &imports[*handle - 1] : NULL;
    out[0] = 0;
    if (!imp || !imp->file) return out;
    while (fgets(line, sizeof(line), imp->file)) {
        long long now = NowMs();
        if (now - imp->lastReport >= imp->intervalMs) {
            imp->lastReport = now;
            if (!progressCallback || !progressCallback(ftello(imp->file), imp->size)) return out;
        }
        Field(line, 1, md5, sizeof(md5));
        int i, hex = strlen(md5) == 32;
        for (i = 0; hex && i < 32; i++) hex = isxdigit((unsigned char)md5[i]);
        if (!hex) continue; /* the header line or a broken record */
        for (i = 0; i < 32; i++) md5[i] = (char)toupper((unsigned char)md5[i]);
        Field(line, 3, fileName, sizeof(fileName));
        snprintf(out, 300, "%s|%s", md5, fileName);
        return out;
    }
    if (progressCallback) progressCallback(imp->size, imp->size);
    return out;
}

int NistClose(int *handle)
{
    if (*handle > 0 && *handle <= 16 && imports[*handle - 1].file) {
        fclose(imports[*handle - 1].file);
        imports[*handle - 1].file = NULL;
    }
    return 0;
}
