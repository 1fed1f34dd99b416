/* Stand-in for the engine's eml_plugin: an RFC 822 / MIME message file (.eml) opens as the items
   and streams of 003's NEMX nodes (Nodes/Storage/NEMX, names of Names.cs): NEMX/Database (the
   file) > NEMX/Folder > NEMX/Message > NEMX/Recipients (To, Cc, Bcc > NEMX/Recipient/...), NEMX/Header,
   NEMX/Bodies (NEMX/Body/Unicode, NEMX/Body/HTML), NEMX/Attachments > NEMX/Attachment, and each
   attached message/rfc822 as NEMX/Message/Embedded. Headers are decoded (RFC 2047 words, RFC 2231
   file names), bodies and attachments by their transfer encoding (base64, quoted-printable) and
   text bodies by their charset (iconv) into UTF-16. A mail item is a storage of role R_MAIL: the
   file's path and the item's place, the p2c_id names from the database down joined by '/'. */
#define _GNU_SOURCE
#include "engine.h"
#include <strings.h>
#include <ctype.h>
#include <pthread.h>
#include <time.h>

/* ---- the parsed tree: items of named value streams; binary_file / text_file are the content ---- */
typedef struct { char *name; uint32_t fmt; unsigned char *d; int64_t n; } mval;
typedef struct mitem { char *id; mval *v; int nv; struct mitem **k; int nk; } mitem;
static void mi_val(mitem *m, const char *name, uint32_t fmt, const void *d, int64_t n) {
    m->v = realloc(m->v, (m->nv + 1) * sizeof *m->v); mval *v = &m->v[m->nv++];
    v->name = strdup(name); v->fmt = fmt; v->n = n; v->d = calloc(n + 2, 1); memcpy(v->d, d, n);
}
static void mi_str(mitem *m, const char *name, const char *utf8) {
    char16_t *w = u8to16(utf8 ? utf8 : ""); mi_val(m, name, 9 /* enNativeUTF16 */, w, u16len(w) * 2); free(w);
}
static void mi_bool(mitem *m, const char *name, int b) { char c = !!b; mi_val(m, name, 13 /* enNativeBool */, &c, 1); }
static mitem *mi_new(mitem *parent, const char *type, const char *id, const char *name) {
    mitem *m = calloc(1, sizeof *m); m->id = strdup(id);
    mi_str(m, "storage_type", type); mi_str(m, "p2c_gui_node", name); mi_str(m, "p2c_id", id); mi_str(m, "plugin_id", "eml_plugin");
    if (parent) { parent->k = realloc(parent->k, (parent->nk + 1) * sizeof *parent->k); parent->k[parent->nk++] = m; }
    return m;
}
static void mi_free(mitem *m) {
    if (!m) return;
    for (int i = 0; i < m->nv; i++) { free(m->v[i].name); free(m->v[i].d); }
    for (int i = 0; i < m->nk; i++) mi_free(m->k[i]);
    free(m->id); free(m->v); free(m->k); free(m);
}
static mval *mi_get(mitem *m, const char *name) { for (int i = 0; i < m->nv; i++) if (!strcmp(m->v[i].name, name)) return &m->v[i]; return NULL; }
static int is_folder(mitem *m) {
    char *t = u16to8((char16_t *)mi_get(m, "storage_type")->d); int r = !strncmp(t, "NEMX/Folder", 11) || !strncmp(t, "NEMX/Mailbox", 12); free(t); return r;
}
static int is_content(const mval *v) { return !strcmp(v->name, "binary_file") || !strcmp(v->name, "text_file"); }

