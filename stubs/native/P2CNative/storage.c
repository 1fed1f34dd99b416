/* Stand-in for P2CNative's evidence side: a storage is a folder on disk (its items are its files
   and sub-folders, plus the property streams storage_type and p2c_gui_node), a stream is a file's
   bytes (or a memory block), detection goes by signature, then by extension. */
#include "engine.h"
#include <strings.h>
#include <ctype.h>
typedef struct { int kind; storage *parent; struct dirent **list; int n, next; storage **kids; } mos;   /* a folder's listing, or a mail item's children */

static char *join(const char *a, const char *b) { char *r = malloc(strlen(a) + strlen(b) + 2); sprintf(r, strcmp(a, "/") ? "%s/%s" : "%s%s", a, b); return r; }
static int isdir(const char *p) { struct stat st; return !stat(p, &st) && S_ISDIR(st.st_mode); }
storage *st_new(const char *path, int role) { storage *s = calloc(1, sizeof *s); s->kind = K_STORAGE; s->path = strdup(path); s->role = role; return s; }
static storage *st_child(const char *path) { return isdir(path) ? st_new(path, R_FOLDER) : st_new(path, R_FILE); }
static p2c_stream *mem_stream(const char *name, const void *data, int64_t n, uint32_t format) {
    p2c_stream *s = calloc(1, sizeof *s); s->kind = K_STREAM; s->fd = -1; s->mem = malloc(n + 1); memcpy(s->mem, data, n);
    s->size = n; s->name = strdup(name); s->format = format; return s;
}
static p2c_stream *text_stream(const char *name, const char *utf8) {   /* UTF-16 text, as the engine stores names */
    char16_t *w = u8to16(utf8); p2c_stream *s = mem_stream(name, w, u16len(w) * 2, 9 /* enNativeUTF16 */); free(w); return s;
}
static const char *base(const char *p) { const char *b = strrchr(p, '/'); return b && b[1] ? b + 1 : p; }
static int64_t filetime(struct timespec t) { return (int64_t)t.tv_sec * 10000000 + t.tv_nsec / 100 + 116444736000000000LL; }

/* The streams of a storage: storage_type, p2c_gui_node, the times, size and is_directory as
   StreamFormatType values, and binary_file (the bytes) for a file. */
static const char *props[] = { "storage_type", "p2c_gui_node", "is_directory", "size", "creation_time", "last_access_time", "last_modification_time", "binary_file" };
static p2c_stream *st_stream(storage *s, const char *name) {
    if (s->role == R_MAIL) return eml_stream(s, name);
    struct stat st; if (stat(s->path, &st)) return NULL;
    int64_t v; char b = S_ISDIR(st.st_mode);
    if (!strcmp(name, "storage_type")) return text_stream(name, p2c_container_type(s) ? p2c_container_type(s) : s->role == R_ROOT ? "FS/Root" : s->role == R_FOLDER ? "FS/Folder" : "FS/File");
    if (!strcmp(name, "p2c_gui_node")) return text_stream(name, base(s->path));
    if (!strcmp(name, "is_directory")) return mem_stream(name, &b, 1, 13 /* enNativeBool */);
    if (!strcmp(name, "creation_time")) { v = filetime(st.st_ctim); return mem_stream(name, &v, 8, 14 /* enNativeDate */); }
    if (!strcmp(name, "last_access_time")) { v = filetime(st.st_atim); return mem_stream(name, &v, 8, 14); }
    if (!strcmp(name, "last_modification_time")) { v = filetime(st.st_mtim); return mem_stream(name, &v, 8, 14); }
    if (s->role != R_FILE) return NULL;
    if (!strcmp(name, "size")) { v = st.st_size; return mem_stream(name, &v, 8, 8 /* enNativeUInt64 */); }
    if (!strcmp(name, "binary_file")) { p2c_stream *r = p2c_stream_open(s->path); if (r) { free(r->name); r->name = strdup(name); } return r; }
    return NULL;
}

