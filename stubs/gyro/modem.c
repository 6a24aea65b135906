// Stand-in for the gyro's modem-control lines: a pseudo-terminal has none, so their ioctls are answered here.
#define _GNU_SOURCE
#include <dlfcn.h>
#include <asm/ioctls.h>

int ioctl(int fd, unsigned long request, void *argument)
{
    int (*system_ioctl)(int, unsigned long, void *) = dlsym(RTLD_NEXT, "ioctl");
    int result = system_ioctl(fd, request, argument);
    if (result == 0 || (request != TIOCMGET && request != TIOCMSET && request != TIOCMBIS && request != TIOCMBIC)) return result;
    if (request == TIOCMGET) *(int *)argument = 0;
    return 0;
}