/* ---- text ---- */
static char *ndup(const char *s, size_t n) { char *r = malloc(n + 1); memcpy(r, s, n); r[n] = 0; return r; }
static char *trim(char *s) {
    while (*s == ' ' || *s == '\t' || *s == '\r' || *s == '\n') memmove(s, s + 1, strlen(s));
    size_t n = strlen(s); while (n && (s[n-1] == ' ' || s[n-1] == '\t' || s[n-1] == '\r' || s[n-1] == '\n')) s[--n] = 0;
    return s;
}
/* Bytes of a charset as UTF-8 (or UTF-16LE when wide); an unknown charset or bad bytes: windows-1252. */
static char *conv(const char *b, size_t n, const char *cs, const char *to, size_t *outn) {
    const char *from[] = { cs && *cs && strcasecmp(cs, "us-ascii") ? cs : "UTF-8", "WINDOWS-1252" };
    for (int t = 0; t < 2; t++) {
        iconv_t cd = iconv_open(to, from[t]); if (cd == (iconv_t)-1) continue;
        size_t cap = n * 4 + 4, left = n, room = cap; char *r = malloc(cap), *in = (char *)b, *out = r;
        size_t k = iconv(cd, &in, &left, &out, &room); iconv_close(cd);
        if (k != (size_t)-1) { *outn = out - r; memset(out, 0, room >= 2 ? 2 : room); return r; }
        free(r);
    }
    char *r = calloc(n + 2, 1); for (size_t i = 0; i < n; i++) r[i] = b[i] & 0x7F; *outn = n; return r;
}
static char *utf8(const char *b, size_t n, const char *cs) { size_t k; return conv(b, n, cs, "UTF-8", &k); }
static int hexv(int c) { return c >= '0' && c <= '9' ? c - '0' : c >= 'a' && c <= 'f' ? c - 'a' + 10 : c >= 'A' && c <= 'F' ? c - 'A' + 10 : -1; }
static char *b64(const char *s, size_t n, size_t *outn) {
    char *r = malloc(n * 3 / 4 + 4); size_t o = 0; uint32_t acc = 0; int bits = 0;
    for (size_t i = 0; i < n; i++) {
        int c = s[i], v = c >= 'A' && c <= 'Z' ? c - 'A' : c >= 'a' && c <= 'z' ? c - 'a' + 26 : c >= '0' && c <= '9' ? c - '0' + 52 : c == '+' ? 62 : c == '/' ? 63 : -1;
        if (c == '=') break;
        if (v < 0) continue;
        acc = acc << 6 | v; bits += 6;
        if (bits >= 8) { bits -= 8; r[o++] = acc >> bits & 0xFF; }
    }
    *outn = o; r[o] = 0; return r;
}
static char *qp(const char *s, size_t n, size_t *outn, int underscore) {
    char *r = malloc(n + 1); size_t o = 0;
    for (size_t i = 0; i < n; i++) {
        if (s[i] == '=' && i + 2 < n && hexv(s[i+1]) >= 0 && hexv(s[i+2]) >= 0) { r[o++] = hexv(s[i+1]) << 4 | hexv(s[i+2]); i += 2; }
        else if (s[i] == '=' && (i + 1 == n || s[i+1] == '\r' || s[i+1] == '\n')) { if (i + 1 < n && s[i+1] == '\r') i++; if (i + 1 < n && s[i+1] == '\n') i++; }   /* soft line break */
        else r[o++] = underscore && s[i] == '_' ? ' ' : s[i];
    }
    *outn = o; r[o] = 0; return r;
}
/* A header value with its RFC 2047 encoded words (=?charset?B|Q?text?=) decoded, as UTF-8. */
static char *words(const char *v) {
    size_t cap = strlen(v) * 3 + 1, o = 0; char *r = malloc(cap); const char *p = v, *lastEnd = NULL;
    while (*p) {
        const char *q = p[0] == '=' && p[1] == '?' ? p + 2 : NULL, *e1 = q ? strchr(q, '?') : NULL, *e2 = e1 && e1[1] && e1[2] == '?' ? e1 + 3 : NULL, *end = e2 ? strstr(e2, "?=") : NULL;
        if (end) {
            if (lastEnd) o -= p - lastEnd;   /* space between two encoded words goes */
            char *cs = ndup(q, e1 - q), *dec; size_t dn; char *star = strchr(cs, '*'); if (star) *star = 0;
            dec = toupper(e1[1]) == 'B' ? b64(e2, end - e2, &dn) : qp(e2, end - e2, &dn, 1);
            char *u = utf8(dec, dn, cs); size_t un = strlen(u);
            if (o + un + 1 > cap) { cap = o + un + 64; r = realloc(r, cap); }
            memcpy(r + o, u, un); o += un; free(u); free(dec); free(cs);
            p = end + 2; lastEnd = p; continue;
        }
        if (*p != ' ' && *p != '\t') lastEnd = NULL;
        if (o + 2 > cap) { cap = cap * 2; r = realloc(r, cap); }
        r[o++] = *p++;
    }
    r[o] = 0;
    char *u = utf8(r, o, "UTF-8"); free(r); return u;   /* raw 8-bit header bytes that are not UTF-8 read as windows-1252 */
}