/* ---- objects ---- */
/* A container of named streams goes with its files when it is closed. */
static void remove_streams(const char *dir) {
    DIR *d = opendir(dir); struct dirent *e;
    while (d && (e = readdir(d))) if (strcmp(e->d_name, ".") && strcmp(e->d_name, "..")) { char *p = join(dir, e->d_name); unlink(p); free(p); }
    if (d) closedir(d);
    rmdir(dir);
}
nexc *CloseResource(void *o) {
    if (!o) return NULL;
    if (*(int *)o == K_STREAM) p2c_stream_free(o);
    else if (*(int *)o == K_STORAGE) { if (((storage *)o)->role == R_STREAMS) remove_streams(((storage *)o)->path); free(((storage *)o)->path); free(((storage *)o)->item); free(o); }
    else if (*(int *)o == K_MOS) { mos *m = o; for (int i = 0; i < m->n; i++) if (m->kids) CloseResource(m->kids[i]); else free(m->list[i]); free(m->list); free(m->kids); free(m); }
    return NULL;
}
nexc *CloneVariant(void *o, void **out) {
    if (!o || (*(int *)o != K_STREAM && *(int *)o != K_STORAGE)) return p2c_error(neWrongParams, "CloneVariant");
    *out = *(int *)o == K_STREAM ? (void *)p2c_stream_clone(o) : (void *)st_new(((storage *)o)->path, ((storage *)o)->role);
    if (*(int *)o == K_STORAGE && ((storage *)o)->item) ((storage *)*out)->item = strdup(((storage *)o)->item);
    return NULL;
}
nexc *RandomNStream_ctor(void **self, p2c_stream *rs) { if (!rs) return p2c_error(neWrongParams, "stream"); *self = p2c_stream_clone(rs); return NULL; }
nexc *RandomNStream_dtor(void *self) { p2c_stream_free(self); return NULL; }
nexc *CreateStreamAdapterRef(const char16_t *url, p2c_stream *rs, void **out) { return RandomNStream_ctor(out, rs); }
nexc *CloneStreamAdapterRef(p2c_stream *s, void **out) { return RandomNStream_ctor(out, s); }
nexc *DeleteStreamAdapterRef(void *s) { p2c_stream_free(s); return NULL; }

/* ---- streams ---- */
nexc *GetFileStream(const char16_t *path, void **out) {
    char *p = u16to8(path); *out = p2c_stream_open(p); free(p);
    return *out ? NULL : p2c_error(neOpenFailed, "Cannot open file");
}
nexc *StreamRead(p2c_stream *s, void *buf, int64_t size, int64_t *read) {
    *read = p2c_pread(s, s->pos, buf, size); s->pos += *read; return NULL;
}
nexc *GetSize_IRandomStream(p2c_stream *s, int64_t *v) { *v = s->size; return NULL; }
nexc *GetPosition_IRandomStream(p2c_stream *s, int64_t *v) { *v = s->pos; return NULL; }
nexc *SetPosition_IRandomStream(p2c_stream *s, int64_t v) {
    if (v < 0 || v > s->size) return p2c_error(neWrongParams, "position");
    s->pos = v; return NULL;
}
nexc *GetStreamFormatId(p2c_stream *s, uint32_t *f) { *f = s->mem ? s->format : 11 /* enNativeBinary */; return NULL; }
/* Attributes: StreamName is the stream's name, Property the name of a value shown as a property (the stream's name); a file stream also has its Path. */
static const char *attr(p2c_stream *s, const char16_t *name) {
    char *n = u16to8(name); const char *v = !strcmp(n, "StreamName") ? s->name : !strcmp(n, "Path") ? s->path : NULL;
    if (!strcmp(n, "Property") && s->mem && strcmp(s->name, "storage_type") && strcmp(s->name, "p2c_gui_node")) v = s->name;
    free(n); return v;
}
nexc *HasStreamAttribute(p2c_stream *s, const char16_t *name, int *has) { *has = attr(s, name) != NULL; return NULL; }
nexc *GetStreamAttribute(p2c_stream *s, const char16_t *name, str_cb cb) {
    const char *v = attr(s, name); if (!v) return NULL;
    char16_t *w = u8to16(v); cb(w, (int)u16len(w)); free(w); return NULL;
}

