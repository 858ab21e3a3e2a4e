/* Preloaded (LD_PRELOAD) into Mono so that its SerialPort can open a pseudo-terminal, such as the
 * one serialdev makes. Mono reads and sets the modem lines with TIOCMGET and TIOCMSET, which a
 * pseudo-terminal refuses; for those requests this answers as a port whose device is present
 * (DSR, CTS and CD on) and keeps the lines that were set. Every other ioctl passes through. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines[1024];

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    va_start(args, request);
    void *argument = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real_ioctl(fd, request, argument);
    if (result == -1 && (errno == ENOTTY || errno == EINVAL) && fd >= 0 && fd < 1024) {
        int *bits = (int *)argument;
        switch (request) {
        case TIOCMGET: *bits = lines[fd] | TIOCM_DSR | TIOCM_CTS | TIOCM_CD; return 0;
        case TIOCMSET: lines[fd] = *bits; return 0;
        case TIOCMBIS: lines[fd] |= *bits; return 0;
        case TIOCMBIC: lines[fd] &= ~*bits; return 0;
        }
    }
    return result;
}