/* ---- headers ---- */
typedef struct { const char *h; size_t hn; const char *b; size_t bn; } part;   /* header block, body */
static part split(const char *s, size_t n) {
    part p = { s, n, s + n, 0 };
    for (size_t i = 0; i < n; i++)
        if (s[i] == '\n' && (i == 0 || (i + 1 < n && s[i+1] == '\n') || (i + 2 < n && s[i+1] == '\r' && s[i+2] == '\n'))) {
            size_t e = i == 0 ? 0 : i + 1; p.hn = e; e += i == 0 ? 1 : s[e] == '\r' ? 2 : 1; p.b = s + e; p.bn = n - e; break;
        }
    return p;
}
/* A header's value, its folded lines unfolded, or NULL. */
static char *header(part *p, const char *name) {
    size_t k = strlen(name);
    for (size_t i = 0; i < p->hn; i++) {
        if ((i == 0 || p->h[i-1] == '\n') && i + k < p->hn && !strncasecmp(p->h + i, name, k) && p->h[i+k] == ':') {
            size_t s = i + k + 1, e = s;
            while (e < p->hn && !(p->h[e] == '\n' && (e + 1 >= p->hn || (p->h[e+1] != ' ' && p->h[e+1] != '\t')))) e++;
            char *v = ndup(p->h + s, e - s), *o = v;
            for (char *c = v; *c; c++) if (*c != '\r' && *c != '\n') *o++ = *c;
            *o = 0; return trim(v);
        }
    }
    return NULL;
}
/* A parameter of a structured header (name=value, "quoted", or RFC 2231 name*=charset''%xx). */
static char *param(const char *v, const char *name) {
    size_t k = strlen(name);
    for (const char *p = v ? strchr(v, ';') : NULL; p; p = strchr(p + 1, ';')) {
        const char *q = p + 1; while (*q == ' ' || *q == '\t') q++;
        if (strncasecmp(q, name, k)) continue;
        int ext = q[k] == '*'; const char *e = q + k + ext; if (ext && *e == '0') { e++; if (*e == '*') e++; else ext = 0; }
        if (*e != '=') continue;
        e++; char *r;
        if (*e == '"') { const char *z = strchr(e + 1, '"'); r = ndup(e + 1, z ? (size_t)(z - e - 1) : strlen(e + 1)); }
        else r = ndup(e, strcspn(e, ";"));
        trim(r);
        if (ext) {
            char *a = strchr(r, '\''), *b = a ? strchr(a + 1, '\'') : NULL;
            if (b) {
                *a = 0; size_t n = 0; char *d = malloc(strlen(b)); for (char *c = b + 1; *c; c++)
                    if (*c == '%' && hexv(c[1]) >= 0 && hexv(c[2]) >= 0) { d[n++] = hexv(c[1]) << 4 | hexv(c[2]); c += 2; } else d[n++] = *c;
                char *u = utf8(d, n, r); free(d); free(r); return u;
            }
        }
        char *u = words(r); free(r); return u;
    }
    return NULL;
}
static char *mimetype(const char *v) {
    char *t = ndup(v ? v : "text/plain", v ? strcspn(v, ";") : 10); trim(t);
    for (char *c = t; *c; c++) *c = tolower(*c);
    return t;
}
/* The decoded body of a part by its Content-Transfer-Encoding. */
static char *body(part *p, size_t *n) {
    char *te = header(p, "Content-Transfer-Encoding"), *r;
    if (te && !strcasecmp(te, "base64")) r = b64(p->b, p->bn, n);
    else if (te && !strcasecmp(te, "quoted-printable")) r = qp(p->b, p->bn, n, 0);
    else { r = ndup(p->b, p->bn); *n = p->bn; }
    free(te); return r;
}

