/* Stand-in for the engine's text services (shared by P2CNative, TarpanSessionsNative, RPCNative):
   decoding bytes of a code page into UTF-16 with the byte offset of every character (iconv),
   and the boolean query language: terms or "phrases", AND/&, OR/|, NOT/!, brackets; adjacent
   terms mean AND. Header only. */
#ifndef P2C_TEXT_H
#define P2C_TEXT_H
#include "p2c.h"
#include <iconv.h>
#include <errno.h>
#include <wctype.h>
#include <locale.h>
#include <stdio.h>

#define UNUSED __attribute__((unused))
typedef struct { char16_t *u; int64_t *off; int64_t n, cap; } dtext;

static void dt_push(dtext *t, char16_t c, int64_t off) {
    if (t->n + 2 >= t->cap) { t->cap = t->cap * 2 + 64; t->u = realloc(t->u, t->cap * 2); t->off = realloc(t->off, t->cap * 8); }
    t->u[t->n] = c; t->off[t->n++] = off;
}
static const char *enc_name(const char *e) {
    if (!e || !*e) return "UTF-8";
    if (!strcasecmp(e, "UTF-16")) return "UTF-16LE";   /* Windows meaning of "Unicode" */
    return e;
}
/* Decodes b[0..len) in encoding enc; t->off[i] is the first byte of UTF-16 unit i, t->off[n] = len.
   max_units > 0 stops after that many units. Returns -1 for an unknown encoding. */
static UNUSED int dt_decode(const unsigned char *b, int64_t len, const char *enc, dtext *t, int64_t max_units) {
    memset(t, 0, sizeof *t);
    iconv_t cd = iconv_open("UTF-32LE", enc_name(enc));
    if (cd == (iconv_t)-1) return -1;
    char *in = (char *)b; size_t inleft = len;
    while (inleft > 0 && (max_units <= 0 || t->n < max_units)) {
        int64_t at = in - (char *)b; uint32_t c; char *out = (char *)&c; size_t outleft = 4;
        size_t r = iconv(cd, &in, &inleft, &out, &outleft);
        if (outleft == 0) {
            if (c >= 0x10000) { c -= 0x10000; dt_push(t, 0xD800 + (c >> 10), at); dt_push(t, 0xDC00 + (c & 0x3FF), at); }
            else dt_push(t, c, at);
        } else if (r == (size_t)-1 && errno == EILSEQ) { dt_push(t, 0xFFFD, at); in++; inleft--; }
        else if (r == (size_t)-1 && errno == EINVAL) { dt_push(t, 0xFFFD, at); in += inleft; inleft = 0; }
    }
    iconv_close(cd);
    dt_push(t, 0, in - (char *)b); t->n--;
    return 0;
}
static void dt_free(dtext *t) { free(t->u); free(t->off); memset(t, 0, sizeof *t); }

static locale_t uloc(void) { static locale_t loc; if (!loc) loc = newlocale(LC_CTYPE_MASK, "C.UTF-8", 0); return loc; }
static char16_t fold(char16_t c) { return (c >= 0xD800 && c < 0xE000) ? c : (char16_t)towlower_l(c, uloc()); }
static int is_word(char16_t c) { return c == '_' || (c >= 0xD800 && c < 0xE000) || iswalnum_l(c, uloc()); }

/* ---- boolean expressions ---- */
enum { B_TERM, B_AND, B_OR, B_NOT };
typedef struct bnode { int op; struct bnode *a, *b; char16_t *term; int len; } bnode;
typedef struct { const char16_t *s; int err; } bparse;

