/* Stand-in for P2CNative (the forensic engine): declarations shared by its files. */
#ifndef ENGINE_H
#define ENGINE_H
#include "../include/text.h"
#include <dirent.h>
#include <sys/stat.h>

/* Error objects; type is NativeExceptionType of 003's Constants.cs. */
typedef struct { int type, number; char16_t *what; } nexc;
enum { neUnknownError, neBadAlloc, neStdException, neWrongParams, neWin32Fail, neNotSupported, neOIError, neStorageError,
       neGeneralNetworkError, neRequiredPluginSetings, neInterrupted, neOpenFailed, neWrongPassword, neInitError,
       neFileError, neCantMountNetworkDrive, neSharingViolation, neNotFound, neReadOnlyError };
nexc *p2c_error(int type, const char *what);
void dtor_INativeException(nexc *e);

/* Holders of managed callbacks (observers, contexts, log adapters). Session observer: progress,
   started, paused, resumed, finished; enumeration observer: progress, progressExtended, finished,
   ping, readNextFailed. */
enum { K_CONN = 0x434f4e4e, K_PROC = 0x50524f43, K_OBJ = 0x4f424a20, K_MOS = 0x4d4f5320 };
typedef struct { int kind; void *cb[10]; char *text; } obj;

enum { vtStream = 1, vtRandomStream = 2, vtStorage = 3 };
typedef void (*str_cb)(const char16_t *s, int size);
typedef void *(*alloc_cb)(int count);
typedef struct { void *p; int type; } vdesc;                 /* VariantDescriptorInfo / StreamData */

/* A storage: a folder (root or sub-folder) or a file, by path; or an item of a mail file (eml.c):
   the file's path and the item's place in it; or a container of named streams (a temporary folder). */
enum { R_ROOT, R_FOLDER, R_FILE, R_MAIL, R_STREAMS };
typedef struct { int kind; char *path; int role; char *item; } storage;
storage *st_new(const char *path, int role);
int p2c_detect(p2c_stream *s, int *cat);
extern int p2c_log_options;
extern const char *p2c_folder_plugin;
void p2c_log(const char *category, const char *msg);
void *p2x_CalculateImageMD5(const char16_t *path, unsigned char **md5, int *size, void (*progress)(int));   /* mount.c; error: complexException_dtor */
void *complexException_dtor(void *e);
void p2c_md5(const void *data, size_t n, unsigned char out[16]);                                     /* mount.c */
void p2c_md5_hex(const void *data, size_t n, char out[33]);                                          /* mount.c */
nexc *p2c_container_mount(obj *userContext, const char16_t *path, void **out);   /* container.c */
const char *p2c_container_type(const storage *s);
int p2c_container_hidden(const char *name);
void p2c_writer_put(void *writer, const char *path, const char *rel, int dir);
storage **eml_mount(storage *file, int *n);                  /* eml.c */
p2c_stream *eml_stream(storage *s, const char *name);
p2c_stream **eml_values(storage *s, int *n);
storage **eml_children(storage *s, const unsigned char *params, int psize, int *n);
storage *eml_open(storage *s, const char *segment);
int64_t eml_export(storage *s, const char *dest);
#endif
