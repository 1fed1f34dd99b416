/* Stand-in for TarpanSessionsNative.dll, the viewer search and text library: hex and boolean
   search in an engine stream (a p2c_stream of the P2CNative stand-in), boolean expression check
   and explanation, byte <-> character indexing and code-page conversion, done on the bytes. */
#include "../include/text.h"
#include <time.h>

/* The LPTStr expression comes as UTF-8 (Mono on Unix); the other strings as UTF-16. */
typedef struct { const char *expr; char16_t *enc, *locale; int maxMatching, matchCase, wholeWord; } SearchParameters;
typedef void (*proc_cb)(int percent, void *matches, int size);
typedef void (*found_cb)(void *matches, int size);
typedef struct {
    int hex; p2c_stream *st; unsigned char *pat; int patn; int64_t max;
    char16_t *expr; char *enc; int mc, ww;
    proc_cb proc; int pct, ret; found_cb tmo; int timeout; found_cb found; int fcount;
    volatile int stop, pause;
    char *all; int64_t nall; int elsz;
} search;

void *ctor_HexSearch(p2c_stream *st, const unsigned char *hex, int n, int max, int step) {
    search *s = calloc(1, sizeof *s); s->hex = 1; s->st = st; s->max = max; s->elsz = 8;
    s->pat = malloc(n); memcpy(s->pat, hex, n); s->patn = n; return s;
}
void *ctor_BooleanSearchExt(p2c_stream *st, SearchParameters p, int step) {
    search *s = calloc(1, sizeof *s); s->st = st; s->elsz = sizeof(tloc);
    s->expr = u8to16(p.expr ? p.expr : ""); s->enc = p.enc ? u16to8(p.enc) : NULL;
    s->max = p.maxMatching; s->mc = p.matchCase; s->ww = p.wholeWord; return s;
}
void dtor_ISearch(search *s) { if (s) { free(s->pat); free(s->expr); free(s->enc); free(s->all); free(s); } }

void set_hex_search_process_handler(search *s, proc_cb h, int pct, int ret) { s->proc = h; s->pct = pct; s->ret = ret; }
void set_hex_search_results_timeout_handler(search *s, found_cb h, int t) { s->tmo = h; s->timeout = t; }
void set_hex_search_math_founded_handler(search *s, found_cb h, int n) { s->found = h; s->fcount = n; }
void set_boolean_search_process_handler(search *s, proc_cb h, int pct, int ret) { set_hex_search_process_handler(s, h, pct, ret); }
void set_boolean_search_results_timeout_handler(search *s, found_cb h, int t) { set_hex_search_results_timeout_handler(s, h, t); }
void set_boolean_search_math_founded_handler(search *s, found_cb h, int n) { set_hex_search_math_founded_handler(s, h, n); }

static void *copy(const char *v, int64_t n, int el) { void *r = malloc(n * el + 1); memcpy(r, v, n * el); return r; }
static void get_matches(search *s, void **m, int *n) { *n = (int)s->nall; *m = s->nall ? copy(s->all, s->nall, s->elsz) : NULL; }
void get_hex_search_matches(search *s, void **m, int *n) { get_matches(s, m, n); }
void get_boolean_search_matches(search *s, void **m, int *n) { get_matches(s, m, n); }

static int64_t ms(void) { struct timespec t; clock_gettime(CLOCK_MONOTONIC, &t); return t.tv_sec * 1000 + t.tv_nsec / 1000000; }