/* ---- addresses: "Name" <a@b>, c@d ---- */
static void address(const char *one, char **name, char **mail) {
    char *s = strdup(one), *lt = strchr(s, '<'), *gt = lt ? strchr(lt, '>') : NULL;
    if (lt && gt) { *gt = 0; *mail = trim(strdup(lt + 1)); *lt = 0; }
    else { *mail = trim(strdup(s)); *s = 0; }
    trim(s); size_t n = strlen(s);
    if (n >= 2 && s[0] == '"' && s[n-1] == '"') { s[n-1] = 0; memmove(s, s + 1, n - 1); }
    *name = s;
}
static int addresses(const char *list, char ***one) {
    int n = 0, q = 0, a = 0; const char *s = list; *one = NULL;
    for (const char *c = list; ; c++) {
        if (*c == '"') q = !q; else if (*c == '<') a = 1; else if (*c == '>') a = 0;
        if (!*c || (*c == ',' && !q && !a)) {
            char *t = trim(ndup(s, c - s));
            if (*t) { *one = realloc(*one, (n + 1) * sizeof **one); (*one)[n++] = t; } else free(t);
            if (!*c) break;
            s = c + 1;
        }
    }
    return n;
}

/* ---- dates (RFC 5322: [Day,] 1 Jan 2024 10:00[:00] +0100) as FILETIME ---- */
static int64_t date(const char *v) {
    static const char *mon = "janfebmaraprmayjunjulaugsepoctnovdec";
    if (!v) return 0;
    const char *p = strchr(v, ','); p = p ? p + 1 : v;
    int d, y, h, mi, s = 0, k = 0; char m[4] = { 0 }, z[8] = { 0 };
    if (sscanf(p, " %d %3s %d %d:%d%n", &d, m, &y, &h, &mi, &k) < 5) return 0;
    p += k; if (*p == ':') { sscanf(p + 1, "%d%n", &s, &k); p += 1 + k; }
    sscanf(p, " %7s", z);
    for (char *c = m; *c; c++) *c = tolower(*c);
    const char *f = strstr(mon, m); if (!f || strlen(m) != 3) return 0;
    if (y < 100) y += y < 50 ? 2000 : 1900;
    struct tm t = { .tm_sec = s, .tm_min = mi, .tm_hour = h, .tm_mday = d, .tm_mon = (f - mon) / 3, .tm_year = y - 1900 };
    int64_t secs = timegm(&t), off = 0;
    if ((z[0] == '+' || z[0] == '-') && strlen(z) >= 5) off = (z[0] == '-' ? -1 : 1) * ((z[1]-'0') * 600 + (z[2]-'0') * 60 + (z[3]-'0') * 10 + (z[4]-'0')) * 60;
    else { static const char *zn[] = { "EDT", "EST", "CDT", "CST", "MDT", "MST", "PDT", "PST" }; static const int zh[] = { -4, -5, -5, -6, -6, -7, -7, -8 };
        for (int i = 0; i < 8; i++) if (!strcasecmp(z, zn[i])) off = zh[i] * 3600; }
    return (secs - off) * 10000000 + 116444736000000000LL;
}

