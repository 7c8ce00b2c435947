/*
 * Native stand-in for the three functions of Windows' user32.dll that TaskScreen imports to
 * animate its window into the tray. There is no Windows taskbar here: FindWindowEx finds no
 * window, and GetWindowRect and DrawAnimatedRects report failure, so the window simply hides.
 * Built with gcc into libuser32.dll.so, where Mono looks for user32.dll.
 */
#include <stddef.h>

void *FindWindowEx(void *hwndParent, void *hwndChildAfter, const char *lpszClass, const char *lpszWindow)
{
	return NULL;
}

int GetWindowRect(void *hwnd, void *lpRect)
{
	return 0;
}

int DrawAnimatedRects(void *hwnd, int idAni, void *lprcFrom, void *lprcTo)
{
	return 0;
}
