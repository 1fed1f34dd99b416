/* Stand-in for the mount manager exports (010_mmGUI MountManagerWraper.cs; the P2C preset of
   MountManagerLoader loads them from P2CNative). There is no mount driver: a "mounted disk" is a
   folder (or file) on disk listed under a drive name such as "E:"; a forensic storage is a folder
   made by p2x_CreateStorage, whose log lists the files in it with their MD5. Errors come back as
   complexException objects (018's ComplexException.Dispatch); NULL is success. */
#define _GNU_SOURCE
#include "../include/p2c.h"
#include <ctype.h>
#include <strings.h>
#include <dirent.h>
#include <pthread.h>
#include <stdio.h>
#include <sys/stat.h>
#include <sys/statvfs.h>
#include <time.h>

/* ---- error objects ---- */
typedef struct { char *place, *reason, *reasonEx; } cexc;
static cexc *cerr(const char *place, const char *reason, const char *ex) {
    cexc *e = calloc(1, sizeof *e); e->place = strdup(place); e->reason = strdup(reason); e->reasonEx = strdup(ex ? ex : ""); return e;
}
void *complexException_getPlace(cexc *e, char **s) { *s = strdup(e->place); return NULL; }
void *complexException_getReason(cexc *e, char **s) { *s = strdup(e->reason); return NULL; }
void *complexException_getReasonEx(cexc *e, char **s) { *s = strdup(e->reasonEx); return NULL; }
void *complexException_dtor(cexc *e) { free(e->place); free(e->reason); free(e->reasonEx); free(e); return NULL; }

/* ---- MD5 (RFC 1321) ---- */
typedef struct { uint32_t h[4]; uint64_t n; unsigned char b[64]; } md5_ctx;
static const uint32_t K[64] = {
 0xd76aa478,0xe8c7b756,0x242070db,0xc1bdceee,0xf57c0faf,0x4787c62a,0xa8304613,0xfd469501,0x698098d8,0x8b44f7af,0xffff5bb1,0x895cd7be,
 0x6b901122,0xfd987193,0xa679438e,0x49b40821,0xf61e2562,0xc040b340,0x265e5a51,0xe9b6c7aa,0xd62f105d,0x02441453,0xd8a1e681,0xe7d3fbc8,
 0x21e1cde6,0xc33707d6,0xf4d50d87,0x455a14ed,0xa9e3e905,0xfcefa3f8,0x676f02d9,0x8d2a4c8a,0xfffa3942,0x8771f681,0x6d9d6122,0xfde5380c,
 0xa4beea44,0x4bdecfa9,0xf6bb4b60,0xbebfbc70,0x289b7ec6,0xeaa127fa,0xd4ef3085,0x04881d05,0xd9d4d039,0xe6db99e5,0x1fa27cf8,0xc4ac5665,
 0xf4292244,0x432aff97,0xab9423a7,0xfc93a039,0x655b59c3,0x8f0ccc92,0xffeff47d,0x85845dd1,0x6fa87e4f,0xfe2ce6e0,0xa3014314,0x4e0811a1,
 0xf7537e82,0xbd3af235,0x2ad7d2bb,0xeb86d391 };