/* ---- storages ---- */
static const char *plugin_of(storage *s, const void *params, int psize);
static int mail_item(storage *s) {   /* an item of a mail file, or a mail file (which holds its mail database) */
    const char *p = s->role == R_FILE ? plugin_of(s, NULL, 0) : NULL; return s->role == R_MAIL || (p && !strcmp(p, "eml_plugin"));
}
nexc *GetFolderStorage(const char16_t *path, void *filter, void **out) {
    char *p = u16to8(path); size_t n = strlen(p);
    while (n > 1 && p[n - 1] == '/') p[--n] = 0;
    if (!isdir(p)) { free(p); return p2c_error(neNotFound, "Folder not found"); }
    *out = st_new(p, R_ROOT); free(p); return NULL;
}
nexc *OpenFileDescriptor(const char16_t *path, void **out) {
    char *p = u16to8(path); struct stat st; int ok = !stat(p, &st);
    if (ok) *out = st_new(p, S_ISDIR(st.st_mode) ? R_ROOT : R_FILE);
    free(p); return ok ? NULL : p2c_error(neNotFound, "File not found");
}
nexc *OpenStorage(storage *s, const char16_t *name, void **out) {
    char *n = u16to8(name), *p = join(s->path, n); struct stat st;
    if (mail_item(s)) { *out = eml_open(s, n); free(n); free(p); return *out ? NULL : p2c_error(neNotFound, "Storage not found"); }
    free(n);
    if (s->role == R_FILE || stat(p, &st)) { free(p); return p2c_error(neNotFound, "Storage not found"); }
    *out = st_child(p); free(p); return NULL;
}
nexc *OpenStream(storage *s, const char16_t *name, void **out, int *isRandom) {
    char *n = u16to8(name); p2c_stream *r = st_stream(s, n); free(n);
    if (!r) return p2c_error(neNotFound, "Stream not found");
    *out = r; *isRandom = r->mem == NULL || r->format == 11 /* a mail item's content */; return NULL;
}
nexc *HasStream(storage *s, const char16_t *name, int *has) {
    char *n = u16to8(name); p2c_stream *r = st_stream(s, n); free(n);
    *has = r != NULL; p2c_stream_free(r); return NULL;
}
nexc *ReadStorageStreams(storage *s, alloc_cb alloc) {
    p2c_stream *f[8], **v = f; int k = 0;
    if (s->role == R_MAIL) v = eml_values(s, &k);
    else for (int i = 0; i < 8; i++) if ((v[k] = st_stream(s, props[i]))) k++;
    vdesc *d = k ? alloc(k) : NULL;
    for (int i = 0; i < k; i++) { d[i].p = v[i]; d[i].type = v[i]->mem ? vtStream : vtRandomStream; }
    if (v != f) free(v);
    return NULL;
}
/* The storage's value streams in one block: per stream int format, int length, the bytes, then
   attribute name/value pairs (UTF-16 with their NUL, as int byte length + bytes), closed by an empty name. */
