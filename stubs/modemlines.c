/* Stand-in for the modem lines of a serial port, preloaded (LD_PRELOAD) into the mono process of
   the program and of the tests. Mono's SerialPort.Open reads and sets the modem lines with
   TIOCMGET and TIOCMSET (and may use TIOCMBIS and TIOCMBIC), which a pseudo-terminal refuses.
   Where the terminal refuses one of these four, it is answered from the value kept here; every
   other ioctl passes through unchanged. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int modem_lines = TIOCM_DTR | TIOCM_RTS;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int result = real_ioctl(fd, request, arg);
    if (result != -1)
        return result;
    switch (request)
    {
    case TIOCMGET: *(int *)arg = modem_lines; return 0;
    case TIOCMSET: modem_lines = *(int *)arg; return 0;
    case TIOCMBIS: modem_lines |= *(int *)arg; return 0;
    case TIOCMBIC: modem_lines &= ~*(int *)arg; return 0;
    default: return result;
    }
}