static void b_free(bnode *n) { if (n) { b_free(n->a); b_free(n->b); free(n->term); free(n); } }
static bnode *b_new(int op, bnode *a, bnode *b) { bnode *n = calloc(1, sizeof *n); n->op = op; n->a = a; n->b = b; return n; }
static int b_isop(const char16_t *s, const char *w) {
    int k = strlen(w);
    for (int i = 0; i < k; i++) if (fold(s[i]) != (char16_t)w[i] + 32) return 0;
    char16_t e = s[k]; return !e || e == ' ' || e == '\t' || e == '(' || e == ')' || e == '"';
}
/* Token kinds: 0 end, '(' ')' '&' '|' '!' , 't' term */
static int b_peek(bparse *p, int take, bnode **term) {
    while (*p->s == ' ' || *p->s == '\t' || *p->s == '\r' || *p->s == '\n') p->s++;
    const char16_t *s = p->s; int k = *s, n = 0;
    if (!k) return 0;
    if (k == '(' || k == ')' || k == '&' || k == '|' || k == '!') n = 1;
    else if (b_isop(s, "AND")) { k = '&'; n = 3; } else if (b_isop(s, "OR")) { k = '|'; n = 2; } else if (b_isop(s, "NOT")) { k = '!'; n = 3; }
    else {
        const char16_t *b = s, *e;
        if (*s == '"') { b = s + 1; e = b; while (*e && *e != '"') e++; if (!*e || e == b) { p->err = 1; return 0; } n = e - s + 1; }
        else { e = s; while (*e && *e != ' ' && *e != '\t' && *e != '(' && *e != ')' && *e != '"' && *e != '&' && *e != '|' && *e != '!') e++; n = e - s; }
        k = 't';
        if (take && term) { bnode *t = b_new(B_TERM, 0, 0); t->len = e - b; t->term = malloc(t->len * 2 + 2); memcpy(t->term, b, t->len * 2); t->term[t->len] = 0; *term = t; }
    }
    if (take) p->s += n;
    return k;
}
static bnode *b_or(bparse *p);
static bnode *b_factor(bparse *p) {
    bnode *t = NULL; int k = b_peek(p, 0, NULL);
    if (k == '!') { b_peek(p, 1, NULL); bnode *a = b_factor(p); return a ? b_new(B_NOT, a, 0) : NULL; }
    if (k == '(') { b_peek(p, 1, NULL); bnode *a = b_or(p); if (!a || b_peek(p, 1, NULL) != ')') { b_free(a); p->err = 1; return NULL; } return a; }
    if (k == 't') { b_peek(p, 1, &t); return t; }
    p->err = 1; return NULL;
}
static bnode *b_and(bparse *p) {
    bnode *a = b_factor(p);
    for (int k; a && !p->err && ((k = b_peek(p, 0, NULL)) == '&' || k == 't' || k == '(' || k == '!');) {
        if (k == '&') b_peek(p, 1, NULL);
        bnode *b = b_factor(p); if (!b) { b_free(a); return NULL; } a = b_new(B_AND, a, b);
    }
    return a;
}
static bnode *b_or(bparse *p) {
    bnode *a = b_and(p);
    while (a && !p->err && b_peek(p, 0, NULL) == '|') { b_peek(p, 1, NULL); bnode *b = b_and(p); if (!b) { b_free(a); return NULL; } a = b_new(B_OR, a, b); }
    return a;
}
/* NULL when the expression is not valid */
static UNUSED bnode *b_parse(const char16_t *s) {
    if (!s) return NULL;
    bparse p = { s, 0 }; bnode *n = b_or(&p);
    if (n && (p.err || b_peek(&p, 0, NULL) != 0 || p.err)) { b_free(n); return NULL; }
    return n;
}

