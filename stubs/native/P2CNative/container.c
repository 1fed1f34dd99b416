/* Stand-in for P2CNative's forensic containers (003's ForensicContainerProcessor, StorageWriter,
   AuditLog): a container is a folder at the path the user names (x.p2d). Its password is kept in
   it as the first line of the file ".password" (plain text: the stand-in encrypts nothing) and
   checked on open and when it is mounted as evidence (plugin fb_forensic_storage_plugin, the
   password asked through the image context; the source is the folder or its audit log, which a
   file dialog can pick). The storage writer copies the acquired items into it. Its audit log is
   the file in it named as the folder (x.p2d/x.p2d), one record a line: FILETIME, category id,
   text; the audit log view reads it back (the text through BlockEncrypt, as LogCryptor reads it). */
#define _GNU_SOURCE
#include "engine.h"
#include <errno.h>
#include <stdio.h>
#include <time.h>

#define PASSWORD_FILE ".password"
static const char *categories[] = { "Container", "Evidence", "Items" };   /* ids 1, 2, 3 */
enum { caContainer = 1, caEvidence, caItems };

static char *in_dir(const char *dir, const char *name) { char *r = malloc(strlen(dir) + strlen(name) + 2); sprintf(r, "%s/%s", dir, name); return r; }
static const char *name_of(const char *p) { const char *b = strrchr(p, '/'); return b ? b + 1 : p; }
static char *log_file(const char *dir) { return in_dir(dir, name_of(dir)); }
static int is_log_file(const char *path) {                 /* x.p2d/x.p2d beside x.p2d/.password */
    const char *b = strrchr(path, '/'); struct stat st; int r;
    if (!b || b == path) return 0;
    char *d = strndup(path, b - path), *f = in_dir(d, PASSWORD_FILE);
    r = !strcmp(name_of(d), b + 1) && !stat(f, &st); free(d); free(f); return r;
}
/* The container's folder: the path as given, or the folder of its audit log. */
static char *folder(const char16_t *path) {
    char *p = u16to8(path); size_t n = strlen(p);
    while (n > 1 && p[n - 1] == '/') p[--n] = 0;
    if (is_log_file(p)) *strrchr(p, '/') = 0;
    return p;
}
static void audit(const char *dir, int category, const char *text) {
    char *f = log_file(dir); FILE *o = fopen(f, "a"); struct timespec t; free(f);
    if (!o) return;
    clock_gettime(CLOCK_REALTIME, &t);
    fprintf(o, "%lld\t%d\t%s\n", (long long)t.tv_sec * 10000000 + t.tv_nsec / 100 + 116444736000000000LL, category, text); fclose(o);
}
/* The folder's stored password against the given one. */
static nexc *check(const char *dir, const char16_t *password) {
    char *f = in_dir(dir, PASSWORD_FILE), line[1024] = ""; FILE *i = fopen(f, "r"); free(f);
    if (!i) return p2c_error(neOpenFailed, "Not a forensic container");
    if (!fgets(line, sizeof line, i)) line[0] = 0;
    fclose(i); line[strcspn(line, "\n")] = 0;
    char *p = u16to8(password ? password : u""); int same = !strcmp(p, line); free(p);
    return same ? NULL : p2c_error(neWrongPassword, "Wrong password");
}
/* Makes the container (or, where one is, checks its password). */
static nexc *create(const char *dir, const char16_t *password) {
    struct stat st; char *f = in_dir(dir, PASSWORD_FILE); int had = !stat(f, &st);
    if (had) { free(f); return check(dir, password); }
    if (mkdir(dir, 0755) && errno != EEXIST) { free(f); return p2c_error(neFileError, "Cannot create the container folder"); }
    FILE *o = fopen(f, "w"); free(f);
    if (!o) return p2c_error(neFileError, "Cannot write the container");
    char *p = u16to8(password ? password : u""); fprintf(o, "%s\n", p); fclose(o); free(p);
    audit(dir, caContainer, "Container created");
    return NULL;
}

