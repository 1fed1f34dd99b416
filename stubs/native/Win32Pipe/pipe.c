/* Stand-in for the kernel32 named-pipe calls of 012_P2CGui/src/pipeAPI.cs (mapped here by
   <dllentry> lines in P2CGui.exe.config): a message-mode pipe \\.\pipe\NAME is a Unix
   SOCK_SEQPACKET socket /tmp/p2c-pipe-UID-NAME, events are self-pipes, overlapped
   ConnectNamedPipe accepts on a thread and sets the OVERLAPPED's event; CancelIo stops that thread. */
#define _GNU_SOURCE
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include <errno.h>
#include <unistd.h>
#include <poll.h>
#include <pthread.h>
#include <sys/socket.h>
#include <sys/un.h>

enum { H_FREE, H_SERVER, H_CLIENT, H_EVENT };
enum { ERROR_FILE_NOT_FOUND = 2, ERROR_INVALID_HANDLE = 6, ERROR_PIPE_BUSY = 231, ERROR_NO_DATA = 232, ERROR_MORE_DATA = 234, ERROR_IO_PENDING = 997 };
#define BASE 0x100
#define MAXH 256
typedef struct {
    int type, lfd, fd, ev[2], manual, accepting; volatile int cancel; char path[108];
    unsigned char *pend; size_t pn, pofs; pthread_t th;
} handle;
static handle H[MAXH];
static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;
static __thread unsigned last_error;

static int fail(unsigned e) { last_error = e; errno = e; return 0; }
static handle *get(int h) { return h >= BASE && h < BASE + MAXH && H[h - BASE].type ? &H[h - BASE] : NULL; }
static int alloc_h(int type) {
    pthread_mutex_lock(&mu);
    for (int i = 0; i < MAXH; i++) if (!H[i].type) { memset(&H[i], 0, sizeof H[i]); H[i].type = type; H[i].lfd = H[i].fd = -1; pthread_mutex_unlock(&mu); return BASE + i; }
    pthread_mutex_unlock(&mu); return -1;
}
/* \\.\pipe\NAME -> /tmp/p2c-pipe-UID-NAME */
static int sock_path(const char *name, struct sockaddr_un *a) {
    const char *p = strstr(name, "\\pipe\\"); if (!p) p = strstr(name, "/pipe/");
    if (!p) return 0;
    memset(a, 0, sizeof *a); a->sun_family = AF_UNIX;
    snprintf(a->sun_path, sizeof a->sun_path, "/tmp/p2c-pipe-%u-%s", (unsigned)getuid(), p + 6); return 1;
}
static int try_connect(struct sockaddr_un *a) {
    int fd = socket(AF_UNIX, SOCK_SEQPACKET | SOCK_CLOEXEC, 0);
    if (fd >= 0 && connect(fd, (struct sockaddr *)a, sizeof *a)) { close(fd); fd = -1; }
    return fd;
}

int CreateNamedPipe(const char *name, int openMode, unsigned pipeMode, unsigned maxInst, unsigned outSize, unsigned inSize, unsigned timeout, unsigned sec) {
    struct sockaddr_un a; if (!sock_path(name, &a)) return fail(ERROR_FILE_NOT_FOUND), -1;
    int fd = try_connect(&a);
    if (fd >= 0) { close(fd); return fail(ERROR_PIPE_BUSY), -1; }          /* another server owns the name */
    unlink(a.sun_path);
    fd = socket(AF_UNIX, SOCK_SEQPACKET | SOCK_CLOEXEC, 0);
    if (fd < 0 || bind(fd, (struct sockaddr *)&a, sizeof a) || listen(fd, 8)) { if (fd >= 0) close(fd); return fail(errno), -1; }
    int h = alloc_h(H_SERVER); handle *s = get(h); s->lfd = fd; strcpy(s->path, a.sun_path); return h;
}
int CreateEvent(void *attrs, int manual, int initial, void *name) {
    int h = alloc_h(H_EVENT); handle *e = get(h);
    if (pipe(e->ev)) { e->type = H_FREE; return fail(errno); }
    e->manual = manual; if (initial) { char c = 1; if (write(e->ev[1], &c, 1) < 0) return 0; }
    return h;
}
int SetEvent(int h) {
    handle *e = get(h); if (!e || e->type != H_EVENT) return fail(ERROR_INVALID_HANDLE);
    struct pollfd p = { e->ev[0], POLLIN, 0 }; char c = 1;
    if (poll(&p, 1, 0) == 0 && write(e->ev[1], &c, 1) < 0) return fail(errno);
    return 1;
}
static int event_fd(int h) { handle *e = get(h); return e && e->type == H_EVENT ? e->ev[0] : -1; }