typedef struct { char16_t *s; size_t n, cap; } ubuf;
static void ub_put(ubuf *b, const char16_t *s, size_t n) {
    if (b->n + n + 1 > b->cap) { b->cap = (b->n + n + 1) * 2; b->s = realloc(b->s, b->cap * 2); }
    memcpy(b->s + b->n, s, n * 2); b->n += n; b->s[b->n] = 0;
}
static void ub_puta(ubuf *b, const char *s) { while (*s) { char16_t c = (unsigned char)*s++; ub_put(b, &c, 1); } }
static void b_explain(bnode *n, int tags, int parent, ubuf *b) {
    if (n->op == B_TERM) { ub_puta(b, tags ? "<font color=blue>\"" : "\""); ub_put(b, n->term, n->len); ub_puta(b, tags ? "\"</font>" : "\""); return; }
    if (n->op == B_NOT) { ub_puta(b, tags ? "<b>NOT</b> " : "NOT "); b_explain(n->a, tags, B_NOT, b); return; }
    int br = parent == B_NOT || (parent == B_AND && n->op == B_OR);
    if (br) ub_puta(b, "(");
    b_explain(n->a, tags, n->op, b);
    ub_puta(b, n->op == B_AND ? (tags ? " <b>AND</b> " : " AND ") : (tags ? " <b>OR</b> " : " OR "));
    b_explain(n->b, tags, n->op, b);
    if (br) ub_puta(b, ")");
}
/* Explanation as a malloc'd UTF-16 string, NULL when not valid */
static UNUSED char16_t *b_explain_str(const char16_t *expr, int tags) {
    bnode *n = b_parse(expr); if (!n) return NULL;
    ubuf b = { 0 }; ub_puta(&b, ""); b_explain(n, tags, -1, &b); b_free(n); return b.s;
}

/* ---- searching decoded text ---- */
typedef struct { int64_t start, length, u_start; } tloc;   /* Tarpan.Common.Location */
typedef struct { tloc *v; int64_t n, cap; } tlocs;
static void tl_push(tlocs *l, tloc x) { if (l->n == l->cap) { l->cap = l->cap * 2 + 16; l->v = realloc(l->v, l->cap * sizeof(tloc)); } l->v[l->n++] = x; }

/* Occurrences of term w (len m) in t, as unit offsets, appended to l (u_start set, start/length filled) */
static int64_t t_find(dtext *t, const char16_t *w, int m, int matchCase, int wholeWord, tlocs *l) {
    int64_t cnt = 0;
    for (int64_t i = 0; m > 0 && i + m <= t->n; i++) {
        int j = 0;
        while (j < m && (matchCase ? t->u[i + j] == w[j] : fold(t->u[i + j]) == fold(w[j]))) j++;
        if (j < m) continue;
        if (wholeWord && ((i > 0 && is_word(t->u[i - 1])) || (i + m < t->n && is_word(t->u[i + m])))) continue;
        cnt++;
        if (l) tl_push(l, (tloc){ t->off[i], m, i });
    }
    return cnt;
}
/* Evaluates n over t; when true, positive terms' occurrences go to l */
static int b_eval(bnode *n, dtext *t, int mc, int ww, tlocs *l) {
    switch (n->op) {
    case B_TERM: return t_find(t, n->term, n->len, mc, ww, l) > 0;
    case B_NOT: return !b_eval(n->a, t, mc, ww, NULL);
    case B_AND: { int64_t k = l ? l->n : 0; int r = b_eval(n->a, t, mc, ww, l) && b_eval(n->b, t, mc, ww, l); if (!r && l) l->n = k; return r; }
    default: { int a = b_eval(n->a, t, mc, ww, l); return b_eval(n->b, t, mc, ww, l) || a; }
    }
}
static int tl_cmp(const void *a, const void *b) { int64_t d = ((tloc *)a)->u_start - ((tloc *)b)->u_start; return d < 0 ? -1 : d > 0; }
/* All matches of a boolean expression in decoded text, sorted, de-duplicated, at most max (>0) */
static UNUSED int64_t b_search(bnode *n, dtext *t, int mc, int ww, int64_t max, tlocs *l) {
    if (!b_eval(n, t, mc, ww, l)) l->n = 0;
    if (l->n) qsort(l->v, l->n, sizeof(tloc), tl_cmp);
    int64_t o = 0;
    for (int64_t i = 0; i < l->n; i++) if (!o || l->v[i].u_start != l->v[o - 1].u_start) l->v[o++] = l->v[i];
    l->n = (max > 0 && o > max) ? max : o;
    return l->n;
}
#endif
