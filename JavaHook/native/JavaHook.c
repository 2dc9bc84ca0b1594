/* JavaHook: the native module Mono loads for JavaHook.dll. ExecuteActivity takes a serialized
   PropertyBag (UTF-16), loads JavaHook.jar (beside this library) into the JVM named by processId
   with HotSpot's dynamic attach, passing the request in a temp file, and returns the agent's
   answer bag (malloc'ed UTF-16). Any failure answers "success/=;false/|;". */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <limits.h>
#include <signal.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/un.h>
#include <time.h>
#include <unistd.h>

/* UTF-16 -> UTF-8; a lone surrogate is kept as a 3-byte sequence. */
static char *to8(const uint16_t *s)
{
    size_t n = 0, i;
    while (s[n]) n++;
    unsigned char *r = malloc(n * 3 + 1), *p = r;
    if (!r) return NULL;
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *p++ = c;
        else if (c < 0x800) *p++ = 0xC0 | c >> 6, *p++ = 0x80 | (c & 63);
        else if (c < 0x10000) *p++ = 0xE0 | c >> 12, *p++ = 0x80 | (c >> 6 & 63), *p++ = 0x80 | (c & 63);
        else *p++ = 0xF0 | c >> 18, *p++ = 0x80 | (c >> 12 & 63), *p++ = 0x80 | (c >> 6 & 63), *p++ = 0x80 | (c & 63);
    }
    *p = 0;
    return (char *)r;
}

/* UTF-8 (n bytes) -> NUL-terminated UTF-16; a malformed sequence becomes U+FFFD. */
static uint16_t *to16(const char *s, size_t n)
{
    const unsigned char *u = (const unsigned char *)s, *e = u + n;
    uint16_t *r = malloc((n + 1) * 2), *p = r;
    if (!r) return NULL;
    while (u < e) {
        uint32_t c = *u++, k = c < 0x80 ? 0 : c < 0xC2 ? 9 : c < 0xE0 ? 1 : c < 0xF0 ? 2 : c < 0xF5 ? 3 : 9, j = 0;
        if (k == 9) k = 0, c = 0xFFFD;
        else if (k) c &= 0x3F >> k;
        for (; j < k && u + j < e && (u[j] & 0xC0) == 0x80; j++) c = c << 6 | (u[j] & 63);
        u += j;
        if (j < k || c > 0x10FFFF) c = 0xFFFD;
        if (c >= 0x10000) c -= 0x10000, *p++ = 0xD800 | c >> 10, *p++ = 0xDC00 | (c & 0x3FF);
        else *p++ = c;
    }
    *p = 0;
    return r;
}

/* Decimal value of a slash-free key (case-insensitive) in a serialized bag, else def. */
static long num(const char *bag, const char *key, long def)
{
    size_t n = strlen(key);
    const char *p = bag, *end;
    char *e;
    for (; *p; p = end ? end + 3 : p + strlen(p)) {
        end = strstr(p, "/|;");
        if (!strncasecmp(p, key, n) && !strncmp(p + n, "/=;", 3)) {
            long v = strtol(p + n + 3, &e, 10);
            return e > p + n + 3 && (!*e || *e == '/') ? v : def;
        }
    }
    return def;
}

/* Milliseconds left of ms counted from t0. */
static long left(const struct timespec *t0, long ms)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return ms - (t.tv_sec - t0->tv_sec) * 1000 - (t.tv_nsec - t0->tv_nsec) / 1000000;
}

/* 1 if pid is a running HotSpot JVM that catches SIGQUIT (so the signal cannot kill it). */
static int isjvm(long pid)
{
    char path[64], *line = NULL;
    size_t cap = 0;
    int jvm = 0, quit = 0;
    FILE *f;
    snprintf(path, sizeof path, "/proc/%ld/maps", pid);
    if ((f = fopen(path, "r"))) {
        while (!jvm && getline(&line, &cap, f) > 0) jvm = strstr(line, "/libjvm.so") != NULL;
        fclose(f);
    }
    snprintf(path, sizeof path, "/proc/%ld/status", pid);
    if (jvm && (f = fopen(path, "r"))) {
        while (getline(&line, &cap, f) > 0)
            if (!strncmp(line, "SigCgt:", 7)) quit = strtoull(line + 7, NULL, 16) >> (SIGQUIT - 1) & 1;
        fclose(f);
    }
    free(line);
    return quit;
}

