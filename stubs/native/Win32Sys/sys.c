/* Stand-in for the kernel32, advapi32, mpr and oleaut32 calls of 003 (RefCounterChecker's memory
   figures, EventLogHelper's event texts and user names) and 018 (DriveUtil, DateTimeConvertor),
   mapped by dllentry lines in P2CModel.dll.config and UtilsLib.dll.config. Failures set errno to
   the Win32 error code, which Mono hands to Marshal.GetLastWin32Error. */
#define _GNU_SOURCE
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/sysinfo.h>
#include <uchar.h>

/* ---- kernel32 GlobalMemoryStatusEx: physical memory and swap from sysinfo, this process's
   address space (47 bits, as a 64-bit process has) less its mapped size ---- */
typedef struct { uint32_t length, load; uint64_t totalPhys, availPhys, totalPage, availPage, totalVirtual, availVirtual, availExtended; } memstat;
int GlobalMemoryStatusEx(memstat *m) {
    struct sysinfo si; unsigned long pages = 0; FILE *f = fopen("/proc/self/statm", "r");
    if (f) { if (fscanf(f, "%lu", &pages) != 1) pages = 0; fclose(f); }
    if (!m || m->length != sizeof *m || sysinfo(&si)) { errno = 87; return 0; }   /* ERROR_INVALID_PARAMETER */
    m->totalPhys = (uint64_t)si.totalram * si.mem_unit; m->availPhys = (uint64_t)(si.freeram + si.bufferram) * si.mem_unit;
    m->totalPage = m->totalPhys + (uint64_t)si.totalswap * si.mem_unit; m->availPage = m->availPhys + (uint64_t)si.freeswap * si.mem_unit;
    m->totalVirtual = 1ULL << 47; m->availVirtual = m->totalVirtual - (uint64_t)pages * 4096; m->availExtended = 0;
    m->load = m->totalPhys ? (uint32_t)(100 - m->availPhys * 100 / m->totalPhys) : 0;
    return 1;
}

/* ---- kernel32 LoadLibraryEx / FreeLibrary: a module loaded as a data file is its bytes;
   FormatMessageW reads the message table (resource type 11) of such a PE module ---- */
typedef struct { unsigned char *b; long n; } module;
static char *unix_path(const char *p) {            /* backslashes become slashes */
    char *r = strdup(p); for (char *c = r; *c; c++) if (*c == '\\') *c = '/'; return r;
}
module *LoadLibraryEx(const char *name, void *file, uint32_t flags) {
    char *p = unix_path(name ? name : ""); FILE *f = fopen(p, "rb"); free(p);
    if (!f) { errno = 126; return NULL; }                                            /* ERROR_MOD_NOT_FOUND */
    module *m = calloc(1, sizeof *m); fseek(f, 0, SEEK_END); m->n = ftell(f); rewind(f);
    m->b = malloc(m->n + 1); m->n = (long)fread(m->b, 1, m->n, f); fclose(f); return m;
}
int FreeLibrary(module *m) { if (!m) return 0; free(m->b); free(m); return 1; }

