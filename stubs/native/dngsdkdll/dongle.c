/* Stand-in for dngsdkdll, the USB key library of 017's DongleControl (found by Mono as
   libdngsdkdll.so). This system has no such key: Connect finds none (0), GetUid reads no id and
   leaves it as it was (0), and SaveKeyList has no key to write the list to (0). */
int Connect(void) { return 0; }
int GetUid(const unsigned char *in, unsigned char *out, int *id) { return 0; }
int SaveKeyList(const void *list, int len) { return 0; }