typedef struct { char *file; } auditlog;
static auditlog *log_of(const char *dir) { auditlog *a = malloc(sizeof *a); a->file = log_file(dir); return a; }
static nexc *open_handles(const char *dir, void **storage, void **auditLog, void **errorHandler) {
    *storage = st_new(dir, R_ROOT); *auditLog = log_of(dir); *errorHandler = calloc(1, sizeof(int)); return NULL;
}

nexc *CreateForensicConrainerOnly_Processor(const char16_t *path, const char16_t *password) {
    char *dir = folder(path); nexc *e = create(dir, password); free(dir); return e;
}
nexc *CreateForensicConrainer_Processor(void **storage, void **auditLog, void **errorHandler, const char16_t *path, const char16_t *password) {
    char *dir = folder(path); nexc *e = create(dir, password);
    if (!e) e = open_handles(dir, storage, auditLog, errorHandler);
    free(dir); return e;
}
nexc *OpenForensicConrainer_Processor(void **storage, void **auditLog, void **errorHandler, const char16_t *path, const char16_t *password) {
    char *dir = folder(path); nexc *e = check(dir, password);
    if (!e) { audit(dir, caContainer, "Container opened"); e = open_handles(dir, storage, auditLog, errorHandler); }
    free(dir); return e;
}
nexc *dtor_ForensicContainerProcessor(storage *s) { if (s) { free(s->path); free(s); } return NULL; }
nexc *dtor_AuditLogProcessor(auditlog *a) { if (a) { free(a->file); free(a); } return NULL; }
nexc *dtor_ErrorHandlerProcessor(void *e) { free(e); return NULL; }

/* ---- mounting a container as evidence: the password comes from the image context the user
   context gives for the source (UserContext's callbacks: NEMX, image, ...; ImageContext's first is
   GetPassword); a mount the image context does not ask to skip is written to the audit log ---- */
typedef int (*context_cb)(const char16_t *url, int passive, void **context);
typedef int (*password_cb)(char16_t **password);
typedef int (*skip_cb)(int *skip);
nexc *p2c_container_mount(obj *userContext, const char16_t *path, void **out) {
    char *dir = folder(path); obj *image = NULL; char16_t *password = NULL; int skip = 0;
    if (userContext && userContext->cb[1]) ((context_cb)userContext->cb[1])(path, 0, (void **)&image);
    if (image && image->cb[0]) ((password_cb)image->cb[0])(&password);
    nexc *e = check(dir, password);
    if (!e) {
        if (image && image->cb[8]) ((skip_cb)image->cb[8])(&skip);
        if (!skip) audit(dir, caEvidence, "Mounted as evidence");
        *out = st_new(dir, R_ROOT);
    }
    free(password); free(dir); return e;
}
/* The audit log file is listed as the container's "FbForensicStorage/AuditLog" item, its password
   file not at all (nor walked by a session: indexed, exported, acquired). */
const char *p2c_container_type(const storage *s) { return s->role == R_FILE && is_log_file(s->path) ? "FbForensicStorage/AuditLog" : NULL; }
int p2c_container_hidden(const char *name) { return !strcmp(name, PASSWORD_FILE); }

/* ---- the storage writer: each item the acquisition walks is copied into the container, its
   progress reported as 4 bytes (0 for a folder, 1 for a file) ---- */
typedef void (*writer_cb)(const void *data, int count);
typedef struct { char *dir; writer_cb progress; } writer;
nexc *ctor_CStorageWriter(void *context, void *storageProcessor, void **self, storage *container, const char16_t *path, writer_cb progress) {
    if (!container) return p2c_error(neWrongParams, "No container");
    writer *w = calloc(1, sizeof *w); w->dir = strdup(container->path); w->progress = progress; *self = w; return NULL;
}
nexc *dtor_CStorageWriter(writer *w) { if (w) { free(w->dir); free(w); } return NULL; }
void p2c_writer_put(void *wp, const char *path, const char *rel, int dir) {
    writer *w = wp; const char *name = *rel ? rel : strrchr(path, '/') ? strrchr(path, '/') + 1 : path;
    char *to = in_dir(w->dir, name), text[4200]; int32_t kind = !dir;
    if (dir) mkdir(to, 0755);
    else {
        FILE *i = fopen(path, "rb"), *o = i ? fopen(to, "wb") : NULL; char b[65536]; size_t n;
        while (o && (n = fread(b, 1, sizeof b, i)) > 0) fwrite(b, 1, n, o);
        if (i) fclose(i);
        if (o) fclose(o);
    }
    snprintf(text, sizeof text, "%s %s", dir ? "Folder added:" : "File added:", name); audit(w->dir, caItems, text);
    if (w->progress) w->progress(&kind, 4);
    free(to);
}