static uint32_t u32(module *m, long o) { return o >= 0 && o + 4 <= m->n ? m->b[o] | m->b[o+1] << 8 | m->b[o+2] << 16 | (uint32_t)m->b[o+3] << 24 : 0; }
static uint16_t u16(module *m, long o) { return o >= 0 && o + 2 <= m->n ? m->b[o] | m->b[o+1] << 8 : 0; }
/* File offset of the first data entry of resource type 11, or -1. */
static long message_table(module *m) {
    long pe = u32(m, 0x3C); if (u16(m, 0) != 0x5A4D || u32(m, pe) != 0x4550) return -1;
    int nsec = u16(m, pe + 6), optsize = u16(m, pe + 20); long opt = pe + 24;
    long dirs = opt + (u16(m, opt) == 0x20B ? 112 : 96);
    uint32_t rva = u32(m, dirs + 2 * 8); long sec = opt + optsize, base = -1; uint32_t delta = 0;
    for (int i = 0; i < nsec; i++, sec += 40) {
        uint32_t va = u32(m, sec + 12), size = u32(m, sec + 8) > u32(m, sec + 16) ? u32(m, sec + 8) : u32(m, sec + 16);
        if (rva >= va && rva < va + size) { delta = va - u32(m, sec + 20); base = rva - delta; }
    }
    if (base < 0) return -1;
    long dir = base;
    for (int level = 0; level < 3; level++) {              /* type 11, then the first name, then the first language */
        int named = u16(m, dir + 12), ids = u16(m, dir + 14); long e = dir + 16, next = -1;
        for (int i = 0; i < named + ids; i++, e += 8)
            if (level || u32(m, e) == 11) { next = u32(m, e + 4); break; }
        if (next < 0) return -1;
        if (level < 2) { if (!(next & 0x80000000)) return -1; dir = base + (next & 0x7FFFFFFF); }
        else return u32(m, base + next) - delta;
    }
    return -1;
}
/* Flags: ALLOCATE_BUFFER (0x100), FROM_HMODULE (0x800), ARGUMENT_ARRAY (0x2000); %1..%99 take the
   UTF-16 strings the argument array points to. Returns the length in characters, 0 if not found. */
int FormatMessageW(uint32_t flags, module *m, uint32_t id, int lang, char16_t **out, int size, const char16_t **args) {
    long t = m && (flags & 0x800) ? message_table(m) : -1;
    if (t < 0) { errno = 317; return 0; }                                            /* ERROR_MR_MID_NOT_FOUND */
    for (uint32_t k = 0, blocks = u32(m, t); k < blocks; k++) {
        long blk = t + 4 + 12 * k; uint32_t lo = u32(m, blk), hi = u32(m, blk + 4); long e = t + u32(m, blk + 8);
        if (id < lo || id > hi) continue;
        for (uint32_t i = lo; i < id; i++) e += u16(m, e);
        int len = u16(m, e), uni = u16(m, e + 2) & 1; long txt = e + 4, n = (len - 4) / (uni ? 2 : 1);
        size_t cap = n + 1, o = 0; char16_t *r = malloc(cap * 2);
        for (long i = 0; i < n; i++) {
            char16_t c = uni ? u16(m, txt + 2 * i) : m->b[txt + i];
            if (!c) break;
            if (c == '%' && i + 1 < n && (uni ? u16(m, txt + 2 * i + 2) : m->b[txt + i + 1]) - '1' < 9u && args && (flags & 0x2000)) {
                int a = 0; while (i + 1 < n && (uint16_t)((uni ? u16(m, txt + 2 * i + 2) : m->b[txt + i + 1]) - '0') < 10) a = a * 10 + (uni ? u16(m, txt + 2 * ++i) : m->b[txt + ++i]) - '0';
                const char16_t *s = args[a - 1]; size_t l = 0; while (s && s[l]) l++;
                r = realloc(r, (cap += l) * 2); memcpy(r + o, s, l * 2); o += l;
            } else r[o++] = c;
        }
        r[o] = 0; *out = r; return (int)o;
    }
    errno = 317; return 0;
}

/* ---- advapi32 LookupAccountSid: the well-known SIDs by name; a SID this system holds no account
   for is not mapped (ERROR_NONE_MAPPED) ---- */
