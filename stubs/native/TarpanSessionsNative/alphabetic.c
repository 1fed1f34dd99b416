/* Stand-in for TarpanSessionsNative's ConvertToUAlphabetic (007's Utils): the string with each
   space and underscore made a dot, as 007's ConverToUAlphabetic does in managed code; the copy is
   allocated with malloc. Returns 0 on success. */
#include <stdlib.h>
#include <uchar.h>

int ConvertToUAlphabetic(const char16_t *s, char16_t **newString) {
    size_t n = 0; while (s[n]) n++;
    char16_t *r = malloc((n + 1) * sizeof *r);
    for (size_t i = 0; i <= n; i++) r[i] = s[i] == ' ' || s[i] == '_' ? '.' : s[i];
    *newString = r; return 0;
}
