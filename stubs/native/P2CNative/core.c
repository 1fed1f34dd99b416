/* Stand-in for P2CNative, the forensic engine: error objects, engine start, connections and
   processors, log adapters, observers, plugin contexts, licensing (which refuses: an expired
   trial, no key, no serial), UAC queries, memory figures and the boolean query check.
   Every call returns an error object; NULL is success. */
#include "engine.h"
#include <sys/resource.h>
#include <malloc.h>

/* ---- error objects (NativeExceptionType numbers of 003's Constants.cs) ---- */

nexc *p2c_error(int type, const char *what) {
    nexc *e = calloc(1, sizeof *e); e->type = type; e->what = u8to16(what ? what : ""); return e;
}
int GetType_INativeException(nexc *e) { return e ? e->type : neUnknownError; }
void dtor_INativeException(nexc *e) { if (e) { free(e->what); free(e); } }
int GetNumber_BaseNumberException(nexc *e) { return e ? e->number : 0; }
void What_StdException(nexc *e, str_cb cb) { if (e && cb) cb(e->what, (int)u16len(e->what)); }
/* NativeStatus: stSuccess, stFail, stBadAlloc, stWrongParams, stNotSupported, stWin32Fail, stEmpty, stNotFound */
nexc *DispatchNativeException(int status, int data) {
    static const int map[] = { -1, neUnknownError, neBadAlloc, neWrongParams, neNotSupported, neWin32Fail, neNotFound, neNotFound };
    if (status <= 0 || status > 7) return status ? p2c_error(neUnknownError, "status") : NULL;
    nexc *e = p2c_error(map[status], "status"); e->number = data; return e;
}

/* ---- engine start, connections, processors ---- */
static obj *mk(int kind) { obj *o = calloc(1, sizeof *o); o->kind = kind; return o; }
static struct { void *log, *error, *exc, *dongleFail, *dongleClose, *dongleFound, *conn[6]; int init; } g;
static obj processor = { K_PROC };   /* one object serves as every processor of the one connection */

nexc *P2cGlobalInit(void *log, void *err, void *exc, void *dfail, void *dclose, void *dfound) {
    g.log = log; g.error = err; g.exc = exc; g.dongleFail = dfail; g.dongleClose = dclose; g.dongleFound = dfound; g.init = 1; return NULL;
}
nexc *P2cGlobalUninit(void) { g.init = 0; return NULL; }
/* A line to the program's engine log, when full logging is on (SetLogOptions). */
void p2c_log(const char *category, const char *msg) {
    if (!(p2c_log_options & 1) || !g.log) return;
    char16_t *m = u8to16(msg), *c = u8to16(category); ((void (*)(const char16_t *, const char16_t *))g.log)(m, c); free(m); free(c);
}
void RegisterConnectionCallbacks(void *on, void *off, void *cs, void *cls, void *na, void *da) {
    void *v[6] = { on, off, cs, cls, na, da }; memcpy(g.conn, v, sizeof v);
}
typedef void (*conn_cb)(void *conn);
static nexc *connect_obj(void **self) {
    obj *c = mk(K_CONN); *self = c;
    if (g.conn[0]) ((conn_cb)g.conn[0])(c);
    return NULL;
}
static nexc *disconnect_obj(void *self) { if (g.conn[1]) ((conn_cb)g.conn[1])(self); free(self); return NULL; }
nexc *CreateLocalConnection(const char16_t *plugins, const char16_t *mutex, const char16_t *logPath, int prio, int work, void *forbidden, void *textCache, void **self) { return connect_obj(self); }
nexc *DestroyLocalConnection(void *self) { return disconnect_obj(self); }
nexc *Create_CP2cBaseConnection(unsigned ip, int port, void **self) { return p2c_error(neGeneralNetworkError, "No remote agents in this engine"); }
nexc *Destroy_CP2cBaseConnection(void *self) { free(self); return NULL; }
nexc *CreatePipeConnection(const char16_t *name, void *connected, void *disconnected, void **self) { return p2c_error(neGeneralNetworkError, "No remote agents in this engine"); }
nexc *DestroyPipeConnection(void *self) { free(self); return NULL; }
#define PROC(name) nexc *name(void *self, void **out) { if (!self) return p2c_error(neWrongParams, "connection"); *out = &processor; return NULL; }
PROC(GetPluginManager_CBaseConnection) PROC(GetStorageProcessor_CBaseConnection) PROC(GetDetectProcessor_CBaseConnection)
PROC(GetFindProcessor_CBaseConnection) PROC(GetSessionManager_CBaseConnection) PROC(GetAgentInfoProcessor_CBaseConnection)
PROC(GetExportProcessor_CBaseConnection) PROC(GetIndexProcessor_CBaseConnection) PROC(GetStreamDetectorsManager_CBaseConnection)

