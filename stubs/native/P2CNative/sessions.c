/* Stand-in for P2CNative's long jobs: detect, find, export, index and acquisition sessions run on
   a thread over the folders and files of the storages given, and report started, progress (in
   the packets 003's Sessions and Tasks parse) and finished through the session observer; the
   session manager stops, pauses and resumes them by id. */
#define _GNU_SOURCE
#include "engine.h"
#include <pthread.h>
#include <regex.h>
#include <fnmatch.h>
#include <stdio.h>

typedef void (*prog_cb)(const void *data, int n);
typedef void (*act_cb)(void);
typedef void (*fin_cb)(int state, const void *data, int n);
enum { sfsSuccess = 0, sfsError = 1, sfsSuccessWithLastProgress = 2, sfsStopped = 4 };

/* ---- byte packets ---- */
typedef struct { unsigned char *p; size_t n, cap; } buf;
static void put(buf *b, const void *d, size_t n) { if (b->n + n > b->cap) { b->cap = (b->n + n) * 2 + 64; b->p = realloc(b->p, b->cap); } memcpy(b->p + b->n, d, n); b->n += n; }
static void put32(buf *b, int32_t v) { put(b, &v, 4); }
static void put64(buf *b, int64_t v) { put(b, &v, 8); }
static void put8(buf *b, int v) { unsigned char c = v; put(b, &c, 1); }
static void put_ws(buf *b, const char *utf8) { char16_t *w = u8to16(utf8); put32(b, (int)u16len(w) * 2); put(b, w, u16len(w) * 2); free(w); }

/* ---- sessions ---- */
typedef struct job job;
struct job {
    char *id; obj *obs; volatile int stop, pause; int rank; job *next;
    void (*run)(job *); int n; storage **items; char **urls, **paths, *dest; int thumbs, eopt;
    unsigned char *params; int psize; void *writer;
};
static job *jobs; static pthread_mutex_t jmu = PTHREAD_MUTEX_INITIALIZER;
static job *find_job(const char16_t *id) {
    char *k = u16to8(id); job *j;
    pthread_mutex_lock(&jmu); for (j = jobs; j && strcmp(j->id, k); j = j->next); pthread_mutex_unlock(&jmu);
    free(k); return j;
}
static int halted(job *j) { while (j->pause && !j->stop) usleep(20000); return j->stop; }
static void progress(job *j, buf *b) { if (j->obs && j->obs->cb[0] && b->n) ((prog_cb)j->obs->cb[0])(b->p, (int)b->n); b->n = 0; }
static void *runner(void *arg) {
    job *j = arg;
    if (j->obs && j->obs->cb[1]) ((act_cb)j->obs->cb[1])();
    j->run(j);
    pthread_mutex_lock(&jmu); for (job **p = &jobs; *p; p = &(*p)->next) if (*p == j) { *p = j->next; break; } pthread_mutex_unlock(&jmu);
    for (int i = 0; i < j->n; i++) { free(j->items[i]->path); free(j->items[i]->item); free(j->items[i]); if (j->urls) free(j->urls[i]); if (j->paths) free(j->paths[i]); }
    free(j->items); free(j->urls); free(j->paths); free(j->dest); free(j->params); free(j->id); free(j);
    return NULL;
}
static void finish(job *j, int state, buf *b) {
    if (j->stop) state = sfsStopped;
    if (j->obs && j->obs->cb[4]) ((fin_cb)j->obs->cb[4])(state, b ? b->p : NULL, b ? (int)b->n : 0);
}
/* Copies what the caller pins only for the call, then runs the job on its own thread. */
static job *start(const char16_t *id, void *observer, void (*run)(job *), vdesc **descs, storage **raw, int n) {
    job *j = calloc(1, sizeof *j); j->id = u16to8(id ? id : u""); j->obs = observer; j->run = run; j->n = n;
    j->items = calloc(n + 1, sizeof *j->items);
    for (int i = 0; i < n; i++) { storage *s = descs ? (storage *)descs[i]->p : raw[i]; j->items[i] = st_new(s->path, s->role); if (s->item) j->items[i]->item = strdup(s->item); }
    return j;
}
static nexc *go(job *j) {
    pthread_t t; pthread_mutex_lock(&jmu); j->next = jobs; jobs = j; pthread_mutex_unlock(&jmu);
    if (pthread_create(&t, NULL, runner, j)) return p2c_error(neUnknownError, "Cannot start session");
    pthread_detach(t); return NULL;
}

