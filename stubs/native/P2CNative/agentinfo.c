/* Stand-in for the rest of P2CNative's AgentInfoProcessor (003's AgentInfoProcessor.cs): drive
   geometry from the mount table and statvfs, the records of a Windows event log (.evt), and the
   data-triage manager (AdvancedSaManager) over a folder, which finds a Windows system folder by its
   Windows/System32 and reports no data found in it. */
#define _GNU_SOURCE
#include "engine.h"
#include <mntent.h>
#include <stdio.h>
#include <sys/statvfs.h>

/* ---- GetDriveInfo: the source (\\.\X, a mount point or a folder) is looked up in the mount table;
   the geometry is the conventional 255 heads and 63 sectors of 512 bytes over its size ---- */
typedef void (*geometry_cb)(const char16_t *friendlyName, const char16_t *vendorSerial, const char16_t *busType, char readOnly, const char16_t *mediaType,
                            char bootDisk, int64_t cylinders, int64_t tracksPerCylinder, int64_t sectorsPerTrack, int64_t bytesPerSector, int64_t totalSize);
typedef void (*partition_cb)(const char16_t *name, const char16_t *letter, char hidden, char active, const char16_t *fileSystem, const char16_t *type, int64_t startSector, int64_t size);
nexc *GetDriveInfo_AgentInfoProcessor(void *self, const char16_t *source, geometry_cb drive, partition_cb partition) {
    char *s = u16to8(source), *p = s, dev[512] = "", dir[512] = "", fs[64] = "", opts[256] = ""; struct statvfs v; size_t best = 0;
    if (!strncmp(p, "\\\\.\\", 4)) p += 4;
    FILE *m = setmntent("/proc/mounts", "r"); struct mntent *e;
    while (m && (e = getmntent(m))) {                      /* the longest mount point holding the source */
        size_t n = strlen(e->mnt_dir);
        if (!strncmp(p, e->mnt_dir, n) && (p[n] == 0 || p[n] == '/' || n == 1) && n >= best) {
            best = n; snprintf(dev, sizeof dev, "%s", e->mnt_fsname); snprintf(dir, sizeof dir, "%s", e->mnt_dir);
            snprintf(fs, sizeof fs, "%s", e->mnt_type); snprintf(opts, sizeof opts, "%s", e->mnt_opts);
        }
    }
    if (m) endmntent(m);
    if (!*dir || statvfs(dir, &v)) { free(s); return p2c_error(neNotFound, "No such drive"); }
    int64_t size = (int64_t)v.f_blocks * v.f_frsize; int ro = !strncmp(opts, "ro", 2) && (opts[2] == 0 || opts[2] == ',');
    char16_t *wdev = u8to16(dev), *wdir = u8to16(dir), *wfs = u8to16(fs);
    drive(wdev, u"", u"", ro, u"Fixed", !strcmp(dir, "/"), size / (255 * 63 * 512), 255, 63, 512, size);
    partition(wdev, wdir, 0, !strcmp(dir, "/"), wfs, wfs, 0, size);
    free(wdev); free(wdir); free(wfs); free(s); return NULL;
}

/* ---- GetEventLogData: the records of a Windows event log (.evt): each starts with its length
   and the signature "LfLe"; the header and the end-of-file record are left out ---- */
nexc *GetEventLogData_AgentInfoProcessor(void *self, const unsigned char *source, int size, alloc_cb alloc) {
    int total = 0, at;
    for (int pass = 0; pass < 2; pass++) {
        unsigned char *out = pass && total ? alloc(total) : NULL; int o = 0;
        for (at = 0; at + 8 <= size;) {
            uint32_t len; memcpy(&len, source + at, 4);
            if (len < 8 || len > (uint32_t)(size - at) || memcmp(source + at + 4, "LfLe", 4)) { at += 4; continue; }
            if (len != 0x30 || at) { if (out) memcpy(out + o, source + at, len); o += len; }   /* the 0x30-byte header opens the file */
            at += len;
        }
        total = o;
        if (!total) break;
    }
    return NULL;
}

/* ---- the data-triage manager (loaded by name through NativeDllLoader) ---- */
typedef struct { char *source; } sa_manager;
static int system_folder(const char *root) {
    char *p = malloc(strlen(root) + 20); struct stat st; sprintf(p, "%s/Windows/System32", root);
    int r = !stat(p, &st) && S_ISDIR(st.st_mode); free(p); return r;
}
nexc *CreateAdvancedSaManager_AgentInfoProcessor(void *self, void *userContext, const char16_t *source, int mountType, int saType, void **manager) {
    sa_manager *m = calloc(1, sizeof *m); m->source = u16to8(source); *manager = m; return NULL;
}
nexc *HasSystemPartitions_AdvancedSaManager(sa_manager *m, char *has) { *has = system_folder(m->source); return NULL; }
typedef void (*roots_cb)(vdesc *root, const char16_t *systemFolderName);
nexc *PullSystemRootStorages_AdvancedSaManager(sa_manager *m, roots_cb cb) {
    if (!system_folder(m->source)) return NULL;
    vdesc d = { st_new(m->source, R_ROOT), vtStorage }; cb(&d, u"Windows"); return NULL;
}
typedef void (*done_cb)(int status);
nexc *RunAnalysis_AdvancedSaManager(sa_manager *m, obj *observer, const unsigned char *skip, int64_t size) {
    if (observer && observer->cb[2]) ((done_cb)observer->cb[2])(0);
    return NULL;
}
nexc *GetSaFoundData_AdvancedSaManager(sa_manager *m, alloc_cb alloc) { int32_t none = 0; memcpy(alloc(4), &none, 4); return NULL; }
nexc *PullSaStorage_AdvancedSaManager(sa_manager *m, const char16_t *path, void **storage, int *type) { return p2c_error(neNotFound, "Nothing was found by the analysis"); }
nexc *dtor_AdvancedSaManager(sa_manager *m) { if (m) { free(m->source); free(m); } return NULL; }
