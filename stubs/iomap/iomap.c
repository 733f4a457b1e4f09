// Stands in for Mono's MONO_IOMAP, which Mono 6 no longer has: the code builds its paths with Windows
// backslashes, which Mono's System.IO passes on as ordinary characters. Loaded with LD_PRELOAD, this library
// hands each path the runtime gives these C library calls on with '/' for '\'.
#define _GNU_SOURCE
#include <dlfcn.h>
#include <fcntl.h>
#include <stdarg.h>
#include <stdio.h>
#include <string.h>
#include <dirent.h>
#include <utime.h>
#include <sys/stat.h>
#include <sys/statfs.h>
#include <sys/statvfs.h>
#include <sys/time.h>
#include <unistd.h>

static const char *map(const char *path, char *buf)
{
    if (path == NULL || strchr(path, '\\') == NULL || strlen(path) >= 4096)
        return path;
    char *p = strcpy(buf, path);
    for (; *p; p++)
        if (*p == '\\')
            *p = '/';
    return buf;
}

#define REAL(ret, name, ...) static ret (*real)(__VA_ARGS__); if (!real) real = dlsym(RTLD_NEXT, #name)
#define WRAP1(ret, name, T1) ret name(const char *a, T1 b) { REAL(ret, name, const char *, T1); char m[4096]; return real(map(a, m), b); }
#define WRAP0(ret, name) ret name(const char *a) { REAL(ret, name, const char *); char m[4096]; return real(map(a, m)); }
#define WRAP2P(ret, name) ret name(const char *a, const char *b) { REAL(ret, name, const char *, const char *); char m[4096], n[4096]; return real(map(a, m), map(b, n)); }

WRAP0(int, unlink)
WRAP0(int, rmdir)
WRAP0(int, chdir)
WRAP0(DIR *, opendir)
WRAP1(int, access, int)
WRAP1(int, chmod, mode_t)
WRAP1(int, stat, struct stat *)
WRAP1(int, lstat, struct stat *)
WRAP1(int, statfs, struct statfs *)
WRAP1(int, statvfs, struct statvfs *)
// the large-file names that a build on another architecture may call
WRAP1(int, stat64, struct stat64 *)
WRAP1(int, lstat64, struct stat64 *)
WRAP1(int, statfs64, struct statfs64 *)
WRAP1(int, statvfs64, struct statvfs64 *)
WRAP1(FILE *, fopen64, const char *)
WRAP1(int, utime, const struct utimbuf *)
WRAP1(int, utimes, const struct timeval *)
WRAP1(FILE *, fopen, const char *)
WRAP1(char *, realpath, char *)
WRAP2P(int, rename)
WRAP2P(int, link)
WRAP2P(int, symlink)

ssize_t readlink(const char *a, char *b, size_t c) { REAL(ssize_t, readlink, const char *, char *, size_t); char m[4096]; return real(map(a, m), b, c); }
int inotify_add_watch(int fd, const char *a, unsigned int mask) { REAL(int, inotify_add_watch, int, const char *, unsigned int); char m[4096]; return real(fd, map(a, m), mask); }

// A Windows path names its parent folders with '\\', which the framework does not see as separators, so it
// asks for the last folder alone (Directory.CreateDirectory): its missing parents are made first.
int mkdir(const char *a, mode_t mode)
{
    REAL(int, mkdir, const char *, mode_t);
    char m[4096];
    const char *p = map(a, m);
    if (p == m)
        for (char *s = m + 1; (s = strchr(s, '/')) != NULL; s++) { *s = 0; real(m, mode); *s = '/'; }
    return real(p, mode);
}

#define WRAPOPEN(name) int name(const char *a, int flags, ...) \
{ \
    REAL(int, name, const char *, int, ...); \
    mode_t mode = 0; \
    if (flags & (O_CREAT | O_TMPFILE)) { va_list ap; va_start(ap, flags); mode = va_arg(ap, mode_t); va_end(ap); } \
    char m[4096]; \
    return real(map(a, m), flags, mode); \
}
WRAPOPEN(open)
WRAPOPEN(open64)