/* Runs the whole search, then hands the matches out through the handlers in stream order. */
int start_search(search *s) {
    int64_t len; unsigned char *b = p2c_read_all(s->st, &len); tlocs l = { 0 };
    s->stop = 0; s->nall = 0;
    if (s->hex) {
        for (int64_t i = 0; i + s->patn <= len && (s->max <= 0 || l.n < s->max); i++)
            if (!memcmp(b + i, s->pat, s->patn)) tl_push(&l, (tloc){ i, 0, 0 });
        for (int64_t i = 0; i < l.n; i++) ((int64_t *)l.v)[i] = l.v[i].start;   /* HexLocation {long start} */
    } else {
        dtext t; bnode *n = b_parse(s->expr);
        if (n && !dt_decode(b, len, s->enc, &t, 0)) { b_search(n, &t, s->mc, s->ww, s->max, &l); dt_free(&t); }
        b_free(n);
    }
    free(b);
    s->all = realloc(s->all, l.n * s->elsz + 1);
    int64_t sent = 0, last = ms(); int next = s->pct > 0 ? s->pct : 100;
    for (int64_t i = 0; i <= l.n && !s->stop; i++) {
        while (s->pause && !s->stop) usleep(10000);
        int64_t pos = i < l.n ? (s->hex ? ((int64_t *)l.v)[i] : l.v[i].start) : len;
        if (i < l.n) memcpy(s->all + s->nall++ * s->elsz, (char *)l.v + i * s->elsz, s->elsz);
        int pc = i < l.n ? (len ? (int)(pos * 100 / len) : 100) : 100;
        int64_t pend = s->nall - sent;
        if (s->found && pend >= (s->fcount > 0 ? s->fcount : 1)) { s->found(copy(s->all + sent * s->elsz, pend, s->elsz), (int)pend); sent = s->nall; }
        else if (s->tmo && pend && ms() - last >= s->timeout) { s->tmo(copy(s->all + sent * s->elsz, pend, s->elsz), (int)pend); sent = s->nall; last = ms(); }
        if (s->proc && (pc >= next || i == l.n)) {
            pend = s->nall - sent;
            if (s->ret && pend) { s->proc(pc, copy(s->all + sent * s->elsz, pend, s->elsz), (int)pend); sent = s->nall; }
            else s->proc(pc, NULL, 0);
            while (next <= pc) next += s->pct > 0 ? s->pct : 100;
        }
    }
    if (s->nall > sent && (s->found || s->tmo)) (s->found ? s->found : s->tmo)(copy(s->all + sent * s->elsz, s->nall - sent, s->elsz), (int)(s->nall - sent));
    free(l.v);
    return (int)s->nall;
}
void stop_search(search *s) { s->stop = 1; }
void pause_search(search *s) { s->pause = 1; }
int resume_search(search *s) { s->pause = 0; return 1; }

/* ---- boolean expressions ---- */
int check_boolean_expression(const char16_t *e) { bnode *n = b_parse(e); b_free(n); return n != NULL; }
char16_t *explain_boolean_expression(const char16_t *e) { return b_explain_str(e, 0); }
char16_t *explain_boolean_expression_with_tags(const char16_t *e) { return b_explain_str(e, 1); }

/* ---- indexator ---- */
typedef void (*idx_cb)(int64_t offset);
typedef struct { p2c_stream *st; char *enc; int step; dtext t; int started, paused, ready; volatile int stop; idx_cb h; } indexator;

void *ctor_Indexator(p2c_stream *st, const char *enc, const char *locale, int step) {
    indexator *x = calloc(1, sizeof *x); x->st = st; x->enc = strdup(enc ? enc : ""); x->step = step; return x;
}
void dtor_Indexator(indexator *x) { if (x) { dt_free(&x->t); free(x->enc); free(x); } }
int set_indexation_event_handler(indexator *x, idx_cb h) { if (!x) return 0; x->h = h; return 1; }
int start_Indexation(indexator *x) {
    int64_t len; unsigned char *b = p2c_read_all(x->st, &len);
    x->started = 1; x->ready = 0; x->stop = 0; dt_free(&x->t);
    int r = dt_decode(b, len, x->enc, &x->t, 0); free(b);
    if (r) { x->started = 0; return 0; }
    int64_t step = x->step > 0 ? x->step : len;
    for (int64_t o = step; x->h && o < len && !x->stop; o += step) { while (x->paused && !x->stop) usleep(10000); x->h(o); }
    if (x->h) x->h(len);
    x->ready = 1; x->started = 0; return 1;
}
void stop_Indexation(indexator *x) { x->stop = 1; }
int pause_Indexation(indexator *x) { x->paused = 1; return 1; }
int resume_Indexation(indexator *x) { x->paused = 0; return 1; }
int is_Indexation_Started(indexator *x) { return x && x->started; }
int is_Indexation_Paused(indexator *x) { return x && x->paused; }
int is_Indexation_Ready(indexator *x) { return x && x->ready; }
int64_t get_length_in_chars(indexator *x) { return x ? x->t.n : 0; }
int64_t byte_to_char(indexator *x, int64_t off) {
    int64_t lo = 0, hi = x->t.n;                     /* last unit whose first byte <= off */
    if (off >= x->t.off[x->t.n]) return x->t.n;
    while (hi - lo > 1) { int64_t m = (lo + hi) / 2; if (x->t.off[m] <= off) lo = m; else hi = m; }
    while (lo > 0 && x->t.off[lo - 1] == x->t.off[lo]) lo--;
    return lo;
}
int64_t char_to_first_byte(indexator *x, int64_t c) { return x->t.off[c < 0 ? 0 : c > x->t.n ? x->t.n : c]; }
int64_t char_to_first_byte_add(indexator *x, int64_t c, int64_t *add) {
    int64_t b = char_to_first_byte(x, c), i = c < 0 ? 0 : c > x->t.n ? x->t.n : c; *add = 0;
    while (i > 0 && x->t.off[i - 1] == b) { i--; (*add)++; }
    return b;
}
int64_t char_to_last_byte(indexator *x, int64_t c) {
    int64_t i = c < 0 ? 0 : c >= x->t.n ? x->t.n - 1 : c, j = i + 1;
    if (i < 0) return -1;
    while (j < x->t.n && x->t.off[j] == x->t.off[i]) j++;
    return x->t.off[j] - 1;
}
/* The stand-in's searches index the text themselves, so there are no check points to hand over. */
int64_t swap_check_points(indexator *x, void *searcher) { return 0; }