/* ---- a message ---- */
typedef struct { char *plain, *html; size_t pn, hn; mitem *atts; int natt, nmsg; mitem *msg; } mwalk;
static void message(mitem *parent, const char *type, const char *id, const char *s, size_t n);
static void text_item(mitem *parent, const char *type, const char *id, const char *name, const char *w, size_t n) {
    mitem *m = mi_new(parent, type, id, name); mi_val(m, "text_file", 11 /* enNativeBinary */, w, n);
    int64_t sz = n; mi_val(m, "size", 8 /* enNativeUInt64 */, &sz, 8);
}
static void leaf(mwalk *w, part *p, const char *ct) {
    char *type = mimetype(ct), *cd = header(p, "Content-Disposition"), *fn = param(cd, "filename"), *nm = fn ? fn : param(ct, "name");
    int attached = cd && !strncasecmp(cd, "attachment", 10);
    size_t n; char *b;
    if (!strcmp(type, "message/rfc822")) {
        char id[32]; snprintf(id, sizeof id, "message%d", ++w->nmsg); b = body(p, &n);
        message(w->msg, "NEMX/Message/Embedded", id, b, n); free(b);
    } else if (!attached && !nm && (!strcmp(type, "text/plain") ? !w->plain : !strcmp(type, "text/html") ? !w->html : 0)) {
        char *cs = param(ct, "charset"), **t = type[5] == 'p' ? &w->plain : &w->html; size_t *tn = type[5] == 'p' ? &w->pn : &w->hn;
        b = body(p, &n); *t = conv(b, n, cs, "UTF-16LE", tn); free(b); free(cs);
    } else {
        if (!w->atts) w->atts = mi_new(NULL, "NEMX/Attachments", "attachments", "Attachments");
        char id[16], def[32]; snprintf(id, sizeof id, "%d", ++w->natt); snprintf(def, sizeof def, "attachment%d", w->natt);
        b = body(p, &n);
        const char *name = nm && *nm ? nm : def; char *slash; char *safe = strdup(name);
        while ((slash = strpbrk(safe, "/\\"))) *slash = '_';
        mitem *a = mi_new(w->atts, "NEMX/Attachment", id, safe);
        mi_str(a, "long_name", safe); mi_str(a, "display_name", safe); mi_str(a, "mime_tag", type);
        uint32_t method = 1; mi_val(a, "attach_method", 7 /* enNativeUInt32 */, &method, 4);
        int64_t sz = n; mi_val(a, "size", 8, &sz, 8); mi_val(a, "binary_file", 11, b, n);
        free(b); free(safe);
    }
    free(type); free(cd); free(fn); if (nm != fn) free(nm);
}
/* Walks a MIME entity: a multipart's parts in turn, else the leaf. */
static void entity(mwalk *w, part *p, int depth) {
    char *ct = header(p, "Content-Type"), *type = mimetype(ct), *bd = param(ct, "boundary");
    if (!strncmp(type, "multipart/", 10) && bd && *bd && depth < 20) {
        size_t k = strlen(bd); const char *s = p->b, *e = p->b + p->bn, *start = NULL;
        for (const char *l = s; l < e; ) {
            const char *nl = memchr(l, '\n', e - l), *next = nl ? nl + 1 : e;
            if (e - l >= (long)k + 2 && l[0] == '-' && l[1] == '-' && !memcmp(l + 2, bd, k)) {
                if (start) {
                    const char *end = l; if (end > start && end[-1] == '\n') end--; if (end > start && end[-1] == '\r') end--;
                    part sp = split(start, end - start); entity(w, &sp, depth + 1);
                }
                if (l + 2 + k + 1 < e && l[2+k] == '-' && l[3+k] == '-') { start = NULL; break; }
                start = next;
            }
            l = next;
        }
    } else leaf(w, p, ct);
    free(ct); free(type); free(bd);
}
static void recipients(mitem *rs, part *p, const char *hdr, const char *kind) {
    char *v = header(p, hdr); if (!v) return;
    char *d = words(v), **one; int n = addresses(d, &one); char t[40], u[40];
    snprintf(t, sizeof t, "NEMX/Recipients/%s", kind); snprintf(u, sizeof u, "NEMX/Recipient/%s", kind);
    char lower[8]; snprintf(lower, sizeof lower, "%s", kind); lower[0] = tolower(lower[0]);
    mitem *list = mi_new(rs, t, lower, kind);
    for (int i = 0; i < n; i++) {
        char *name, *mail, id[16]; address(one[i], &name, &mail); snprintf(id, sizeof id, "%d", i + 1);
        mitem *r = mi_new(list, u, id, *name ? name : mail); mi_str(r, "name", name); mi_str(r, "e-mail_address", mail);
        free(name); free(mail); free(one[i]);
    }
    free(one); free(d); free(v);
}
static void message(mitem *parent, const char *type, const char *id, const char *s, size_t n) {
    part p = split(s, n);
    char *subj = header(&p, "Subject"), *from = header(&p, "From"), *to = header(&p, "To"), *cc = header(&p, "Cc"), *bcc = header(&p, "Bcc"), *dt = header(&p, "Date"), *mid = header(&p, "Message-ID");
    char *dsubj = words(subj ? subj : ""), *dfrom = words(from ? from : ""), *sname = NULL, *smail = NULL, **one;
    mitem *m = mi_new(parent, type, id, *dsubj ? dsubj : "(no subject)");
    if (addresses(dfrom, &one) > 0) { address(one[0], &sname, &smail); free(one[0]); }
    free(one);
    mi_str(m, "subject", dsubj); mi_str(m, "from", dfrom); mi_str(m, "sender_name", sname ? sname : ""); mi_str(m, "sender_email", smail ? smail : "");
    const char *hv[] = { to, cc, bcc }, *hn[] = { "to", "cc", "bcc" };
    for (int i = 0; i < 3; i++) if (hv[i]) { char *d = words(hv[i]); mi_str(m, hn[i], d); free(d); }
    int64_t when = date(dt); if (when) { mi_val(m, "send_date", 14 /* enNativeDate */, &when, 8); mi_val(m, "received_date", 14, &when, 8); }
    if (mid) mi_str(m, "internet_message_id", mid);
    mi_str(m, "message_class", "IPM.Note"); int32_t size = (int32_t)n; mi_val(m, "message_size", 3 /* enNativeInt32 */, &size, 4);
    mi_bool(m, "read", 1); mi_bool(m, "has_unicode_rfc", 1);
    mitem *rs = mi_new(m, "NEMX/Recipients", "recipients", "Recipients");
    recipients(rs, &p, "To", "To"); recipients(rs, &p, "Cc", "Cc"); recipients(rs, &p, "Bcc", "Bcc");
    size_t wn; char *hw = conv(p.h, p.hn, "UTF-8", "UTF-16LE", &wn); text_item(m, "NEMX/Header", "header", "Header", hw, wn); free(hw);
    mwalk w = { .msg = m }; int embedded0 = m->nk;
    entity(&w, &p, 0);
    if (w.plain || w.html) {    /* the bodies go before the attachments and attached messages */
        mitem *b = mi_new(NULL, "NEMX/Bodies", "bodies", "Bodies");
        if (w.plain) text_item(b, "NEMX/Body/Unicode", "text", "Text", w.plain, w.pn);
        if (w.html) text_item(b, "NEMX/Body/HTML", "html", "HTML", w.html, w.hn);
        m->k = realloc(m->k, (m->nk + 1) * sizeof *m->k); memmove(m->k + embedded0 + 1, m->k + embedded0, (m->nk - embedded0) * sizeof *m->k);
        m->k[embedded0++] = b; m->nk++;
    }
    if (w.atts) {
        m->k = realloc(m->k, (m->nk + 1) * sizeof *m->k); memmove(m->k + embedded0 + 1, m->k + embedded0, (m->nk - embedded0) * sizeof *m->k);
        m->k[embedded0] = w.atts; m->nk++;
    }
    mi_bool(m, "has_attachments", w.natt + w.nmsg > 0);
    free(w.plain); free(w.html); free(subj); free(from); free(to); free(cc); free(bcc); free(dt); free(mid); free(dsubj); free(dfrom); free(sname); free(smail);
}