static const struct { const char *sid, *name, *domain; int use; } accounts[] = {
    { "S-1-1-0", "Everyone", "", 5 }, { "S-1-5-18", "SYSTEM", "NT AUTHORITY", 5 }, { "S-1-5-19", "LOCAL SERVICE", "NT AUTHORITY", 5 },
    { "S-1-5-20", "NETWORK SERVICE", "NT AUTHORITY", 5 }, { "S-1-5-32-544", "Administrators", "BUILTIN", 4 }, { "S-1-5-32-545", "Users", "BUILTIN", 4 },
};
int LookupAccountSid(const char *system, const unsigned char *sid, char *name, uint32_t *nameLen, char *domain, uint32_t *domainLen, int *use) {
    char text[200]; int n;
    if (!sid || sid[0] != 1 || sid[1] > 15) { errno = 1337; return 0; }             /* ERROR_INVALID_SID */
    uint64_t auth = 0; for (int i = 2; i < 8; i++) auth = auth << 8 | sid[i];
    n = snprintf(text, sizeof text, "S-1-%llu", (unsigned long long)auth);
    for (int i = 0; i < sid[1]; i++) n += snprintf(text + n, sizeof text - n, "-%u", sid[8 + 4*i] | sid[9 + 4*i] << 8 | sid[10 + 4*i] << 16 | (uint32_t)sid[11 + 4*i] << 24);
    for (size_t i = 0; i < sizeof accounts / sizeof *accounts; i++) {
        if (strcmp(text, accounts[i].sid)) continue;
        uint32_t ln = strlen(accounts[i].name), ld = strlen(accounts[i].domain);
        if (*nameLen <= ln || *domainLen <= ld) { *nameLen = ln + 1; *domainLen = ld + 1; errno = 122; return 0; }   /* ERROR_INSUFFICIENT_BUFFER */
        strcpy(name, accounts[i].name); strcpy(domain, accounts[i].domain); *nameLen = ln; *domainLen = ld; *use = accounts[i].use;
        return 1;
    }
    errno = 1332; return 0;
}

/* ---- mpr WNetGetConnection: this system has no drive letters, so no letter is redirected to a
   network share (ERROR_NOT_CONNECTED); anything else is no device name (ERROR_BAD_DEVICE) ---- */
int WNetGetConnection(const char16_t *local, char16_t *remote, int *length) {
    return local && local[0] && local[1] == ':' && !local[2] ? 2250 : 1200;
}

/* ---- oleaut32 variant time: days since 30 December 1899, the time of day as the fraction ---- */
typedef struct { uint16_t year, month, dayOfWeek, day, hour, minute, second, ms; } systemtime;
static long days_from_civil(long y, unsigned m, unsigned d) {
    y -= m <= 2; long era = (y >= 0 ? y : y - 399) / 400; unsigned yoe = (unsigned)(y - era * 400);
    unsigned doy = (153 * (m + (m > 2 ? -3 : 9)) + 2) / 5 + d - 1, doe = yoe * 365 + yoe / 4 - yoe / 100 + doy;
    return era * 146097 + (long)doe - 719468;
}
static const long EPOCH = -25569;                    /* 1899-12-30 in days from 1970-01-01 */
int SystemTimeToVariantTime(const systemtime *t, double *v) {
    if (!t || t->month < 1 || t->month > 12 || t->day < 1 || t->day > 31 || t->hour > 23 || t->minute > 59 || t->second > 59 || t->year > 9999) return 0;
    long d = days_from_civil(t->year, t->month, t->day) - EPOCH; double f = (t->hour * 3600 + t->minute * 60 + t->second) / 86400.0;
    *v = d >= 0 ? d + f : d - f;                     /* before the epoch the fraction counts forward from the day */
    return 1;
}
int VariantTimeToSystemTime(double v, systemtime *t) {
    if (!t || v < -657434.0 || v >= 2958466.0) return 0;
    long day = (long)v, secs = (long)((v < day ? day - v : v - day) * 86400.0 + 0.5), d = day + EPOCH;
    if (secs >= 86400) { secs -= 86400; d += v < 0 ? -1 : 1; }
    long z = d + 719468, era = (z >= 0 ? z : z - 146096) / 146097; unsigned doe = (unsigned)(z - era * 146097);
    unsigned yoe = (doe - doe / 1460 + doe / 36524 - doe / 146096) / 365, doy = doe - (365 * yoe + yoe / 4 - yoe / 100), mp = (5 * doy + 2) / 153;
    unsigned dd = doy - (153 * mp + 2) / 5 + 1, mm = mp < 10 ? mp + 3 : mp - 9;
    t->year = (uint16_t)(yoe + era * 400 + (mm <= 2)); t->month = mm; t->day = dd; t->dayOfWeek = (uint16_t)(((d % 7) + 11) % 7);
    t->hour = secs / 3600; t->minute = secs / 60 % 60; t->second = secs % 60; t->ms = 0;
    return 1;
}