/* ---- conversion ---- */
static int to_utf16(const unsigned char *src, int count, const char *enc, char16_t **out, int64_t units) {
    dtext t; if (count <= 0 || dt_decode(src, count, enc, &t, units)) return 0;
    *out = malloc(t.n * 2 + 2); memcpy(*out, t.u, t.n * 2); int r = (int)(t.n * 2); dt_free(&t); return r;
}
int Convert(const unsigned char *src, char16_t **out, const char *enc, int count) { return to_utf16(src, count, enc, out, 0); }
int ConvertByUChars(const unsigned char *src, char16_t **out, const char *enc, int count, int chars) { return to_utf16(src, count, enc, out, chars > 0 ? chars : 1); }
int ConvertCP(const unsigned char *src, char16_t **out, int cp, int count) {
    char name[16];
    if (cp == 1200) strcpy(name, "UTF-16LE"); else if (cp == 1201) strcpy(name, "UTF-16BE"); else if (cp == 65001) strcpy(name, "UTF-8");
    else if (cp == 65000) strcpy(name, "UTF-7"); else if (cp == 12000) strcpy(name, "UTF-32LE"); else if (cp == 20127) strcpy(name, "ASCII");
    else if (cp == 28591) strcpy(name, "ISO-8859-1"); else snprintf(name, sizeof name, "CP%d", cp);
    return to_utf16(src, count, name, out, 0);
}
/* Bytes one character takes in enc, measured by encoding sample characters. */
static int char_size(const char *enc, int max) {
    static const uint32_t sample[] = { 'A', 0xE9, 0x416, 0x4E2D, 0x1F600 };
    iconv_t cd = iconv_open(enc_name(enc), "UTF-32LE"); if (cd == (iconv_t)-1) return 0;
    int r = max ? 0 : 99;
    for (int i = 0; i < 5; i++) {
        char buf[16], *in = (char *)&sample[i], *out = buf; size_t il = 4, ol = sizeof buf;
        iconv(cd, NULL, NULL, NULL, NULL);
        if (iconv(cd, &in, &il, &out, &ol) == (size_t)-1) continue;
        int n = out - buf; if (max ? n > r : n < r) r = n;
    }
    iconv_close(cd); return r == 99 ? 0 : r;
}
int GetMinCharSize(const char *enc) { return char_size(enc, 0); }
int GetMaxCharSize(const char *enc) { return char_size(enc, 1); }
int GetSourceOffset(const unsigned char *src, const char *enc, int chars, int len) {
    dtext t; if (dt_decode(src, len, enc, &t, 0)) return 0;
    int r = (int)t.off[chars < 0 ? 0 : chars > t.n ? t.n : chars]; dt_free(&t); return r;
}
int GetSourceUCharsOffset(const unsigned char *src, const char *enc, int bytes, int len) {
    dtext t; if (dt_decode(src, len, enc, &t, 0)) return 0;
    int r = 0; while (r < t.n && t.off[r] < bytes) r++; dt_free(&t); return r;
}
int GetSignatureLength(const unsigned char *s, const char *enc, int n) {
    const char *e = enc_name(enc);
    if (!strncasecmp(e, "UTF-8", 5) && n >= 3 && s[0] == 0xEF && s[1] == 0xBB && s[2] == 0xBF) return 3;
    if (!strncasecmp(e, "UTF-32", 6) && n >= 4 && ((s[0] == 0xFF && s[1] == 0xFE && !s[2] && !s[3]) || (!s[0] && !s[1] && s[2] == 0xFE && s[3] == 0xFF))) return 4;
    if (!strncasecmp(e, "UTF-16", 6) && n >= 2 && ((s[0] == 0xFF && s[1] == 0xFE) || (s[0] == 0xFE && s[1] == 0xFF))) return 2;
    return 0;
}
