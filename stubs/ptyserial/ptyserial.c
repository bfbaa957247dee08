/*
 * Stand-in for the modem lines of a real serial port, for Mono's SerialPort on a pty.
 * Mono's SerialPort.Open() sets DTR/RTS through ioctl(TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC);
 * a pty (e.g. one end of `socat pty,raw,echo=0,link=ttyA pty,raw,echo=0,link=ttyB`) has no
 * modem lines and answers ENOTTY, so Open() throws. Preloaded with LD_PRELOAD, this lets those
 * ioctls succeed (no lines set) and passes every other call on unchanged.
 * Built by 013_TruckSimulatorAnalyzer/TruckSimulatorAnalyzer.csproj into out/TruckSimulatorAnalyzer/.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, void *);
	va_list ap;
	void *arg;
	int result;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (!real_ioctl)
		real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
	result = real_ioctl(fd, request, arg);
	if (result == -1 && (errno == ENOTTY || errno == EINVAL)
		&& (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
	{
		if (request == TIOCMGET && arg)
			*(int *)arg = 0;
		errno = 0;
		return 0;
	}
	return result;
}