/* Makes pid start its attach listener and waits up to ms for sock to appear. */
static void trigger(long pid, long ms, const char *sock)
{
    static const struct timespec nap = { 0, 20000000 };
    char trig[64];
    struct timespec t0;
    struct stat st;
    int fd;
    clock_gettime(CLOCK_MONOTONIC, &t0);
    /* Only the caller that creates the trigger signals: a SIGQUIT that reaches a JVM whose
       listener is already up makes it print a thread dump. */
    snprintf(trig, sizeof trig, "/proc/%ld/cwd/.attach_pid%ld", pid, pid);
    if ((fd = open(trig, O_WRONLY | O_CREAT | O_EXCL | O_CLOEXEC, 0600)) < 0 && errno != EEXIST) {
        snprintf(trig, sizeof trig, "/tmp/.attach_pid%ld", pid);
        fd = open(trig, O_WRONLY | O_CREAT | O_EXCL | O_CLOEXEC, 0600);
    }
    if (fd < 0 && errno != EEXIST) return;
    if (fd < 0 || (close(fd), !kill(pid, SIGQUIT)))
        while (stat(sock, &st) && left(&t0, ms) > 0) nanosleep(&nap, NULL);
    if (fd >= 0 || stat(sock, &st)) unlink(trig); /* ours, or a stale one */
}

/* Loads the agent with options arg into pid; 1 once agentmain has returned normally. */
static int attach(long pid, long ms, const char *arg)
{
    char msg[PATH_MAX + 64], rep[256];
    struct sockaddr_un sa = { .sun_family = AF_UNIX };
    struct timeval tv = { ms / 1000, ms % 1000 * 1000 };
    struct timespec t0;
    int s, c, n, r, len = 0, sent = 0, ok = 0;
    snprintf(sa.sun_path, sizeof sa.sun_path, "/tmp/.java_pid%ld", pid);
    n = snprintf(msg, sizeof msg, "1%cload%cinstrument%cfalse%c%s", 0, 0, 0, 0, arg) + 1;
    if (n > (int)sizeof msg || (s = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0)) < 0) return 0;
    if (!(c = setsockopt(s, SOL_SOCKET, SO_SNDTIMEO, &tv, sizeof tv)) && (c = connect(s, (struct sockaddr *)&sa, sizeof sa))
        && (errno == ENOENT || errno == ECONNREFUSED)) {
        if (errno == ECONNREFUSED) unlink(sa.sun_path); /* stale, left by a JVM that died */
        trigger(pid, ms, sa.sun_path);
        c = connect(s, (struct sockaddr *)&sa, sizeof sa);
    }
    clock_gettime(CLOCK_MONOTONIC, &t0);
    if (!c) {
        while (sent < n && (r = send(s, msg + sent, n - sent, MSG_NOSIGNAL)) > 0) sent += r;
        while (sent == n && len < (int)sizeof rep - 1) {
            long l = left(&t0, ms);
            tv.tv_sec = l / 1000, tv.tv_usec = l % 1000 * 1000;
            if (l <= 0 || setsockopt(s, SOL_SOCKET, SO_RCVTIMEO, &tv, sizeof tv)) break;
            if ((r = recv(s, rep + len, sizeof rep - 1 - len, 0)) > 0) len += r;
            else if (r < 0 && errno == EINTR) continue;
            else {
                rep[len] = 0;
                ok = !r && !strncmp(rep, "0\n", 2) && strstr(rep, "return code: 0\n");
                break;
            }
        }
    }
    close(s);
    return ok;
}

uint16_t *ExecuteActivity(const uint16_t *request)
{
    static const char fail[] = "success/=;false/|;";
    char *req = request ? to8(request) : NULL, *ans = NULL, *p;
    char tmp[] = "/tmp/javahook-XXXXXX", out[32], jar[PATH_MAX], arg[PATH_MAX + 32];
    long pid = req ? num(req, "processId", 0) : 0, ms = req ? num(req, "timeout", 10000) : 0, an = 0;
    int fd;
    size_t len;
    Dl_info di;
    FILE *f;
    if (ms <= 0) ms = 10000;
    if (pid > 0 && pid <= INT_MAX && isjvm(pid) && dladdr((void *)ExecuteActivity, &di) && di.dli_fname
        && realpath(di.dli_fname, jar) && (p = strrchr(jar, '/')) && p + 14 < jar + sizeof jar
        && (fd = mkstemp(tmp)) >= 0) {
        strcpy(p + 1, "JavaHook.jar");
        snprintf(out, sizeof out, "%s.out", tmp);
        snprintf(arg, sizeof arg, "%s=%s", jar, tmp);
        len = strlen(req);
        int ok = write(fd, req, len) == (ssize_t)len;
        close(fd);
        if (ok && attach(pid, ms, arg) && (f = fopen(out, "rb"))) {
            if (fseek(f, 0, SEEK_END) || (an = ftell(f)) <= 0 || !(ans = malloc(an)) || fseek(f, 0, SEEK_SET)
                || fread(ans, 1, an, f) != (size_t)an) free(ans), ans = NULL;
            fclose(f);
        }
        unlink(tmp);
        unlink(out);
    }
    free(req);
    uint16_t *r = ans ? to16(ans, an) : to16(fail, sizeof fail - 1);
    free(ans);
    return r;
}