/* ---- log adapters, observers, contexts: keep the managed callbacks ---- */
static nexc *keep(void **self, int n, void **cb) { obj *o = mk(K_OBJ); memcpy(o->cb, cb, n * sizeof *cb); *self = o; return NULL; }
static nexc *drop(void *self) { if (self) { free(((obj *)self)->text); free(self); } return NULL; }
nexc *ctor_LogAdapter(void *cb, void **self) { return keep(self, 1, &cb); }
nexc *dtor_LogAdapter(void *self) { return drop(self); }
nexc *ctor_CEnumObserver(void **self, void *progress, void *progressExt, void *finished, void *ping, void *readNextFailed) {
    void *v[] = { progress, progressExt, finished, ping, readNextFailed }; return keep(self, 5, v);
}
nexc *dtor_CEnumObserver(void *self) { return drop(self); }
nexc *ctor_CSessionObserver(void **self, void *progress, void *started, void *paused, void *resumed, void *finished) {
    void *v[] = { progress, started, paused, resumed, finished }; return keep(self, 5, v);
}
nexc *dtor_CSessionObserver(void *self) { return drop(self); }
nexc *ctor_UserContextCaller(void *a, void *b, void *c, void *d, void *e, void *guiLog, void *devLog, void **self) { void *v[] = { a, b, c, d, e, guiLog, devLog }; return keep(self, 7, v); }
nexc *dtor_UserContextCaller(void *self) { return drop(self); }
nexc *ctor_CommonContextCaller(void *a, void *b, void **self) { void *v[] = { a, b }; return keep(self, 2, v); }
nexc *dtor_CommonContextCaller(void *self) { return drop(self); }
nexc *ctor_ImageContextCaller(void *a, void *b, void *c, void *d, void *e, void *f, void *h, void *i, void *j, void **self) { void *v[] = { a, b, c, d, e, f, h, i, j }; return keep(self, 9, v); }
nexc *dtor_ImageContextCaller(void *self) { return drop(self); }
nexc *ctor_NemxContextCaller(void *a, void *b, void *c, void *d, void *e, void *f, void *h, void *i, void **self) { void *v[] = { a, b, c, d, e, f, h, i }; return keep(self, 8, v); }
nexc *dtor_NemxContextCaller(void *self) { return drop(self); }
nexc *ctor_RegistrySkipContextCaller(void *a, const char16_t *url, void **self) { return keep(self, 1, &a); }
nexc *dtor_RegistrySkipContextCaller(void *self) { return drop(self); }
nexc *ctor_TextCache(void *get, void *set, void **self) { void *v[] = { get, set }; return keep(self, 2, v); }
nexc *dtor_TextCache(void *self) { return drop(self); }

/* ---- licensing: refuses ---- */
#define TRIAL_EXPIRED 20   /* RegistrationStatus.TrialExpired in 003's Constants.cs */
typedef void (*lic_cb)(int code, char16_t *customData);
void CheckRegistrationStatus(int *exec, int *days, lic_cb cb) { *exec = 0; *days = 0; if (cb) cb(TRIAL_EXPIRED, NULL); }
void GetTrialStatus(int *days, int *exec) { *days = 0; *exec = 0; }
int GetDaysLeft(void) { return 0; }
int GetLicenceVersion(void) { return 0; }                  /* VersionType.vtNone */
int InstallSmartKey(const char *key) { return 0; }
int IsPermanentKey(void) { return 0; }
int DoesAllowTemporaryKey(void) { return 0; }
char CheckSerial(void) { return 0; }
int RegGetLicenseInfo(char *name, char *company, void *cb) { name[0] = company[0] = 0; return 0; }
const char *LicensingName(void) { return "Trial (expired)"; }
const char *LicensingVersion(void) { return "0"; }
/* The machine id of this host (systemd/dbus machine-id), at most 99 characters. */
void GetHardwareId(char *out) {
    FILE *f = fopen("/etc/machine-id", "r"); if (!f) f = fopen("/var/lib/dbus/machine-id", "r");
    out[0] = 0;
    if (f) { if (fgets(out, 100, f)) out[strcspn(out, "\r\n")] = 0; fclose(f); }
    if (!out[0]) snprintf(out, 100, "%08lx", gethostid());
}
nexc *IsRunAsAdmin(int *res) { *res = geteuid() == 0; return NULL; }
nexc *TryRunSelfAsAdmin(int *res) { *res = 0; return NULL; }

