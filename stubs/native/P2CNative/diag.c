/* Stand-in for P2CNative's diagnostics and NTFS actions: CreateDump (001's plugin settings page)
   writes the process's status and memory map from /proc to p2c_<pid>.dmp in the temp folder;
   DumpPathResources lists the paths the process holds open; DoAction runs NTFS actions, which no
   storage of this engine (folders and files) has. */
#define _GNU_SOURCE
#include "engine.h"
#include <stdio.h>

void CreateDump(void) {
    char path[512], line[4096]; const char *tmp = getenv("TMPDIR");
    snprintf(path, sizeof path, "%s/p2c_%d.dmp", tmp && *tmp ? tmp : "/tmp", (int)getpid());
    FILE *o = fopen(path, "w"); if (!o) return;
    const char *parts[] = { "/proc/self/status", "/proc/self/maps" };
    for (int i = 0; i < 2; i++) {
        FILE *in = fopen(parts[i], "r"); fprintf(o, "== %s\n", parts[i]);
        while (in && fgets(line, sizeof line, in)) fputs(line, o);
        if (in) fclose(in);
    }
    fclose(o);
}
/* One line per open descriptor: its number and the path it is open on. */
nexc *DumpPathResources_StorageProcessor(void *self, str_cb receive) {
    struct dirent **l; int n = scandir("/proc/self/fd", &l, NULL, alphasort); size_t len = 0; char *all = calloc(1, 1);
    for (int i = 0; i < n; i++) {
        char link[300], target[1024]; ssize_t k;
        snprintf(link, sizeof link, "/proc/self/fd/%s", l[i]->d_name);
        if (l[i]->d_name[0] != '.' && (k = readlink(link, target, sizeof target - 1)) > 0) {
            target[k] = 0; all = realloc(all, len + strlen(l[i]->d_name) + k + 3);
            len += sprintf(all + len, "%s\t%s\n", l[i]->d_name, target);
        }
        free(l[i]);
    }
    if (n >= 0) free(l);
    char16_t *w = u8to16(all); receive(w, (int)u16len(w)); free(w); free(all); return NULL;
}
nexc *DoAction(void *storage, void *enumObserver, const unsigned char *buffer, int64_t size) {
    return p2c_error(neNotSupported, "Folders and files have no NTFS actions");
}