static void wput(unsigned char **b, size_t *n, const void *d, size_t k) { *b = realloc(*b, *n + k); memcpy(*b + *n, d, k); *n += k; }
static void wstr(unsigned char **b, size_t *n, const char *s) {
    char16_t *w = u8to16(s); int32_t k = *s ? (int32_t)(u16len(w) + 1) * 2 : 0; wput(b, n, &k, 4); wput(b, n, w, k); free(w);
}
nexc *GetStreamBufferDirect(storage *s, alloc_cb alloc) {
    unsigned char *b = NULL; size_t n = 0; int k = 7; p2c_stream **mv = s->role == R_MAIL ? eml_values(s, &k) : NULL;
    for (int i = 0; i < k; i++) {
        p2c_stream *v = mv ? mv[i] : st_stream(s, props[i]); if (!v) continue;
        int32_t f = v->format, len = (int32_t)v->size; wput(&b, &n, &f, 4); wput(&b, &n, &len, 4); wput(&b, &n, v->mem, len);
        wstr(&b, &n, "StreamName"); wstr(&b, &n, v->name);
        if (mv ? strcmp(v->name, "storage_type") && strcmp(v->name, "p2c_gui_node") && strcmp(v->name, "p2c_id") && strcmp(v->name, "plugin_id") : i >= 2) {
            wstr(&b, &n, "Property"); wstr(&b, &n, v->name);
        }
        wstr(&b, &n, ""); p2c_stream_free(v);
    }
    free(mv);
    if (n) memcpy(alloc((int)n), b, n);
    free(b); return NULL;
}
/* Children of a folder: sub-folders, then files, each in name order. */
static int dirs_first(const struct dirent **a, const struct dirent **b) {
    int da = (*a)->d_type == DT_DIR, db = (*b)->d_type == DT_DIR; return da != db ? db - da : strcmp((*a)->d_name, (*b)->d_name);
}
static int not_dots(const struct dirent *d) { return strcmp(d->d_name, ".") && strcmp(d->d_name, "..") && !p2c_container_hidden(d->d_name); }
/* A folder's items; a file opened as a container holds its mail items when its type (the one the
   caller names, else the detected one) is a mail message (eml_plugin), else nothing. */
nexc *GetMoveableObjectSource_StorageProcessor(void *self, void *ctx, storage *s, int type, void *observer, const void *params, int psize, void **out, str_cb recv, const char16_t *url) {
    mos *m = calloc(1, sizeof *m); m->kind = K_MOS; m->parent = s;
    const char *plugin = s->role == R_FILE ? plugin_of(s, params, psize) : NULL;
    if (s->role == R_MAIL) m->kids = eml_children(s, params, psize, &m->n);
    else if (plugin && !strcmp(plugin, "eml_plugin")) m->kids = eml_mount(s, &m->n);
    else m->n = s->role == R_FILE ? 0 : scandir(s->path, &m->list, not_dots, dirs_first);
    if (m->n < 0) { free(m); return p2c_error(neFileError, "Cannot read folder"); }
    *out = m; return NULL;
}
nexc *ReadNext_MoveableObjectSource(mos *m, int count, alloc_cb alloc) {
    int k = m->n - m->next < count ? m->n - m->next : count;
    vdesc *d = k > 0 ? alloc(k) : NULL;
    for (int i = 0; i < k; i++, m->next++) {
        if (m->kids) { d[i].p = m->kids[m->next]; m->kids[m->next] = NULL; d[i].type = vtStorage; continue; }
        char *p = join(m->parent->path, m->list[m->next]->d_name); d[i].p = st_child(p); d[i].type = vtStorage; free(p);
    }
    return NULL;
}
nexc *AbortRead_MoveableObjectSource(mos *m) { m->next = m->n; return NULL; }
nexc *CreateLocalSystemStorage_StorageProcessor(void *self, void **out) { *out = st_new("/", R_ROOT); return NULL; }
nexc *Create_ContainerStorage(void **out) {
    char t[] = "/tmp/p2c-containerXXXXXX"; if (!mkdtemp(t)) return p2c_error(neFileError, "temp"); *out = st_new(t, R_STREAMS); return NULL;
}
nexc *AddStream_ContainerStorage(storage *s, const char16_t *name, const void *data, int n, uint32_t format) {
    char *nm = u16to8(name), *p = join(s->path, nm); FILE *f = fopen(p, "wb"); free(nm); free(p);
    if (!f) return p2c_error(neFileError, "Cannot write stream");
    fwrite(data, 1, n, f); fclose(f); return NULL;
}