static const int R[16] = { 7,12,17,22, 5,9,14,20, 4,11,16,23, 6,10,15,21 };
static void md5_block(md5_ctx *c, const unsigned char *p) {
    uint32_t w[16], a = c->h[0], b = c->h[1], d = c->h[3], cc = c->h[2];
    for (int i = 0; i < 16; i++) w[i] = p[i*4] | p[i*4+1] << 8 | p[i*4+2] << 16 | (uint32_t)p[i*4+3] << 24;
    for (int i = 0; i < 64; i++) {
        uint32_t f; int g;
        if (i < 16) { f = (b & cc) | (~b & d); g = i; }
        else if (i < 32) { f = (d & b) | (~d & cc); g = (5*i + 1) & 15; }
        else if (i < 48) { f = b ^ cc ^ d; g = (3*i + 5) & 15; }
        else { f = cc ^ (b | ~d); g = (7*i) & 15; }
        uint32_t t = d; d = cc; cc = b;
        uint32_t x = a + f + K[i] + w[g]; int r = R[(i >> 4) * 4 + (i & 3)];
        b = b + (x << r | x >> (32 - r)); a = t;
    }
    c->h[0] += a; c->h[1] += b; c->h[2] += cc; c->h[3] += d;
}
static void md5_init(md5_ctx *c) { c->h[0] = 0x67452301; c->h[1] = 0xefcdab89; c->h[2] = 0x98badcfe; c->h[3] = 0x10325476; c->n = 0; }
static void md5_update(md5_ctx *c, const void *data, size_t len) {
    const unsigned char *p = data;
    while (len--) { c->b[c->n++ & 63] = *p++; if (!(c->n & 63)) md5_block(c, c->b); }
}
static void md5_final(md5_ctx *c, unsigned char out[16]) {
    uint64_t bits = c->n * 8; unsigned char pad = 0x80, z = 0, l[8];
    md5_update(c, &pad, 1);
    while ((c->n & 63) != 56) md5_update(c, &z, 1);
    for (int i = 0; i < 8; i++) l[i] = bits >> (8 * i);
    md5_update(c, l, 8);
    for (int i = 0; i < 16; i++) out[i] = c->h[i >> 2] >> (8 * (i & 3));
}
void p2c_md5(const void *data, size_t n, unsigned char out[16]) { md5_ctx c; md5_init(&c); md5_update(&c, data, n); md5_final(&c, out); }
static void hex(const unsigned char *d, char *out) { for (int i = 0; i < 16; i++) sprintf(out + 2*i, "%02X", d[i]); }
/* MD5 of a byte block as 32 hex digits (sessions.c names exported files by it). */
void p2c_md5_hex(const void *data, size_t n, char out[33]) { unsigned char d[16]; p2c_md5(data, n, d); hex(d, out); }
static int md5_file(const char *path, md5_ctx *c) {
    FILE *f = fopen(path, "rb"); if (!f) return -1;
    unsigned char buf[65536]; size_t n;
    while ((n = fread(buf, 1, sizeof buf, f)) > 0) md5_update(c, buf, n);
    fclose(f); return 0;
}

/* ---- walking a folder: regular files by relative path, sorted ---- */
typedef struct { char **v; int n, cap; } list;
static void walk(const char *root, const char *rel, list *out) {
    char *dir = malloc(strlen(root) + strlen(rel) + 2); sprintf(dir, "%s%s%s", root, *rel ? "/" : "", rel);
    struct dirent **ents; int n = scandir(dir, &ents, NULL, alphasort);
    for (int i = 0; i < n; i++) {
        const char *name = ents[i]->d_name;
        if (strcmp(name, ".") && strcmp(name, "..") && strcmp(name, ".p2xstorage")) {
            char *r = malloc(strlen(rel) + strlen(name) + 2); sprintf(r, "%s%s%s", rel, *rel ? "/" : "", name);
            char *full = malloc(strlen(root) + strlen(r) + 2); sprintf(full, "%s/%s", root, r);
            struct stat st;
            if (!stat(full, &st) && S_ISDIR(st.st_mode)) { walk(root, r, out); free(r); }
            else { if (out->n == out->cap) out->v = realloc(out->v, (out->cap = out->cap * 2 + 8) * sizeof *out->v); out->v[out->n++] = r; }
            free(full);
        }
        free(ents[i]);
    }
    if (n >= 0) free(ents);
    free(dir);
}
static void list_free(list *l) { for (int i = 0; i < l->n; i++) free(l->v[i]); free(l->v); }

/* ---- mounted disks ---- */
enum { stStorage = 1, stPlugin = 3, stLocal = 5 };
typedef void (*add_cb)(const char16_t *mp, int id, int diskType, int sourceType, const char16_t *phys, const char16_t *desc, int64_t total, int64_t freeb, const char16_t *plugin);
typedef void (*refresh_cb)(void);
typedef void (*delete_cb)(const char16_t *mp);
typedef struct { add_cb add; refresh_cb refresh; delete_cb del; void *canWrite; } manager;
typedef struct disk { int id, type; char point[8]; char *source, *plugin; int64_t size; time_t created; struct disk *next; } disk;
static disk *disks; static int next_id = 1;
static pthread_mutex_t lock = PTHREAD_RECURSIVE_MUTEX_INITIALIZER_NP;