/* ---- walking folders ---- */
static const char *base(const char *p) { const char *b = strrchr(p, '/'); return b && b[1] ? b + 1 : p; }
static int not_dots(const struct dirent *d) { return strcmp(d->d_name, ".") && strcmp(d->d_name, "..") && !p2c_container_hidden(d->d_name); }
/* Calls fn for path and, for a folder, for what is in it (deeper levels when deep); stops when fn returns non-zero. */
static int walk(const char *path, const char *rel, int deep, int top, int (*fn)(const char *, const char *, int, void *), void *ctx) {
    struct stat st; if (stat(path, &st)) return 0;
    if (!S_ISDIR(st.st_mode) || !top) { if (fn(path, rel, S_ISDIR(st.st_mode), ctx)) return 1; }
    if (!S_ISDIR(st.st_mode) || (!top && !deep)) return 0;
    struct dirent **l; int n = scandir(path, &l, not_dots, alphasort), r = 0;
    for (int i = 0; i < n; i++) {
        if (!r) {
            char *p = malloc(strlen(path) + strlen(l[i]->d_name) + 2), *q = malloc(strlen(rel) + strlen(l[i]->d_name) + 2);
            sprintf(p, "%s/%s", path, l[i]->d_name); sprintf(q, *rel ? "%s/%s" : "%s%s", rel, l[i]->d_name);
            r = walk(p, q, deep, 0, fn, ctx); free(p); free(q);
        }
        free(l[i]);
    }
    if (n >= 0) free(l);
    return r;
}

/* ---- detect: int count; per item: name, int n, int types[n], bool hasThumbnail, bool image[, int len, len bytes], long size ---- */
typedef struct { job *j; buf b; int count; } dctx;
static void detect_flush(dctx *c) {
    if (!c->count) return;
    buf out = { 0 }; put32(&out, c->count); put(&out, c->b.p, c->b.n); progress(c->j, &out); free(out.p); c->b.n = 0; c->count = 0;
}
static void detect_put(dctx *c, const char *name, int id, int cat, int64_t size, p2c_stream *s) {
    put_ws(&c->b, name); put32(&c->b, id ? 1 : 0); if (id) put32(&c->b, id);
    /* a picture (mgc_Graphics) has a thumbnail: the picture itself, sent when it is at most 1 MiB */
    int64_t n = 0; unsigned char *pic = cat == 6 && s && s->size <= 1 << 20 ? p2c_read_all(s, &n) : NULL;
    put8(&c->b, cat == 6); put8(&c->b, pic != NULL); if (pic) { put32(&c->b, (int32_t)n); put(&c->b, pic, n); free(pic); }
    put64(&c->b, size);
    if (++c->count == 100) detect_flush(c);
}
static int detect_one(const char *path, const char *rel, int dir, void *arg) {
    dctx *c = arg; struct stat st; int cat = 0, id = 0;
    if (halted(c->j)) return 1;
    p2c_stream *s = dir ? NULL : p2c_stream_open(path); if (s) id = p2c_detect(s, &cat);
    detect_put(c, base(path), id, cat, dir || stat(path, &st) ? -1 : st.st_size, s);
    p2c_stream_free(s);
    return 0;
}
/* The items in a mail item (eml.c) by their ids, their content detected under their names. */
static void detect_mail(dctx *c, storage *s) {
    int n; storage **k = eml_children(s, NULL, 0, &n);
    for (int i = 0; i < n; i++) {
        p2c_stream *b = halted(c->j) ? NULL : eml_stream(k[i], "binary_file"), *nm = b ? eml_stream(k[i], "p2c_gui_node") : NULL; int cat = 0, id = 0;
        char16_t w[256] = { 0 }; if (nm) { p2c_pread(nm, 0, w, sizeof w - 2); free(b->name); b->name = u16to8(w); id = p2c_detect(b, &cat); }
        if (!halted(c->j)) detect_put(c, base(k[i]->item), id, cat, b ? b->size : -1, b);
        p2c_stream_free(b); p2c_stream_free(nm); free(k[i]->path); free(k[i]->item); free(k[i]);
    }
    free(k);
}
static void run_detect(job *j) {
    dctx c = { j };
    for (int i = 0; i < j->n && !j->stop; i++)
        if (j->items[i]->role == R_MAIL) detect_mail(&c, j->items[i]); else walk(j->items[i]->path, "", 0, 1, detect_one, &c);
    detect_flush(&c); free(c.b.p); finish(j, sfsSuccess, NULL);
}
nexc *StartDetectSession_DetectProcessor(void *self, void *obs, const char16_t *id, const char16_t *desc, vdesc *owner, int thumbs) {
    return go(start(id, obs, run_detect, &owner, NULL, 1));
}
nexc *StartDetectSession_DetectProcessor2(void *self, void *obs, const char16_t *id, const char16_t *desc, vdesc **st, int n, int thumbs) {
    return go(start(id, obs, run_detect, st, NULL, n));
}