/* ---- memory ---- */
static unsigned rss(void) { struct rusage u; getrusage(RUSAGE_SELF, &u); return (unsigned)(u.ru_maxrss * 1024); }
nexc *P2cGetProcessMemory(unsigned *m) {
    long pages = 0; FILE *f = fopen("/proc/self/statm", "r");
    if (f) { if (fscanf(f, "%*s %ld", &pages) != 1) pages = 0; fclose(f); }
    *m = pages ? (unsigned)(pages * sysconf(_SC_PAGESIZE)) : rss(); return NULL;
}
nexc *P2cGetHeapSize(unsigned *h) { struct mallinfo2 mi = mallinfo2(); *h = (unsigned)mi.uordblks; return NULL; }
nexc *P2cGetHeapSizeEx(unsigned *h, unsigned short flags) { struct mallinfo2 mi = mallinfo2(); *h = (unsigned)(flags ? mi.fordblks : mi.uordblks); return NULL; }

/* ---- 8-byte block cipher of logs and evidence data (XTEA with the stand-in's own key) ---- */
static const uint32_t key[4] = { 0x70326373, 0x74616e64, 0x2d696e20, 0x6c6f6773 };
static void xtea(uint32_t *v, int enc) {
    uint32_t a = v[0], b = v[1], d = 0x9E3779B9, s = enc ? 0 : d * 32;
    for (int i = 0; i < 32; i++)
        if (enc) { a += (((b << 4) ^ (b >> 5)) + b) ^ (s + key[s & 3]); s += d; b += (((a << 4) ^ (a >> 5)) + a) ^ (s + key[(s >> 11) & 3]); }
        else { b -= (((a << 4) ^ (a >> 5)) + a) ^ (s + key[(s >> 11) & 3]); s -= d; a -= (((b << 4) ^ (b >> 5)) + b) ^ (s + key[s & 3]); }
    v[0] = a; v[1] = b;
}
static nexc *blocks(const unsigned char *in, int n, unsigned char *out, int enc) {
    if (n % 8) return p2c_error(neWrongParams, "Size is not a multiple of 8");
    for (int i = 0; i < n; i += 8) { uint32_t v[2]; memcpy(v, in + i, 8); xtea(v, enc); memcpy(out + i, v, 8); }
    return NULL;
}
nexc *BlockEncrypt(const unsigned char *in, int n, unsigned char *out) { return blocks(in, n, out, 1); }
nexc *BlockDecrypt(const unsigned char *in, int n, unsigned char *out) { return blocks(in, n, out, 0); }

/* ---- text conversion: the stand-in converts by code page, for any language; it names one ---- */
nexc *find_processor_GetAvailableLanguages(void *self, alloc_cb alloc) {
    static const char16_t en[] = u"English"; int32_t one = 1, len = sizeof en - 2;
    unsigned char *b = alloc(8 + len); memcpy(b, &one, 4); memcpy(b + 4, &len, 4); memcpy(b + 8, en, len); return NULL;
}

/* ---- query syntax ---- */
nexc *ParseBooleanExpression(const char16_t *e, str_cb cb) {
    char16_t *x = b_explain_str(e, 0);
    if (x) { cb(x, (int)u16len(x)); free(x); }
    return NULL;
}
#include <regex.h>
nexc *CheckRegexExpression(const char16_t *e, int *ok) {
    char *s = u16to8(e); regex_t r; *ok = !regcomp(&r, s, REG_EXTENDED | REG_NOSUB);
    if (*ok) regfree(&r);
    free(s); return NULL;
}