/* ---- by URL: the segment is the path below the parent storage, names joined by '/' ---- */
static storage *by_url(storage *parent, const char16_t *segment) {
    char *seg = u16to8(segment), *p = join(parent->path, seg); struct stat st; storage *r = NULL;
    size_t n = strlen(p); while (n > 1 && p[n - 1] == '/') p[--n] = 0;
    if (*seg && mail_item(parent)) r = eml_open(parent, seg);
    else if (!*seg) r = st_new(parent->path, parent->role); else if (!stat(p, &st)) r = st_child(p);
    free(seg); free(p); return r;
}
nexc *OpenStorageByURL_StorageProcessor(void *self, void *ctx, storage *parent, int ptype, const char16_t *segment, alloc_cb storageAlloc, alloc_cb disposeAlloc, const char16_t *urlBegin, void *stopper, const char16_t **plugins, int n) {
    storage *r = by_url(parent, segment); if (!r) return p2c_error(neNotFound, "Not found");
    vdesc *d = storageAlloc(1); d->p = r; d->type = vtStorage; return NULL;
}
nexc *OpenStreamByURL_StorageProcessor(void *self, void *ctx, storage *parent, int ptype, const char16_t *segment, const char16_t *name, alloc_cb streamAlloc, alloc_cb disposeAlloc, const char16_t *urlBegin, void *stopper) {
    storage *r = by_url(parent, segment); if (!r) return p2c_error(neNotFound, "Not found");
    char *n = u16to8(name); p2c_stream *s = st_stream(r, n); free(n); CloseResource(r);
    if (!s) return p2c_error(neNotFound, "Stream not found");
    vdesc *d = streamAlloc(1); d->p = s; d->type = s->mem && s->format != 11 ? vtStream : vtRandomStream; return NULL;
}
/* A file of this engine holds no mountable folder inside it: a virtual folder has no children. */
nexc *MountVirtualFolder_StorageProcessor(void *self, void *ctx, storage *s, int type, alloc_cb alloc, const char16_t **plugins, int n, void **receiver, const char16_t *url, void *stopper) {
    *receiver = NULL; return s->role == R_FILE ? NULL : p2c_error(neNotSupported, "Not a file");
}
nexc *OnDestroy_IDestroyReceiver(void *r) { return NULL; }

/* ---- NativeUtils ---- */
nexc *IsP2xPath(const char16_t *path, int *val) { *val = 0; return NULL; }   /* no p2x image is mounted as a drive here */
nexc *SetFileInfo(const char16_t *path, int64_t ctime, int64_t atime, int64_t wtime, int64_t chtime, unsigned attrs) {
    char *p = u16to8(path); struct timespec t[2];
    for (int i = 0; i < 2; i++) { int64_t ft = (i ? wtime : atime) - 116444736000000000LL; t[i].tv_sec = ft / 10000000; t[i].tv_nsec = ft % 10000000 * 100; if (ft < 0) t[i].tv_nsec = UTIME_OMIT; }
    int r = utimensat(AT_FDCWD, p, t, 0); free(p);
    return r ? p2c_error(neFileError, "Cannot set file times") : NULL;
}
nexc *GetWritableHandleCall(const char16_t *path, int openExisting, intptr_t *handle) {
    char *p = u16to8(path); int fd = open(p, O_RDWR | O_CREAT | (openExisting ? 0 : O_TRUNC), 0644); free(p);
    if (fd < 0) return p2c_error(neFileError, "Cannot open file for writing");
    *handle = fd; return NULL;
}
nexc *CloseHandleCall(const char16_t *path, const char16_t *source) { return NULL; }   /* the FileStream owns and closes the handle */

/* ---- mounting: a folder, or the folder of a file, becomes a storage; a mail message file mounts as its
   mail database (eml.c) ---- */
