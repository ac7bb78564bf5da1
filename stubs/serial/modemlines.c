/* Stand-in for the modem lines of a serial port on a pseudo-terminal.
 * Preloaded (LD_PRELOAD) into the program, it answers TIOCMGET / TIOCMSET on a
 * device that has no modem lines (Linux says ENOTTY) as if the lines were there,
 * keeping what TIOCMSET set, so that Mono's SerialPort.Open can open the pty
 * that stubs/serial/bridge.sh links to the oscilloscope stand-in. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, request, arg);
    if (r < 0 && errno == ENOTTY && request == TIOCMGET) {
        *(int *)arg = lines;
        return 0;
    }
    if (r < 0 && errno == ENOTTY && request == TIOCMSET) {
        lines = *(int *)arg;
        return 0;
    }
    return r;
}