/* ---- parsed files, kept while the file stays the same ---- */
typedef struct mfile { char *path; struct timespec mtime; off_t size; mitem *root; struct mfile *next; } mfile;
static mfile *files; static pthread_mutex_t fmu = PTHREAD_MUTEX_INITIALIZER;
static const char *base(const char *p) { const char *b = strrchr(p, '/'); return b && b[1] ? b + 1 : p; }
/* The item at place (ids joined by '/') of the file; call with fmu held. */
static mitem *find(const char *path, const char *place) {
    struct stat st; if (stat(path, &st)) return NULL;
    mfile *f; for (f = files; f && strcmp(f->path, path); f = f->next);
    if (f && (f->size != st.st_size || f->mtime.tv_sec != st.st_mtim.tv_sec || f->mtime.tv_nsec != st.st_mtim.tv_nsec)) { mi_free(f->root); f->root = NULL; }
    if (!f) { f = calloc(1, sizeof *f); f->path = strdup(path); f->next = files; files = f; }
    if (!f->root) {
        p2c_stream *s = p2c_stream_open(path); if (!s) return NULL;
        int64_t n; unsigned char *b = p2c_read_all(s, &n); p2c_stream_free(s);
        f->root = mi_new(NULL, "NEMX/Database", "eml", base(path)); int32_t one = 1; mi_val(f->root, "messages_count", 3, &one, 4);
        mitem *folder = mi_new(f->root, "NEMX/Folder", "messages", "Messages"); mi_val(folder, "messages_count", 3, &one, 4);
        message(folder, "NEMX/Message", "message", (char *)b, n); free(b);
        f->size = st.st_size; f->mtime = st.st_mtim;
    }
    mitem *m = f->root; char *p = strdup(place), *save = NULL;
    for (char *id = strtok_r(p, "/", &save); id && m; id = strtok_r(NULL, "/", &save)) {
        mitem *c = NULL;
        for (int i = 0; i < m->nk && !c; i++) if (!strcmp(m->k[i]->id, id)) c = m->k[i];
        m = c;
    }
    free(p); return m;
}
static storage *mail(const char *path, const char *place) { storage *s = st_new(path, R_MAIL); s->item = strdup(place); return s; }
static p2c_stream *vstream(mval *v) {
    p2c_stream *s = calloc(1, sizeof *s); s->kind = K_STREAM; s->fd = -1; s->mem = malloc(v->n + 1); memcpy(s->mem, v->d, v->n);
    s->size = v->n; s->name = strdup(v->name); s->format = v->fmt; return s;
}