/* A folder mounts by the folder handling only (a mail plugin takes its message files one by one), a
   file by the others (the folder handling opens no image file). A source that is not there (evidence
   moved away) fails as Windows does, with ERROR_PATH_NOT_FOUND (3). */
nexc *CanMountSource_StorageProcessor(void *self, void *ctx, const char16_t *src, int type, const char16_t *plugin, int *can) {
    char *p = u16to8(src), *pl = u16to8(plugin); struct stat st; nexc *e = NULL; *can = 0;
    if (stat(p, &st)) { e = p2c_error(neWin32Fail, "Path not found"); e->number = 3; }
    else *can = !S_ISDIR(st.st_mode) == !!strcmp(pl, p2c_folder_plugin);
    free(p); free(pl); return e;
}
nexc *GetPluginIdSource_StorageProcessor(void *self, void *ctx, const char16_t *src, int type, str_cb cb) {
    char *p = u16to8(src); int d = isdir(p); storage f = { K_STORAGE, p, R_FILE }; const char *plugin = d ? p2c_folder_plugin : plugin_of(&f, NULL, 0);
    if (plugin && (d || !strcmp(plugin, "eml_plugin"))) { char16_t *w = u8to16(plugin); cb(w, (int)u16len(w)); free(w); }
    free(p); return NULL;
}
static nexc *mount(const char16_t *path, alloc_cb alloc) {
    void *st; nexc *e = GetFolderStorage(path, NULL, &st); int n = 0;
    if (e && !OpenFileDescriptor(path, &st)) {
        storage **db = mail_item(st) ? eml_mount(st, &n) : calloc(1, sizeof *db); CloseResource(st);
        if (n) { dtor_INativeException(e); e = NULL; st = db[0]; }
        free(db);
    }
    if (e) return e;
    p2c_log("Mount", ((storage *)st)->path);
    vdesc *d = alloc(1); d->p = st; d->type = vtStorage; return NULL;
}
nexc *CreateMountPoint_StorageProcessor(void *self, void *ctx, const char16_t *path, int type, alloc_cb alloc) { return mount(path, alloc); }
nexc *MountByPlugin_StorageProcessor(void *self, void *ctx, const char16_t *path, const char16_t *plugin, int type, alloc_cb alloc) {
    char *p = u16to8(plugin); int container = !strcmp(p, "fb_forensic_storage_plugin"); free(p); void *st; nexc *e;
    if (!container) return mount(path, alloc);
    if ((e = p2c_container_mount(ctx, path, &st))) return e;
    vdesc *d = alloc(1); d->p = st; d->type = vtStorage; return NULL;
}
nexc *CreateStopper_StorageProcessor(void *self, void **out) { *out = calloc(1, sizeof(int)); return NULL; }
nexc *find_processor_CreateConvertStopper(void *self, void **out) { return CreateStopper_StorageProcessor(self, out); }
nexc *Stop_Stopper(int *s) { if (s) *s = 1; return NULL; }
nexc *Reset_Stopper(int *s) { if (s) *s = 0; return NULL; }

/* ---- detection ---- */
typedef struct { int id, cat, level; const char *sig; int siglen, sigoff; const char *exts, *plugin, *desc, *icon; } dtype;
/* Ids the code names for a kind (015 FileTypes, 014 ViewFactory) where it names one; categories: DetectCategoryType of 015.
   A signature shared by several kinds (zip, OLE) goes to the kind of the file's extension, else to the first. */