static disk *find(const char *point, int id) {
    for (disk *d = disks; d; d = d->next) if ((point && !strcasecmp(d->point, point)) || d->id == id) return d;
    return NULL;
}
static void space(const disk *d, int64_t *total, int64_t *freeb) {
    struct statvfs v; struct stat st; *total = *freeb = 0;
    if (d->type == stStorage) {
        list l = { 0 }; walk(d->source, "", &l); int64_t used = 0;
        for (int i = 0; i < l.n; i++) { char *f = malloc(strlen(d->source) + strlen(l.v[i]) + 2); sprintf(f, "%s/%s", d->source, l.v[i]); if (!stat(f, &st)) used += st.st_size; free(f); }
        list_free(&l); *total = d->size; *freeb = d->size > used ? d->size - used : 0;
    } else if (!stat(d->source, &st) && !S_ISDIR(st.st_mode)) { *total = st.st_size; }
    else if (!statvfs(d->source, &v)) { *total = (int64_t)v.f_blocks * v.f_frsize; *freeb = (int64_t)v.f_bavail * v.f_frsize; }
}
static void report(add_cb cb, const disk *d) {
    int64_t total, freeb; space(d, &total, &freeb);
    char16_t *mp = u8to16(d->point), *desc = u8to16(d->source), *pl = u8to16(d->plugin), e[1] = { 0 };
    cb(mp, d->id, 0 /* Logical */, d->type, e, desc, total, freeb, pl);
    free(mp); free(desc); free(pl);
}
static cexc *add_disk(manager *m, const char *point, const char *source, int type, const char *plugin, int64_t size, int *id) {
    if (strlen(point) != 2 || point[1] != ':') return cerr("Mount", "Invalid mount point", point);
    if (find(point, -1)) return cerr("Mount", "The mount point is already in use", point);
    disk *d = calloc(1, sizeof *d); d->id = next_id++; d->type = type; strcpy(d->point, point);
    d->point[0] = toupper((unsigned char)d->point[0]);
    d->source = strdup(source); d->plugin = strdup(plugin); d->size = size; d->created = time(NULL);
    d->next = disks; disks = d; *id = d->id;
    if (m->add) report(m->add, d);
    return NULL;
}
static cexc *remove_disk(manager *m, disk *d) {
    disk **p = &disks; while (*p != d) p = &(*p)->next; *p = d->next;
    if (m->del) { char16_t *mp = u8to16(d->point); m->del(mp); free(mp); }
    free(d->source); free(d->plugin); free(d); return NULL;
}
/* The storage's password file holds the MD5 of the password. */
static void password_hash(const char *password, char out[33]) {
    p2c_md5_hex(password, strlen(password), out);
}

void *p2x_InitializeMount(void) { return NULL; }
void *p2x_DeinitializeMount(void) { return NULL; }
void *ctor_MountManagerLocal(add_cb a, refresh_cb r, delete_cb d, void *w, void **self) {
    manager *m = calloc(1, sizeof *m); m->add = a; m->refresh = r; m->del = d; m->canWrite = w; *self = m; return NULL;
}
void *ctor_MountManagerService(add_cb a, refresh_cb r, delete_cb d, void **self) { return ctor_MountManagerLocal(a, r, d, NULL, self); }
void *dtor_MountManager(manager *m) { free(m); return NULL; }
void *p2x_MountDriverIsPresent(manager *m, int *res) { *res = 1; return NULL; }
void *p2x_CheckVersion(manager *m, int version, int *ok) { *ok = version == 1; return NULL; }
void *p2x_RefreshLogicalDisks(manager *m) { if (m->refresh) m->refresh(); return NULL; }