/* ---- the audit log read back (AuditLogWrapper, AgentInfoProcessor.CreateAuditLog) ---- */
typedef void (*ext_cb)(const void *data, int64_t len, int *cont);
typedef void (*done_cb)(int status);
static void wstr(unsigned char **b, size_t *n, const char *s) {
    char16_t *w = u8to16(s); int32_t k = (int32_t)u16len(w) * 2;
    *b = realloc(*b, *n + 4 + k); memcpy(*b + *n, &k, 4); memcpy(*b + *n + 4, w, k); *n += 4 + k; free(w);
}
static void put(unsigned char **b, size_t *n, const void *d, size_t k) { *b = realloc(*b, *n + k); memcpy(*b + *n, d, k); *n += k; }
nexc *BlockEncrypt(const unsigned char *in, int n, unsigned char *out);           /* core.c */
nexc *CreateAuditLog_AgentInfoProcessor(void *self, vdesc *item, void **auditLog) {
    storage *s = item ? item->p : NULL;
    if (!s) return p2c_error(neWrongParams, "No storage");
    auditlog *a = malloc(sizeof *a);
    a->file = s->role == R_FILE ? strdup(s->path) : log_file(s->path); *auditLog = a; return NULL;
}
nexc *dtor_AuditLog(auditlog *a) { return dtor_AuditLogProcessor(a); }
/* Per category: int id, then its name (int byte length, UTF-16). */
nexc *GetLogCategories_AuditLog(auditlog *a, obj *observer) {
    for (int i = 0, go = 1; i < 3 && go && observer; i++) {
        unsigned char *b = NULL; size_t n = 0; int32_t id = i + 1;
        put(&b, &n, &id, 4); wstr(&b, &n, categories[i]); ((ext_cb)observer->cb[1])(b, (int64_t)n, &go); free(b);
    }
    if (observer && observer->cb[2]) ((done_cb)observer->cb[2])(0);
    return NULL;
}
/* Per record: int64 id (its line), int64 FILETIME, the category's name, then the text as LogCryptor
   reads it (int length, UTF-16 padded to 8 bytes, through BlockEncrypt). -1 selects any category or
   date. */
nexc *QueryAuditRecords_AuditLog(auditlog *a, int category, int64_t from, int64_t to, obj *observer) {
    FILE *i = fopen(a->file, "r"); char line[4400]; int64_t id = 0; int go = 1;
    while (i && go && fgets(line, sizeof line, i)) {
        long long when; int cat, at = 0; id++;
        if (sscanf(line, "%lld\t%d\t%n", &when, &cat, &at) < 2 || !at || cat < 1 || cat > 3) continue;
        if ((category != -1 && cat != category) || (from != -1 && when < from) || (to != -1 && when > to)) continue;
        char *text = line + at; text[strcspn(text, "\n")] = 0;
        char16_t *w = u8to16(text); int32_t k = ((int32_t)u16len(w) * 2 + 7) / 8 * 8; unsigned char *plain = calloc(1, k + 8), *sealed = calloc(1, k + 8);
        memcpy(plain, w, u16len(w) * 2); nexc *e = BlockEncrypt(plain, k, sealed); free(w);
        if (e) { free(plain); free(sealed); fclose(i); return e; }
        unsigned char *b = NULL; size_t n = 0; int64_t ft = when;
        put(&b, &n, &id, 8); put(&b, &n, &ft, 8); wstr(&b, &n, categories[cat - 1]); put(&b, &n, &k, 4); put(&b, &n, sealed, k);
        ((ext_cb)observer->cb[1])(b, (int64_t)n, &go); free(b); free(plain); free(sealed);
    }
    if (i) fclose(i);
    if (observer && observer->cb[2]) ((done_cb)observer->cb[2])(0);
    return NULL;
}