/* ---- find: the parameter block of 003's SearchInfo.CreateBuffer; one result packet per file ---- */
typedef struct { const unsigned char *p, *end; int bad; } rd;
static const void *take(rd *r, size_t n) { if (r->bad || (size_t)(r->end - r->p) < n) { r->bad = 1; return NULL; } const void *v = r->p; r->p += n; return v; }
static int32_t get32(rd *r) { const void *v = take(r, 4); int32_t x = 0; if (v) memcpy(&x, v, 4); return x; }
static int get8(rd *r) { const unsigned char *v = take(r, 1); return v ? *v : 0; }
static char *get_ws(rd *r) {                                   /* int byte length + UTF-16 */
    int n = get32(r); if (n < 0) n = 0, r->bad = 1;
    const char16_t *v = take(r, n); char16_t *w = calloc(n / 2 + 1, 2);
    if (v) memcpy(w, v, n / 2 * 2);
    char *s = u16to8(w); free(w); return s;
}
static char *geta(rd *r) {
    int n = get32(r); if (n < 0) n = 0, r->bad = 1;
    const char *v = take(r, n); char *s = calloc(n + 1, 1); if (v) memcpy(s, v, n); return s; }
typedef struct {
    job *j; int type, ww, mc, recursive, maxPlaces; char *enc, *mask; bnode *expr; regex_t re; int has_re;
    unsigned char *pat; int patn; int files, hitFiles; const char *url, *path;
} fctx;
static int find_one(const char *path, const char *rel, int dir, void *arg) {
    fctx *c = arg; if (halted(c->j)) return 1;
    if (dir || (c->mask && fnmatch(c->mask, base(path), FNM_CASEFOLD))) return 0;
    p2c_stream *s = p2c_stream_open(path); if (!s) return 0;
    int64_t len; unsigned char *b = p2c_read_all(s, &len); p2c_stream_free(s); b[len] = 0;
    tlocs l = { 0 }; c->files++;
    if (c->type == 2) { for (int64_t i = 0; c->patn && i + c->patn <= len; i++) if (!memcmp(b + i, c->pat, c->patn)) tl_push(&l, (tloc){ i, c->patn, 0 }); }
    else if (c->type == 1) { regmatch_t m; for (int64_t o = 0; c->has_re && o < len && !regexec(&c->re, (char *)b + o, 1, &m, o ? REG_NOTBOL : 0); o += m.rm_eo > m.rm_so ? m.rm_eo : m.rm_so + 1) tl_push(&l, (tloc){ o + m.rm_so, m.rm_eo - m.rm_so, 0 }); }
    else if (c->expr) {
        dtext t; if (!dt_decode(b, len, c->enc, &t, 0)) {
            b_search(c->expr, &t, c->mc, c->ww, 0, &l);
            for (int64_t i = 0; i < l.n; i++) l.v[i].length = t.off[l.v[i].u_start + l.v[i].length] - l.v[i].start;
            dt_free(&t);
        }
    }
    free(b);
    if (c->maxPlaces > 0 && l.n > c->maxPlaces) l.n = c->maxPlaces;
    if (l.n) {
        buf o = { 0 }; char *u = malloc(strlen(c->url) + strlen(rel) + 2), *p = malloc(strlen(c->path) + strlen(rel) + 2);
        sprintf(u, "%s/%s", c->url, rel); sprintf(p, "%s/%s", c->path, rel);
        put32(&o, 1); put32(&o, 3 /* exIdFS */); put32(&o, 1); put32(&o, (int)l.n); put32(&o, ++c->hitFiles); put32(&o, 1);
        put_ws(&o, u); put_ws(&o, "FS/File"); put_ws(&o, base(path)); put_ws(&o, p);
        put64(&o, 1); put8(&o, 0); put8(&o, 1); put_ws(&o, "binary_file"); put8(&o, 1); put_ws(&o, "FS/File"); put8(&o, 1); put_ws(&o, base(path));
        put64(&o, l.n); for (int64_t i = 0; i < l.n; i++) { put64(&o, l.v[i].start); put32(&o, (int)l.v[i].length); }
        put8(&o, 0); progress(c->j, &o); free(o.p); free(u); free(p);
    }
    free(l.v); return 0;
}
static void run_find(job *j) {
    rd r = { j->params, j->params + j->psize }; fctx c = { j };
    int nu = get32(&r); char **urls = calloc(nu > 0 ? nu : 1, sizeof *urls), **paths = calloc(nu > 0 ? nu : 1, sizeof *paths);
    for (int i = 0; i < nu && !r.bad; i++) { urls[i] = get_ws(&r); paths[i] = get_ws(&r); }
    c.recursive = get8(&r); int dn = get32(&r); const unsigned char *data = dn > 0 ? take(&r, dn) : NULL;
    c.type = get32(&r);
    if (c.type != 2) { c.ww = get8(&r); c.mc = get8(&r); char *cp = geta(&r); free(geta(&r));
        c.enc = malloc(strlen(cp) + 3); sprintf(c.enc, cp[0] >= '0' && cp[0] <= '9' ? "CP%s" : "%s", cp); free(cp); }
    get8(&r); c.maxPlaces = get32(&r); get32(&r); get32(&r);
    int mn = get32(&r); const char16_t *m = mn > 0 ? take(&r, mn) : NULL;
    if (m) { char16_t *w = calloc(mn / 2 + 1, 2); memcpy(w, m, mn / 2 * 2); c.mask = u16to8(w); free(w); }
    if (r.bad || (!data && c.type != 3)) { finish(j, sfsError, NULL); goto out; }
    char16_t *text = calloc(dn / 2 + 1, 2); memcpy(text, data, dn / 2 * 2);
    if (c.type == 2) { c.pat = (unsigned char *)data; c.patn = dn; }
    else if (c.type == 1) { char *s = u16to8(text); c.has_re = !regcomp(&c.re, s, REG_EXTENDED | (c.mc ? 0 : REG_ICASE)); free(s); }
    else c.expr = b_parse(text);
    free(text);
    for (int i = 0; i < j->n && !j->stop; i++) {
        c.url = i < nu && urls[i] ? urls[i] : ""; c.path = i < nu && paths[i] ? paths[i] : "";
        walk(j->items[i]->path, base(j->items[i]->path), c.recursive, 0, find_one, &c);
    }
    finish(j, sfsSuccess, NULL);
    b_free(c.expr); if (c.has_re) regfree(&c.re);
out:
    for (int i = 0; i < nu; i++) { free(urls[i]); free(paths[i]); }
    free(urls); free(paths); free(c.enc); free(c.mask);
}
nexc *find_processor_start(void *self, const char16_t *id, const char16_t *desc, const unsigned char *params, int psize, vdesc **items, void **ctxs, int count, void *obs) {
    job *j = start(id, obs, run_find, items, NULL, count);
    j->params = malloc(psize + 1); memcpy(j->params, params, psize); j->psize = psize; return go(j);
}