/* The system disk: the root file system, shown as C:. */
typedef void (*system_cb)(const char16_t *mp, const char16_t *phys, int type, int64_t total, int64_t freeb);
void *p2x_QuerySystemDisk(system_cb cb) {
    struct statvfs v; if (statvfs("/", &v)) return cerr("QuerySystemDisk", "Can't read the system disk", "/");
    char16_t c[] = { 'C', ':', 0 }, e[] = { 0 };
    cb(c, e, stLocal, (int64_t)v.f_blocks * v.f_frsize, (int64_t)v.f_bavail * v.f_frsize);
    return NULL;
}
void *p2x_QueryMountedDisks(manager *m, add_cb cb) {
    pthread_mutex_lock(&lock);
    for (disk *d = disks; d; d = d->next) report(cb, d);
    pthread_mutex_unlock(&lock); return NULL;
}
typedef void (*plugin_cb)(const char16_t *name, const char16_t *desc);
void *p2x_SearchPlugins(manager *m, const char16_t *root, plugin_cb cb) {
    char16_t *n = u8to16("folder"), *d = u8to16("Folder on disk"); cb(n, d); free(n); free(d); return NULL;
}
void *p2x_MountPluginImage(manager *m, const char16_t *image, const char16_t *password, const char16_t *point, const char16_t *plugin, int type, int *id) {
    char *src = u16to8(image), *pw = u16to8(password), *pt = u16to8(point), *pl = u16to8(plugin);
    cexc *e = NULL; struct stat st; int kind = stPlugin;
    if (stat(src, &st)) e = cerr("MountPluginImage", "The source is not found", src);
    else {
        char *marker = malloc(strlen(src) + 13); sprintf(marker, "%s/.p2xstorage", src);
        FILE *f = fopen(marker, "r"); char stored[64] = "", given[33];
        if (f) {
            kind = stStorage; if (!fgets(stored, sizeof stored, f)) stored[0] = 0; fclose(f);
            password_hash(pw, given); if (strncmp(stored, given, 32)) e = cerr("MountPluginImage", "Wrong password", src);
        }
        free(marker);
    }
    pthread_mutex_lock(&lock);
    if (!e) e = add_disk(m, pt, src, kind, *pl ? pl : "folder", kind == stStorage ? st.st_size : 0, id);
    pthread_mutex_unlock(&lock);
    free(src); free(pw); free(pt); free(pl); return e;
}
static void *unmount(manager *m, const char16_t *point, int id) {
    char *pt = u16to8(point); cexc *e = NULL;
    pthread_mutex_lock(&lock);
    disk *d = find(NULL, id); if (!d) d = find(pt, -1);
    if (!d) e = cerr("UnmountImage", "The disk is not mounted", pt); else remove_disk(m, d);
    pthread_mutex_unlock(&lock); free(pt); return e;
}
void *p2x_UnmountImage(manager *m, const char16_t *point, int id) { return unmount(m, point, id); }
void *p2x_UnmountImageAnyway(manager *m, const char16_t *point, int id) { return unmount(m, point, id); }
void *p2x_UnmountAllImages(manager *m) {
    pthread_mutex_lock(&lock); while (disks) remove_disk(m, disks); pthread_mutex_unlock(&lock); return NULL;
}
void *p2x_UnmountAllImagesAnyway(manager *m) { return p2x_UnmountAllImages(m); }

/* A forensic storage: a new folder with its password file, mounted at once. */
void *p2x_CreateStorage(manager *m, const char16_t *path, const char16_t *password, int64_t size, const char16_t *point, int *id) {
    char *p = u16to8(path), *pw = u16to8(password), *pt = u16to8(point); cexc *e = NULL; struct stat st;
    if (!stat(p, &st)) e = cerr("CreateStorage", "The storage already exists", p);
    else if (mkdir(p, 0755)) e = cerr("CreateStorage", "Can't create the storage", p);
    else {
        char *marker = malloc(strlen(p) + 13), h[33]; sprintf(marker, "%s/.p2xstorage", p);
        FILE *f = fopen(marker, "w"); password_hash(pw, h); if (f) { fputs(h, f); fclose(f); }
        free(marker);
        pthread_mutex_lock(&lock); e = add_disk(m, pt, p, stStorage, "storage", size, id); pthread_mutex_unlock(&lock);
    }
    free(p); free(pw); free(pt); return e;
}
/* Nothing to format on a folder: succeeds for a drive that is a mounted storage. */
int FormatDriveAsNTFS(void *hwnd, int drive, int fmtId, int options) {
    char pt[3] = { (char)('A' + drive), ':', 0 }; pthread_mutex_lock(&lock);
    disk *d = find(pt, -1); int res = d && d->type == stStorage ? 0 : -1; pthread_mutex_unlock(&lock); return res;
}
void *p2x_CanProvideLog(manager *m, int id, int *can) {
    pthread_mutex_lock(&lock); disk *d = find(NULL, id); *can = d && d->type == stStorage; pthread_mutex_unlock(&lock); return NULL;
}

/* The log of a storage, in the LogFormat 1 lines of 010's LogParserV_0_1: its creation, then one
   FileInfo line per file in it. */
