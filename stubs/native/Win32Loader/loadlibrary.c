/* Stand-in for kernel32's LoadLibrary as 014_ViewersLib's ModRichTextBox calls it (mapped by a
   <dllentry> line in ViewersLib.dll.config): loads a shared library with dlopen and gives its
   handle, or NULL when there is none by that name (as for msftedit.dll here). */
#include <dlfcn.h>

void *LoadLibrary(const char *fileName) { return fileName ? dlopen(fileName, RTLD_LAZY) : 0; }
