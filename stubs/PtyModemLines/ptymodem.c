/*
 * Stand-in for a real serial adapter's modem lines (DTR/RTS/CTS...). A pseudo-terminal has none,
 * and Mono's SerialPort.Open() fails on one when it sets them. Loaded with LD_PRELOAD, this
 * library lets the modem-line ioctls, and a tcsetattr that a pty refuses, succeed on /dev/pts.
 * Real serial devices need none of it.
 * Build: gcc -shared -fPIC -o ptymodem.so ptymodem.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stdio.h>
#include <string.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

static int is_pty(int fd)
{
    char link[64], path[256];
    ssize_t n;

    snprintf(link, sizeof link, "/proc/self/fd/%d", fd);
    n = readlink(link, path, sizeof path - 1);
    if (n < 0)
        return 0;
    path[n] = 0;
    return strncmp(path, "/dev/pts/", 9) == 0;
}

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int r;

    va_start(ap, req);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = dlsym(RTLD_NEXT, "ioctl");
    r = real_ioctl(fd, req, arg);
    if (r == -1 && (errno == ENOTTY || errno == EINVAL) && is_pty(fd)) {
        if (req == TIOCMGET) {
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
            return 0;
        }
        if (req == TIOCMSET || req == TIOCMBIS || req == TIOCMBIC)
            return 0;
    }
    return r;
}

int tcsetattr(int fd, int act, const struct termios *t)
{
    static int (*real_tcsetattr)(int, int, const struct termios *);
    int r;

    if (!real_tcsetattr)
        real_tcsetattr = dlsym(RTLD_NEXT, "tcsetattr");
    r = real_tcsetattr(fd, act, t);
    if (r == -1 && errno == EINVAL && is_pty(fd))
        return 0;
    return r;
}