/* ---- export (att_export): writes the items as they are into the target folder, a folder with
   its files (and its sub-folders when "recursive"), under their paths in the export ("paths in
   export party"; save_folder_hierarchy) or by name, named by the MD5 of their full path when
   "md5_file_name" asks, a taken name getting " (n)"; progress is a long count of items ---- */
typedef struct { job *j; const char *dest; int64_t count; int deep, tree, md5; } ectx;
static int opt(storage *options, const char *name) {                          /* a bool of the options container */
    char *p = malloc(strlen(options->path) + strlen(name) + 2); int v = 0; FILE *f;
    sprintf(p, "%s/%s", options->path, name); if ((f = fopen(p, "rb"))) { v = fgetc(f) == 1; fclose(f); }
    free(p); return v;
}
static void export_setup(job *j, const char16_t *dest, storage *options) {
    j->dest = u16to8(dest); j->eopt = opt(options, "recursive") | opt(options, "save_folder_hierarchy") << 1 | opt(options, "md5_file_name") << 2;
    for (char *s = j->dest; *s; s++) if (*s == '\\') *s = '/';
}
static int export_one(const char *path, const char *rel, int dir, void *arg) {
    ectx *c = arg; if (halted(c->j)) return 1;
    if (dir && !c->tree) return 0;
    const char *name = base(rel), *ext = dir ? NULL : strrchr(name, '.'); char h[33] = "";
    int dl = c->tree ? (int)(name - rel) : 0;                                  /* the folders before the name, kept with the hierarchy */
    if (c->md5 && !dir) { p2c_md5_hex(path, strlen(path), h); name = h; }
    char *to = malloc(strlen(c->dest) + strlen(rel) + 80), *t, *q; int n = 0; struct stat st;
    sprintf(to, "%s/%.*s%s%s", c->dest, dl, rel, name, *h && ext ? ext : "");
    for (q = to + 1; *q; q++) if (*q == '/') { *q = 0; mkdir(to, 0755); *q = '/'; }
    if (dir) mkdir(to, 0755);
    else {
        const char *e = strrchr(base(t = strdup(to)), '.');
        while (!stat(to, &st)) sprintf(to, "%.*s (%d)%s", (int)(e ? e - t : (long)strlen(t)), t, ++n, e ? e : "");
        FILE *in = fopen(path, "rb"), *out = in ? fopen(to, "wb") : NULL; char b[65536]; size_t k;
        while (out && (k = fread(b, 1, sizeof b, in)) > 0) fwrite(b, 1, k, out);
        if (in) fclose(in);
        if (out) fclose(out);
        free(t);
    }
    free(to); c->count++;
    if (c->count % 50 == 0) { buf b = { 0 }; put64(&b, c->count); progress(c->j, &b); free(b.p); }
    return 0;
}
/* Item i goes under paths[i] (else its name), a folder's items under it; a mail item's attachments go
   into the destination. */
