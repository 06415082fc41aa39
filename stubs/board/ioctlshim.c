/*
 * Board stand-in: an LD_PRELOAD library for Mono's SerialPort.
 * Mono opens a serial port and then sets and reads the modem lines (DTR, RTS) with
 * ioctl TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC; a pty has no modem lines and refuses them
 * ("Inappropriate ioctl for device"). This ioctl passes every call to the real one and, when
 * one of those four fails with ENOTTY, makes it succeed (TIOCMGET reports no line set), so the
 * pty the responder (board.py) links as /dev/ttyUSB0 works as the board's port.
 * Built by start.sh: gcc -shared -fPIC -o ioctlshim.so ioctlshim.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int rc;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    rc = real_ioctl(fd, request, arg);
    if (rc == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return rc;
}