/* ---- what storage.c asks of a mail item ---- */
/* The mail items a message file holds: its database. */
storage **eml_mount(storage *file, int *n) {
    pthread_mutex_lock(&fmu); mitem *m = find(file->path, ""); pthread_mutex_unlock(&fmu);
    storage **r = calloc(2, sizeof *r); *n = 0;
    if (m) r[(*n)++] = mail(file->path, "");
    return r;
}
p2c_stream *eml_stream(storage *s, const char *name) {
    pthread_mutex_lock(&fmu); mitem *m = find(s->path, s->item); mval *v = m ? mi_get(m, name) : NULL; p2c_stream *r = v ? vstream(v) : NULL; pthread_mutex_unlock(&fmu);
    return r;
}
/* The value streams (no content) of an item; *n gets their count. */
p2c_stream **eml_values(storage *s, int *n) {
    pthread_mutex_lock(&fmu); mitem *m = find(s->path, s->item); p2c_stream **r = calloc(m ? m->nv + 1 : 1, sizeof *r); *n = 0;
    for (int i = 0; m && i < m->nv; i++) if (!is_content(&m->v[i])) r[(*n)++] = vstream(&m->v[i]);
    pthread_mutex_unlock(&fmu); return r;
}
/* The item's children as new storages; *n gets their count. A mailbox or folder read in part
   (003's NEMX_MailboxNode.ReadMethods as the first parameter byte) gets its folders (1) or the rest (2). */