static int64_t export_items(job *j) {
    ectx c = { j, j->dest, 0, j->eopt & 1, j->eopt >> 1 & 1, j->eopt >> 2 & 1 };
    for (int i = 0; i < j->n && !j->stop; i++) {
        if (j->items[i]->role == R_MAIL) { c.count += eml_export(j->items[i], j->dest); continue; }   /* a mail item gives its attachments */
        char *rel = j->paths && j->paths[i] && *j->paths[i] ? j->paths[i] : (char *)base(j->items[i]->path);
        for (char *s = rel; *s; s++) if (*s == '\\') *s = '/';
        while (*rel == '/') rel++;
        walk(j->items[i]->path, rel, c.deep, 1, export_one, &c);
    }
    return c.count;
}
static void run_export(job *j) {
    buf b = { 0 }; put64(&b, export_items(j)); finish(j, sfsSuccessWithLastProgress, &b); free(b.p);
}
static char **copy_paths(const char16_t **paths, int n) {
    char **r = calloc(n + 1, sizeof *r); for (int i = 0; paths && i < n; i++) r[i] = paths[i] ? u16to8(paths[i]) : NULL; return r;
}
nexc *ExportByPath_ExportProcessor(void *self, void *ctx, const char16_t *id, const char16_t *desc, const char16_t *plugin, vdesc **items, const char16_t **paths, int n, storage *options, const char16_t *dest, void *obs, const char16_t **dbUrls) {
    job *j = start(id, obs, run_export, items, NULL, n); j->paths = copy_paths(paths, n); export_setup(j, dest, options); return go(j);
}
/* The buffer lists URLs, then the paths (below the root storage) of the items to copy. */
nexc *ExportByURL_ExportProcessor(void *self, void *ctx, const char16_t *id, const char16_t *desc, const char16_t *plugin, const unsigned char *b, int64_t size, storage *root, int rootType, storage *options, const char16_t *dest, void *obs) {
    rd r = { b, b + size }; int nu = get32(&r);
    for (int i = 0; i < nu && !r.bad; i++) free(get_ws(&r));
    int np = get32(&r); storage **items = calloc(np > 0 ? np : 1, sizeof *items); char **rels = calloc(np > 0 ? np + 1 : 1, sizeof *rels); int k = 0;
    for (int i = 0; i < np && !r.bad; i++) {
        char *p = get_ws(&r), *full = malloc(strlen(root->path) + strlen(p) + 2); struct stat st;
        for (char *c = p; *c; c++) if (*c == '\\') *c = '/';
        sprintf(full, "%s/%s", root->path, p[0] == '/' ? p + 1 : p);
        if (!stat(full, &st)) { items[k] = st_new(full, S_ISDIR(st.st_mode) ? R_FOLDER : R_FILE); rels[k++] = p; } else free(p);
        free(full);
    }
    job *j = start(id, obs, run_export, NULL, items, k); j->paths = rels; export_setup(j, dest, options);
    for (int i = 0; i < k; i++) { free(items[i]->path); free(items[i]); }
    free(items); return go(j);
}
/* The enumeration observer's finished(status) ends a direct export, which runs before returning. */
nexc *ExportByPathDirect_ExportProcessor(void *self, void *ctx, const char16_t *plugin, vdesc **items, const char16_t **paths, int n, storage *options, const char16_t *dest, obj *enumObs, const char16_t **dbUrls) {
    job *j = start(u"", NULL, run_export, items, NULL, n); export_setup(j, dest, options); export_items(j);
    if (enumObs && enumObs->cb[2]) ((void (*)(int))enumObs->cb[2])(0);
    for (int i = 0; i < j->n; i++) { free(j->items[i]->path); free(j->items[i]->item); free(j->items[i]); }
    free(j->items); free(j->dest); free(j->id); free(j); return NULL;
}

/* ---- acquisition and clearing an index: count the files of the items, reporting a long count; an
   acquisition with a storage writer copies them into its forensic container (container.c) ---- */
static int count_one(const char *path, const char *rel, int dir, void *arg) {
    ectx *c = arg; if (halted(c->j)) return 1;
    if (c->j->writer) p2c_writer_put(c->j->writer, path, rel, dir);
    c->count += !dir; return 0;
}
static void run_count(job *j) {
    ectx c = { j };
    for (int i = 0; i < j->n && !j->stop; i++) walk(j->items[i]->path, "", 1, 1, count_one, &c);
    buf b = { 0 }; put64(&b, c.count); finish(j, sfsSuccessWithLastProgress, &b); free(b.p);
}

/* ---- index: the parameter block of 003's IndexTask.StartingThread (folder hashes per evidence, the
   sources, IndexingOptions.PackIndexOptions). Per folder: smEnumerationStarted, its files, its
   sub-folders, then smIndexCheckpoint with the features done and the folder's totals (FolderData). A file
   is a folder of its own (003 finds a file's record and features under its own URL): smEnumerationStarted,
   its smIndexResouceData record (size, FILETIMEs, attributes, detected type, MD5, SHA-1), its checkpoint
   (FolderData of a file), then smEnumerationContinue back to its folder. A folder or file whose checkpoint
   the parameters list with every feature asked is not sent again: a resumed task goes on after it. ---- */