static const dtype types[] = {
    { 1, 1, -1, "PK\3\4", 4, 0, "|zip|jar|", "archive_plugin", "ZIP archive", "archive" },
    { 1840, 3, 0, "PK\3\4", 4, 0, "|docx|", NULL, "Word document (DOCX)", "doc" },
    { 1839, 8, 0, "PK\3\4", 4, 0, "|xlsx|", NULL, "Excel workbook (XLSX)", "doc" },
    { 1704, 3, 0, "PK\3\4", 4, 0, "|odt|", NULL, "OpenDocument text", "doc" },
    { 2, 1, -1, "Rar!", 4, 0, "|rar|", "archive_plugin", "RAR archive", "archive" },
    { 3, 1, -1, "7z\xBC\xAF", 4, 0, "|7z|", "archive_plugin", "7-Zip archive", "archive" },
    { 1351, 3, 0, "%PDF", 4, 0, "|pdf|", NULL, "PDF document", "pdf" },
    { 5, 3, 0, "\xD0\xCF\x11\xE0", 4, 0, "|ppt|msg|", NULL, "OLE compound document", "doc" },
    { 1691, 3, 0, "\xD0\xCF\x11\xE0", 4, 0, "|doc|", NULL, "Word document", "doc" },
    { 1693, 8, 0, "\xD0\xCF\x11\xE0", 4, 0, "|xls|", NULL, "Excel workbook", "doc" },
    { 1426, 3, 0, "{\\rtf", 5, 0, "|rtf|", NULL, "RTF document", "doc" },
    { 895, 6, 0, "\xFF\xD8\xFF", 3, 0, "|jpg|jpeg|", NULL, "JPEG image", "image" },
    { 877, 6, 0, "\x89PNG", 4, 0, "|png|", NULL, "PNG image", "image" },
    { 966, 6, 0, "GIF8", 4, 0, "|gif|", NULL, "GIF image", "image" },
    { 967, 6, 0, "BM", 2, 0, "|bmp|", NULL, "BMP image", "image" },
    { 10, 2, -1, "SQLite format 3", 16, 0, "|sqlite|db|", "sqlite_plugin", "SQLite database", "database" },
    { 11, 5, 0, "MZ", 2, 0, "|exe|dll|sys|", NULL, "Windows executable", "exe" },
    { 12, 5, 0, "\x7F" "ELF", 4, 0, "|so|", NULL, "ELF executable", "exe" },
    { 13, 4, -1, "!BDN", 4, 0, "|pst|ost|", "emx_plugin", "Outlook mail store", "email" },
    { 14, 7, 0, "ID3", 3, 0, "|mp3|", NULL, "MP3 audio", "audio" },
    { 15, 10, 0, "<?xml", 5, 0, "|xml|", NULL, "XML document", "xml" },
    { 16, 4, -1, NULL, 0, 0, "|eml|", "eml_plugin", "E-mail message", "email" },
    { 1461, 3, 0, NULL, 0, 0, "|htm|html|", NULL, "HTML document", "html" },
    { 18, 8, 0, NULL, 0, 0, "|csv|", NULL, "CSV table", "table" },
    { 19, 9, 0, NULL, 0, 0, "|txt|log|ini|", NULL, "Text", "text" },
};
#define NTYPES (int)(sizeof types / sizeof *types)
static const dtype *by_id(int id) { for (int i = 0; i < NTYPES; i++) if (types[i].id == id) return &types[i]; return NULL; }
const char *GetDetectDescriptionById(int id) { const dtype *t = by_id(id); return t ? t->desc : NULL; }
const char *GetIconNameById(int id) { const dtype *t = by_id(id); return t ? t->icon : NULL; }
/* Signature and extension, then signature, then extension. */
static const dtype *detect(p2c_stream *s) {
    unsigned char h[32] = { 0 }; p2c_pread(s, 0, h, sizeof h);
    const char *nm = s->path ? s->path : s->name, *dot = nm ? strrchr(nm, '.') : NULL; char e[40] = "";
    if (dot && strlen(dot) < 30) { snprintf(e, sizeof e, "|%s|", dot + 1); for (char *c = e; *c; c++) *c = tolower(*c); }
    for (int pass = 0; pass < 3; pass++)
        for (int i = 0; i < NTYPES; i++) {
            int sig = types[i].sig && !memcmp(h + types[i].sigoff, types[i].sig, types[i].siglen), ext = *e && strstr(types[i].exts, e);
            if (pass == 0 ? sig && ext : pass == 1 ? sig : ext) return &types[i];
        }
    return NULL;
}
static const char *plugin_of(storage *s, const void *params, int psize) {
    int32_t id; if (params && psize == 4) { memcpy(&id, params, 4); return by_id(id) ? by_id(id)->plugin : NULL; }
    p2c_stream *f = p2c_stream_open(s->path); const dtype *t = f ? detect(f) : NULL; p2c_stream_free(f); return t ? t->plugin : NULL;
}
/* Detected type id of a stream (0 if none); *cat gets its DetectCategoryType. */
int p2c_detect(p2c_stream *s, int *cat) { const dtype *t = detect(s); *cat = t ? t->cat : 0; return t ? t->id : 0; }
/* int count, int types[count], int count, byte categories[count] */
nexc *DetectStream_IStreamDetectorsManager(void *mgr, p2c_stream *s, alloc_cb alloc) {
    const dtype *t = detect(s); int32_t n = t ? 1 : 0; unsigned char *b = alloc(8 + n * 5);
    memcpy(b, &n, 4); if (t) memcpy(b + 4, &t->id, 4); memcpy(b + 4 + 4 * n, &n, 4); if (t) b[8 + 4 * n] = t->cat;
    return NULL;
}
/* The encoding a text stream shows by its byte order mark, else UTF-8 when its bytes are valid UTF-8, else windows-1252. */
nexc *DetectEncoding_IStreamDetectorsManager(void *mgr, p2c_stream *s, str_cb cb) {
    unsigned char h[4096]; int64_t n = p2c_pread(s, 0, h, sizeof h); const char *e = "UTF-8";
    if (n >= 2 && h[0] == 0xFF && h[1] == 0xFE) e = "UTF-16LE"; else if (n >= 2 && h[0] == 0xFE && h[1] == 0xFF) e = "UTF-16BE";
    else for (int64_t i = 0; i < n; i++) {
        int k = h[i] < 0x80 ? 0 : (h[i] & 0xE0) == 0xC0 ? 1 : (h[i] & 0xF0) == 0xE0 ? 2 : (h[i] & 0xF8) == 0xF0 ? 3 : -1;
        if (k < 0) { e = "windows-1252"; break; }
        for (int j = 1; j <= k && i + j < n; j++) if ((h[i + j] & 0xC0) != 0x80) { k = -1; break; }
        if (k < 0) { e = "windows-1252"; break; }
        i += k;
    }
    char16_t *w = u8to16(e); cb(w, (int)u16len(w)); free(w); return NULL;
}
/* int count, then per mount plugin: int type, int byteLength + UTF-16 name, int mountLevel, bool dualMount */
nexc *GetPluginMapData_IStreamDetectorsManager(void *mgr, alloc_cb alloc) {
    int size = 4, n = 0;
    for (int i = 0; i < NTYPES; i++) if (types[i].plugin) { size += 13 + 2 * strlen(types[i].plugin); n++; }
    unsigned char *b = alloc(size), *p = b + 4; memcpy(b, &n, 4);
    for (int i = 0; i < NTYPES; i++) if (types[i].plugin) {
        int32_t len = 2 * strlen(types[i].plugin); memcpy(p, &types[i].id, 4); memcpy(p + 4, &len, 4); p += 8;
        for (const char *c = types[i].plugin; *c; c++) { *p++ = *c; *p++ = 0; }
        memcpy(p, &types[i].level, 4); p[4] = 0; p += 5;
    }
    return NULL;
}
/* The extension lists are handed as 32-bit pointers, which 64-bit memory cannot give: none are listed. */
intptr_t GetExtensionsDatabase(alloc_cb alloc) { int32_t n = 0; memcpy(alloc(4), &n, 4); return 0; }
nexc *CreateDetectPathFilter(void *mgr, void **out) { *out = calloc(1, sizeof(int)); return NULL; }
nexc *DestroyDetectPathFilter(void *f) { free(f); return NULL; }