static void fmt_time(time_t t, char *out) { strftime(out, 32, "%Y-%m-%d %H:%M:%S", localtime(&t)); }
static char *storage_log(const char *point, cexc **e) {
    disk *d = find(point, -1);
    if (!d || d->type != stStorage) { *e = cerr("ReadDriveLog", "The disk is not a forensic storage", point); return NULL; }
    size_t cap = 1024, len = 0; char *s = malloc(cap), line[8192], t[32];
    fmt_time(d->created, t);
    len = snprintf(s, cap, "LogFormat = [1]; LogType = [LogInfo]; Date = [%s]; Message = [Storage %s created on %s]; \r\n", t, d->source, d->point);
    list l = { 0 }; walk(d->source, "", &l);
    for (int i = 0; i < l.n; i++) {
        char *full = malloc(strlen(d->source) + strlen(l.v[i]) + 2); sprintf(full, "%s/%s", d->source, l.v[i]);
        struct stat st; md5_ctx c; unsigned char dg[16]; char h[33] = "", ct[32], at[32], mt[32];
        md5_init(&c); if (!stat(full, &st) && !md5_file(full, &c)) { md5_final(&c, dg); hex(dg, h); }
        fmt_time(st.st_ctime, ct); fmt_time(st.st_atime, at); fmt_time(st.st_mtime, mt);
        int n = snprintf(line, sizeof line, "LogFormat = [1]; LogType = [FileInfo]; Date = [%s]; Path = [%s\\%s]; MD5 = [%s]; Source = [%s]; "
            "FileAttributes = [%s]; FileSize = [%lld]; CreationTime = [%s]; LastAccessTime = [%s]; LastWriteTime = [%s]; \r\n",
            mt, d->point, l.v[i], h, full, (st.st_mode & S_IWUSR) ? "Archive" : "ReadOnly", (long long)st.st_size, ct, at, mt);
        if (len + n + 1 > cap) s = realloc(s, cap = (len + n + 1) * 2);
        memcpy(s + len, line, n + 1); len += n; free(full);
    }
    list_free(&l); return s;
}
void *p2x_GetDriveLogSize(manager *m, const char16_t *point, int64_t *size) {
    char *pt = u16to8(point); cexc *e = NULL; pthread_mutex_lock(&lock);
    char *log = storage_log(pt, &e); pthread_mutex_unlock(&lock);
    if (log) { char16_t *w = u8to16(log); *size = u16len(w); free(w); free(log); }
    free(pt); return e;
}
/* *buffer: count characters from offset, UTF-16 with a terminating 0, freed by the caller (FreeCoTaskMem). */
void *p2x_ReadDriveLog(manager *m, const char16_t *point, char16_t **buffer, int64_t offset, int count, int *read) {
    char *pt = u16to8(point); cexc *e = NULL; pthread_mutex_lock(&lock);
    char *log = storage_log(pt, &e); pthread_mutex_unlock(&lock); free(pt);
    if (!log) return e;
    char16_t *w = u8to16(log); int64_t n = u16len(w); free(log);
    if (offset > n) offset = n;
    if (count > n - offset) count = n - offset;
    *buffer = malloc((count + 1) * 2); memcpy(*buffer, w + offset, count * 2); (*buffer)[count] = 0; *read = count;
    free(w); return NULL;
}

/* MD5 of an image: a file's bytes, or for a folder its files' relative paths and bytes in name order.
   The 16 bytes go to *data (malloc: the caller frees with FreeCoTaskMem). */
typedef void (*progress_cb)(int percent);
void *p2x_CalculateImageMD5(const char16_t *image, unsigned char **data, int *size, progress_cb progress) {
    char *p = u16to8(image); struct stat st; md5_ctx c; md5_init(&c); cexc *e = NULL;
    if (stat(p, &st)) e = cerr("CalculateImageMD5", "The image is not found", p);
    else if (!S_ISDIR(st.st_mode)) { if (md5_file(p, &c)) e = cerr("CalculateImageMD5", "Can't read the image", p); }
    else {
        list l = { 0 }; walk(p, "", &l);
        for (int i = 0; i < l.n && !e; i++) {
            char *full = malloc(strlen(p) + strlen(l.v[i]) + 2); sprintf(full, "%s/%s", p, l.v[i]);
            md5_update(&c, l.v[i], strlen(l.v[i]) + 1);
            if (md5_file(full, &c)) e = cerr("CalculateImageMD5", "Can't read the image", full);
            free(full); if (progress) progress((i + 1) * 100 / l.n);
        }
        list_free(&l);
    }
    if (!e) { *data = malloc(16); md5_final(&c, *data); *size = 16; if (progress) progress(100); }
    free(p); return e;
}
