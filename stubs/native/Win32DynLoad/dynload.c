/* Stand-in for kernel32's LoadLibrary/GetProcAddress/FreeLibrary, which 018's NativeDllLoader
   calls to load the engine and mount libraries at run time (mapped by 018's UtilsLib.dll.config).
   A name such as "P2CNative" is found as lib<name>.so beside this library, else by dlopen. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

void *LoadLibrary(const char *name) {
    Dl_info self; char base[512], path[1200]; void *h = NULL;
    if (!name || !*name) return NULL;
    snprintf(base, sizeof base, "%s", name);
    size_t n = strlen(base);
    if (n > 4 && !strcasecmp(base + n - 4, ".dll")) base[n - 4] = 0;
    if (strchr(base, '/')) return dlopen(base, RTLD_NOW);
    if (dladdr((void *)LoadLibrary, &self) && self.dli_fname) {
        const char *slash = strrchr(self.dli_fname, '/');
        int dir = slash ? (int)(slash - self.dli_fname) : 0;
        snprintf(path, sizeof path, "%.*s/lib%s.so", dir, self.dli_fname, base);
        if ((h = dlopen(path, RTLD_NOW))) return h;
    }
    snprintf(path, sizeof path, "lib%s.so", base);
    if ((h = dlopen(path, RTLD_NOW))) return h;
    return dlopen(base, RTLD_NOW);
}
void *GetProcAddress(void *module, const char *name) { return module ? dlsym(module, name) : NULL; }
int FreeLibrary(void *module) { return module && !dlclose(module); }