typedef struct { int internal, internalHigh; long long pointer; int event; } overlapped;
static void *accept_thread(void *arg) {
    handle *s = arg; struct pollfd p = { s->lfd, POLLIN, 0 };
    for (int r; !s->cancel && ((r = poll(&p, 1, 100)) == 0 || (r < 0 && errno == EINTR)); ) ;
    int fd = s->cancel ? -1 : accept4(s->lfd, NULL, NULL, SOCK_CLOEXEC);
    s->fd = fd; s->accepting = 0;
    return NULL;
}
typedef struct { handle *s; int ev; } acc_arg;
static void *accept_then_signal(void *arg) { acc_arg a = *(acc_arg *)arg; free(arg); accept_thread(a.s); SetEvent(a.ev); return NULL; }
int ConnectNamedPipe(int h, overlapped *ov) {
    handle *s = get(h); if (!s || s->type != H_SERVER) return fail(ERROR_INVALID_HANDLE);
    if (s->fd >= 0) return fail(535 /* ERROR_PIPE_CONNECTED */);
    if (!ov) { accept_thread(s); return s->fd >= 0 ? 1 : fail(errno); }
    acc_arg *a = malloc(sizeof *a); a->s = s; a->ev = ov->event; s->accepting = 1;
    pthread_create(&s->th, NULL, accept_then_signal, a);
    return fail(ERROR_IO_PENDING);
}
int GetOverlappedResult(int h, overlapped *ov, int *n, int wait) {
    handle *s = get(h); if (!s) return fail(ERROR_INVALID_HANDLE);
    if (s->th) { pthread_join(s->th, NULL); s->th = 0; }
    *n = 0; return s->fd >= 0 ? 1 : fail(ERROR_NO_DATA);
}
int CancelIo(int h) {
    handle *s = get(h); if (!s) return fail(ERROR_INVALID_HANDLE);
    if (s->th) { s->cancel = 1; pthread_join(s->th, NULL); s->th = 0; s->cancel = 0; }
    return 1;
}
/* WAIT_OBJECT_0 + index, WAIT_TIMEOUT (258) or WAIT_FAILED (-1); manual-reset events stay set. */
int WaitForMultipleObjects(int n, const int *hs, int all, int ms) {
    struct pollfd p[64]; if (n > 64) n = 64;
    for (int i = 0; i < n; i++) { p[i].fd = event_fd(hs[i]); p[i].events = POLLIN; p[i].revents = 0; }
    for (;;) {
        int r = poll(p, n, ms);
        if (r == 0) return 258;
        if (r < 0) { if (errno == EINTR) continue; return -1; }
        for (int i = 0; i < n; i++) if (p[i].revents & POLLIN) {
            handle *e = get(hs[i]); char c;
            if (!e->manual && read(e->ev[0], &c, 1) < 0) return -1;
            return i;
        }
        return -1;
    }
}
int CloseHandle(int h) {
    handle *s = get(h); if (!s) return fail(ERROR_INVALID_HANDLE);
    if (s->type == H_EVENT) { close(s->ev[0]); close(s->ev[1]); }
    if (s->lfd >= 0) { shutdown(s->lfd, SHUT_RDWR); close(s->lfd); unlink(s->path); }
    if (s->th) pthread_join(s->th, NULL);
    if (s->fd >= 0) close(s->fd);
    free(s->pend); s->type = H_FREE; return 1;
}
int DisconnectNamedPipe(int h) {
    handle *s = get(h); if (!s) return fail(ERROR_INVALID_HANDLE);
    if (s->fd >= 0) close(s->fd);
    s->fd = -1; free(s->pend); s->pend = NULL; s->pn = s->pofs = 0; return 1;
}
int CreateFile(const char *name, unsigned access, unsigned share, unsigned sec, unsigned disp, unsigned flags, unsigned tmpl) {
    struct sockaddr_un a; if (!sock_path(name, &a)) return fail(ERROR_FILE_NOT_FOUND), -1;
    int fd = try_connect(&a); if (fd < 0) return fail(errno == ECONNREFUSED || errno == EAGAIN ? ERROR_PIPE_BUSY : ERROR_FILE_NOT_FOUND), -1;
    int h = alloc_h(H_CLIENT); get(h)->fd = fd; return h;
}
int WaitNamedPipe(const char *name, int ms) {
    struct sockaddr_un a; if (!sock_path(name, &a)) return fail(ERROR_FILE_NOT_FOUND);
    for (int t = 0; t <= ms || ms < 0; t += 50) { int fd = try_connect(&a); if (fd >= 0) { close(fd); return 1; } usleep(50000); }
    return fail(121 /* ERROR_SEM_TIMEOUT */);
}
int SetNamedPipeHandleState(int h, unsigned *mode, unsigned maxCount, unsigned timeout) { return get(h) ? 1 : fail(ERROR_INVALID_HANDLE); }
int FlushFileBuffers(int h) { return get(h) ? 1 : fail(ERROR_INVALID_HANDLE); }
int WriteFile(int h, const void *buf, unsigned n, unsigned *written, unsigned ov) {
    handle *s = get(h); if (!s || s->fd < 0) return fail(ERROR_INVALID_HANDLE);
    ssize_t r = send(s->fd, buf, n, MSG_NOSIGNAL); if (r < 0) return fail(ERROR_NO_DATA);
    *written = (unsigned)r; return 1;
}
/* Length of the next whole message (0 if none), without taking it. */
static ssize_t next_len(handle *s) {
    char c; ssize_t r = recv(s->fd, &c, 1, MSG_PEEK | MSG_DONTWAIT | MSG_TRUNC); return r < 0 ? 0 : r;
}
int PeekNamedPipe(int h, void *buf, unsigned size, unsigned *read, unsigned *total, unsigned *left) {
    handle *s = get(h); if (!s || s->fd < 0) return fail(ERROR_INVALID_HANDLE);
    size_t rest = s->pn - s->pofs, next = rest ? rest : (size_t)next_len(s);
    *read = 0; *total = (unsigned)(rest + (rest ? 0 : next)); *left = (unsigned)next; return 1;
}
/* Message mode: a message longer than the buffer gives its first part and ERROR_MORE_DATA. */
int ReadFile(int h, void *buf, unsigned n, unsigned *read, unsigned ov) {
    handle *s = get(h); if (!s || s->fd < 0) return fail(ERROR_INVALID_HANDLE);
    if (s->pofs >= s->pn) {
        struct pollfd p = { s->fd, POLLIN, 0 }; poll(&p, 1, -1);
        ssize_t len = next_len(s); free(s->pend); s->pend = malloc(len + 1); s->pofs = 0;
        ssize_t r = recv(s->fd, s->pend, len, 0); s->pn = r > 0 ? r : 0;
        if (r <= 0) { *read = 0; return fail(109 /* ERROR_BROKEN_PIPE */); }
    }
    size_t k = s->pn - s->pofs < n ? s->pn - s->pofs : n;
    memcpy(buf, s->pend + s->pofs, k); s->pofs += k; *read = (unsigned)k;
    return s->pofs < s->pn ? fail(ERROR_MORE_DATA) : (last_error = 0, 1);
}
unsigned GetLastError(void) { return last_error; }