storage **eml_children(storage *s, const unsigned char *params, int psize, int *n) {
    pthread_mutex_lock(&fmu); mitem *m = find(s->path, s->item); storage **r = calloc(m ? m->nk + 1 : 1, sizeof *r); *n = 0;
    int mode = m && params && psize > 0 && is_folder(m) ? params[0] : 0;
    for (int i = 0; m && i < m->nk; i++) {
        if ((mode == 1 && !is_folder(m->k[i])) || (mode == 2 && is_folder(m->k[i]))) continue;
        char *place = malloc(strlen(s->item) + strlen(m->k[i]->id) + 2);
        sprintf(place, *s->item ? "%s/%s" : "%s%s", s->item, m->k[i]->id); r[(*n)++] = mail(s->path, place); free(place);
    }
    pthread_mutex_unlock(&fmu); return r;
}
/* The item below a mail item (or a mail file, whose database is "eml") by a segment of ids joined
   by '/', or NULL. */
storage *eml_open(storage *s, const char *segment) {
    if (s->role != R_MAIL) {
        if (strncmp(segment, "eml", 3) || (segment[3] && segment[3] != '/')) return NULL;
        storage f = *s; f.role = R_MAIL; f.item = ""; return eml_open(&f, segment + 3 + (segment[3] == '/'));
    }
    char *place = malloc(strlen(s->item) + strlen(segment) + 2); sprintf(place, *s->item && *segment ? "%s/%s" : "%s%s", s->item, segment);
    size_t k = strlen(place); while (k && place[k-1] == '/') place[--k] = 0;
    pthread_mutex_lock(&fmu); mitem *m = find(s->path, place); pthread_mutex_unlock(&fmu);
    storage *r = m ? mail(s->path, place) : NULL; free(place); return r;
}
/* Writes the attachments in a mail item (the item itself, when it is one) into the folder dest (made
   when missing), under their names; a name taken already gets " (2)", " (3)"... before its extension. Returns
   how many were written. */
static int64_t save_attachments(mitem *m, const char *dest) {
    int64_t n = 0; char *type = u16to8((char16_t *)mi_get(m, "storage_type")->d); mval *v = mi_get(m, "binary_file");
    if (!strcmp(type, "NEMX/Attachment") && v) {
        char *name = u16to8((char16_t *)mi_get(m, "p2c_gui_node")->d), *dot = strrchr(name, '.'), *p = malloc(strlen(dest) + strlen(name) + 32);
        if (!dot || dot == name) dot = name + strlen(name);
        sprintf(p, "%s/%s", dest, name);
        for (int k = 2; !access(p, F_OK); k++) sprintf(p, "%s/%.*s (%d)%s", dest, (int)(dot - name), name, k, dot);
        FILE *f = fopen(p, "wb"); if (f) { fwrite(v->d, 1, v->n, f); fclose(f); n++; }
        free(name); free(p);
    }
    for (int i = 0; i < m->nk; i++) n += save_attachments(m->k[i], dest);
    free(type); return n;
}
int64_t eml_export(storage *s, const char *dest) {
    char *d = strdup(dest); for (char *q = d + 1; *q; q++) if (*q == '/') { *q = 0; mkdir(d, 0755); *q = '/'; }
    mkdir(d, 0755); free(d);
    pthread_mutex_lock(&fmu); mitem *m = find(s->path, s->item); int64_t n = m ? save_attachments(m, dest) : 0; pthread_mutex_unlock(&fmu);
    return n;
}