enum { smIndexResouceData, smEnumerationStarted, smIndexCheckpoint, smProgressURL, smEnumerationContinue = 5, smStartedNewRootStorage = 6 };
enum { feSorting = 1, feIndex = 2, feHashes = 0x10 };   /* FeatureType of 015: what this engine does */
typedef struct { uint32_t h[5]; uint64_t n; unsigned char b[64]; } sha1_ctx;
#define ROL(x, r) ((x) << (r) | (x) >> (32 - (r)))
static void sha1_block(sha1_ctx *c) {
    uint32_t w[80], a = c->h[0], b = c->h[1], d = c->h[2], e = c->h[3], g = c->h[4];
    for (int i = 0; i < 80; i++) {
        w[i] = i < 16 ? (uint32_t)c->b[4*i] << 24 | c->b[4*i+1] << 16 | c->b[4*i+2] << 8 | c->b[4*i+3] : ROL(w[i-3] ^ w[i-8] ^ w[i-14] ^ w[i-16], 1);
        uint32_t f = i < 20 ? ((b & d) | (~b & e)) + 0x5A827999 : i < 40 ? (b ^ d ^ e) + 0x6ED9EBA1 : i < 60 ? ((b & d) | (b & e) | (d & e)) + 0x8F1BBCDC : (b ^ d ^ e) + 0xCA62C1D6;
        uint32_t t = ROL(a, 5) + f + g + w[i]; g = e; e = d; d = ROL(b, 30); b = a; a = t;
    }
    c->h[0] += a; c->h[1] += b; c->h[2] += d; c->h[3] += e; c->h[4] += g;
}
static void sha1_put(sha1_ctx *c, unsigned char x) { c->b[c->n++ & 63] = x; if (!(c->n & 63)) sha1_block(c); }
static int sha1_file(FILE *f, unsigned char out[20]) {                          /* SHA-1 (FIPS 180-1) of a file's bytes */
    if (!f) return -1;
    sha1_ctx c = { { 0x67452301, 0xEFCDAB89, 0x98BADCFE, 0x10325476, 0xC3D2E1F0 } }; unsigned char b[65536]; size_t k;
    while ((k = fread(b, 1, sizeof b, f)) > 0) for (size_t i = 0; i < k; i++) sha1_put(&c, b[i]);
    fclose(f); uint64_t bits = c.n * 8; sha1_put(&c, 0x80);
    while ((c.n & 63) != 56) sha1_put(&c, 0);
    for (int i = 7; i >= 0; i--) sha1_put(&c, bits >> (8 * i));
    for (int i = 0; i < 20; i++) out[i] = c.h[i / 4] >> (24 - 8 * (i % 4));
    return 0;
}
static int64_t filetime(struct timespec t) { return (int64_t)t.tv_sec * 10000000 + t.tv_nsec / 100 + 116444736000000000LL; }
static char *cat3(const char *a, const char *sep, const char *b) { char *r = malloc(strlen(a) + strlen(sep) + strlen(b) + 1); sprintf(r, "%s%s%s", a, sep, b); return r; }
typedef struct { char hash[41]; int feat; } done_t;                            /* a checkpoint: the hash of its URL, its features */
typedef struct { job *j; int md5, sha1, unknown, filter, minSize, maxSize, feat, evidence, count, ndone; buf rec; done_t *done; } ictx;
/* The features done on an item by its checkpoint, found by the SHA-1 of its URL in UTF-16 (016's CalcSha1). */
static int done_feat(ictx *c, const char *url) {
    char16_t *w = u8to16(url); unsigned char h[20]; char k[41]; done_t *d = NULL;
    if (!sha1_file(fmemopen(w, u16len(w) * 2, "rb"), h)) {
        for (int i = 0; i < 20; i++) sprintf(k + 2 * i, "%02x", h[i]);
        d = bsearch(k, c->done, c->ndone, sizeof *c->done, (int (*)(const void *, const void *))strcmp);
    }
    free(w); return d ? d->feat : 0;
}
typedef struct { int64_t size, in, total; } totals;
static void index_flush(ictx *c) {
    if (!c->count) return;
    buf o = { 0 }; put8(&o, smIndexResouceData); put32(&o, c->count); put(&o, c->rec.p, c->rec.n); progress(c->j, &o); free(o.p); c->rec.n = 0; c->count = 0;
}
/* A folder message (marker, URL, name, evidence) and a checkpoint: the features done and the totals. */
static void put_folder(buf *b, int marker, ictx *c, const char *url, const char *name) {
    put8(b, marker); put_ws(b, url); put_ws(b, name); put32(b, c->evidence);
}
static void put_checkpoint(buf *b, ictx *c, const char *url, const char *name, int64_t size, int64_t in, int64_t total, int64_t kind) {
    int k = 0; for (int f = c->feat; f; f &= f - 1) k++;
    put_folder(b, smIndexCheckpoint, c, url, name); put32(b, k);
    for (int f = c->feat; f; f &= f - 1) put32(b, f & -f);
    put64(b, size); put64(b, in); put64(b, total); put64(b, kind);
}
static void index_file(ictx *c, const char *f, const char *url, const char *path, struct stat *st) {
    int todo = c->feat & ~done_feat(c, url); if (!todo) return;
    p2c_stream *s = p2c_stream_open(f); int cat, extCat, id = s ? p2c_detect(s, &cat) : 0; p2c_stream_free(s);
    if ((!id && !c->unknown) || (c->filter && (st->st_size < c->minSize || st->st_size > c->maxSize))) return;
    p2c_stream byName = { K_STREAM, -1, (unsigned char *)"", 0, 0, NULL, (char *)base(f) };   /* the type the extension alone gives */
    int ext = p2c_detect(&byName, &extCat), attrs = (st->st_mode & 0222 ? 0 : 1) | (base(f)[0] == '.' ? 2 : 0);
    buf *r = &c->rec; unsigned char *md5 = NULL, sha1[20]; int n = 0;
    put_ws(r, base(f)); put_ws(r, "FS/File"); put_ws(r, url); put_ws(r, path); put64(r, st->st_size);
    put64(r, filetime(st->st_ctim)); put64(r, filetime(st->st_atim)); put64(r, filetime(st->st_mtim)); put32(r, attrs ? attrs : 0x80 /* NORMAL */);
    put32(r, id ? 16 : 0); if (id) { put32(r, 1); put32(r, id); put32(r, 4); put32(r, cat); }   /* types: count, then id + data length + data (its category) */
    if (c->md5) { char16_t *w = u8to16(f); void *e = p2x_CalculateImageMD5(w, &md5, &n, NULL); free(w); if (e) { complexException_dtor(e); n = 0; } }
    put32(r, n); put(r, md5, n); free(md5);
    n = c->sha1 && !sha1_file(fopen(f, "rb"), sha1) ? 20 : 0; put32(r, n); put(r, sha1, n);
    put32(r, 0); put8(r, !id || ext == id); put32(r, todo);                      /* no thumbnail, valid extension, features */
    buf b = { 0 }; char *up = strdup(url); *strrchr(up, '/') = 0; c->count++;
    put_folder(&b, smEnumerationStarted, c, url, base(f)); progress(c->j, &b); b.n = 0;
    index_flush(c);
    put_checkpoint(&b, c, url, base(f), st->st_size, 0, 0, 0 /* a file */);
    put_folder(&b, smEnumerationContinue, c, up, base(up)); progress(c->j, &b); free(b.p); free(up);
}
static void index_folder(ictx *c, const char *fs, const char *url, const char *path, totals *t) {
    buf b = { 0 }; const char *name = base(fs); int todo = c->feat & ~done_feat(c, url);   /* one done is walked for its totals only */
    if (todo) { put_folder(&b, smProgressURL, c, url, name); put_folder(&b, smEnumerationStarted, c, url, name); progress(c->j, &b); }
    struct dirent **l; int n = scandir(fs, &l, not_dots, alphasort);
    for (int pass = 0; pass < 2; pass++) {                                        /* files, then sub-folders */
        for (int i = 0; i < n && !halted(c->j); i++) {
            char *f = cat3(fs, "/", l[i]->d_name), *u = cat3(url, "/", l[i]->d_name), *p = cat3(path, "/", l[i]->d_name); struct stat st; totals s = { 0 };
            if (pass ? !lstat(f, &st) && S_ISDIR(st.st_mode) : !stat(f, &st) && S_ISREG(st.st_mode)) {   /* no link is followed into a folder */
                if (pass) index_folder(c, f, u, p, &s); else { index_file(c, f, u, p, &st); s.size = st.st_size; }
                t->in++; t->total += s.total + 1; t->size += s.size;
            }
            free(f); free(u); free(p);
        }
    }
    for (int i = 0; i < n; i++) free(l[i]);
    if (n >= 0) free(l);
    if (c->j->stop || !todo) { free(b.p); return; }
    put_checkpoint(&b, c, url, name, t->size, t->in, t->total, 1 /* a file system folder */); progress(c->j, &b); free(b.p);
}
static void run_index(job *j) {
    rd r = { j->params, j->params + j->psize }; ictx c = { j, 1, 1, 1 }; int req = feIndex;
    for (int e = get32(&r); e > 0 && !r.bad; e--) {                               /* the checkpoints of each evidence */
        get32(&r); for (int f = get32(&r); f > 0 && !r.bad; f--, c.ndone++) {
            c.done = realloc(c.done, (c.ndone + 1) * sizeof *c.done); char *h = geta(&r); snprintf(c.done[c.ndone].hash, 41, "%s", h); free(h);
            c.done[c.ndone].feat = 0; for (int k = get32(&r); k > 0 && !r.bad; k--) c.done[c.ndone].feat |= get32(&r);
        }
    }
    qsort(c.done, c.ndone, sizeof *c.done, (int (*)(const void *, const void *))strcmp);
    int ns = get32(&r); if (ns < 0 || ns > j->psize) ns = 0, r.bad = 1;
    char **purl = calloc(ns + 1, sizeof *purl), **ppath = calloc(ns + 1, sizeof *ppath), **part = calloc(ns + 1, sizeof *part); int *ev = calloc(ns + 1, sizeof *ev), *root = calloc(ns + 1, sizeof *root);
    for (int i = 0; i < ns; i++) { purl[i] = get_ws(&r); ppath[i] = get_ws(&r); ev[i] = get32(&r); part[i] = get_ws(&r); root[i] = get32(&r); free(get_ws(&r)); }
    if (get8(&r)) {                                                               /* IndexingOptions, after its stamp */
        c.md5 = get8(&r); c.sha1 = get8(&r); get8(&r); c.unknown = get8(&r); take(&r, 8); get32(&r);
        c.filter = get8(&r); get8(&r); c.minSize = get32(&r); c.maxSize = get32(&r); take(&r, 17); free(get_ws(&r)); get8(&r);
        for (int k = get32(&r); k > 0 && !r.bad; k--) free(get_ws(&r));
        take(&r, 4 * (size_t)get32(&r)); free(get_ws(&r));
        for (int k = get32(&r); k > 0 && !r.bad; k--) req |= get32(&r);
    }
    c.feat = (req & (feSorting | feHashes)) | feIndex;                            /* the index feature always: results are stored */
    if (r.bad) { buf b = { 0 }; put(&b, "Wrong index parameters", 22); finish(j, sfsError, &b); free(b.p); }
    else {
        for (int i = 0, last = -1; i < ns && !j->stop; i++) {
            if (root[i] < 0 || root[i] >= j->n) continue;
            char *fs = *part[i] ? cat3(j->items[root[i]]->path, "/", part[i]) : strdup(j->items[root[i]]->path);
            char *u = cat3(purl[i], "/", base(fs)), *p = cat3(ppath[i], "/", base(fs)); struct stat st; totals t = { 0 };
            if (root[i] != last) { buf b = { 0 }; put8(&b, smStartedNewRootStorage); progress(j, &b); free(b.p); last = root[i]; }
            c.evidence = ev[i];
            if (!stat(fs, &st) && S_ISDIR(st.st_mode)) index_folder(&c, fs, u, p, &t);
            else if (!stat(fs, &st) && S_ISREG(st.st_mode)) index_file(&c, fs, u, p, &st);
            free(fs); free(u); free(p);
        }
        finish(j, sfsSuccess, NULL);
    }
    for (int i = 0; i < ns; i++) { free(purl[i]); free(ppath[i]); free(part[i]); }
    free(purl); free(ppath); free(part); free(ev); free(root); free(c.rec.p); free(c.done);
}
nexc *IndexByStorages_IndexProcessor(void *self, const char16_t *id, const char16_t *desc, const char16_t *path, void **ctxs, vdesc **items, int n, const unsigned char *opt, int optn, void *obs) {
    job *j = start(id, obs, run_index, items, NULL, n);
    j->params = malloc(optn + 1); if (optn) memcpy(j->params, opt, optn); j->psize = optn; return go(j);
}
nexc *ClearIndexByStorages_IndexProcessor(void *self, const char16_t *id, const char16_t *desc, const char16_t *path, void **urls, int n, void *obs) {
    return go(start(id, obs, run_count, NULL, NULL, 0));
}
nexc *DataAcquisition_IndexProcessor(void *self, void *ctx, const char16_t *id, const char16_t *desc, vdesc *item, const unsigned char *opt, int optn, void *obs, void *writer) {
    job *j = start(id, obs, run_count, &item, NULL, 1); j->writer = writer; return go(j);
}
nexc *FreeResorces_IndexProcessor(void *self) { return NULL; }

/* ---- session manager ---- */
nexc *StopSession_SessionManager(void *self, const char16_t *id) { job *j = find_job(id); if (j) j->stop = 1; return NULL; }
nexc *PauseSession_SessionManager(void *self, const char16_t *id) {
    job *j = find_job(id); if (j && !j->pause) { j->pause = 1; if (j->obs && j->obs->cb[2]) ((act_cb)j->obs->cb[2])(); } return NULL;
}
nexc *ResumeSession_SessionManager(void *self, const char16_t *id) {
    job *j = find_job(id); if (j && j->pause) { j->pause = 0; if (j->obs && j->obs->cb[3]) ((act_cb)j->obs->cb[3])(); } return NULL;
}
nexc *AbortSessions_SessionManager(void *self, const char16_t **ids, int n) { for (int i = 0; i < n; i++) StopSession_SessionManager(self, ids[i]); return NULL; }
nexc *SetRank_SessionManager(void *self, const char16_t *id, int rank) { job *j = find_job(id); if (j) j->rank = rank; return NULL; }
nexc *GetRank_SessionManager(void *self, const char16_t *id, int *rank) { job *j = find_job(id); *rank = j ? j->rank : 0; return j ? NULL : p2c_error(neNotFound, "No such session"); }
