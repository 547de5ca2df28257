/*
 * Stands in for the Windows desktop (user32.dll) on machines without it: only the four calls
 * that AppDetection makes. The foreground window is read at each call from the text file that
 * USER32_FOREGROUND_FILE names: the first line is the process id, the second the window title.
 * With no variable, no file or no process id, there is no foreground window (handle 0, empty
 * title). The window's handle is its process id.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* Reads the foreground window; returns its process id, or 0 when there is none. */
static unsigned int read_foreground(char *title, size_t size)
{
    const char *path = getenv("USER32_FOREGROUND_FILE");
    char line[32];
    unsigned int pid = 0;
    FILE *file;

    title[0] = '\0';
    if (path == NULL || (file = fopen(path, "r")) == NULL)
        return 0;
    if (fgets(line, sizeof line, file) != NULL)
        pid = (unsigned int)strtoul(line, NULL, 10);
    if (pid != 0 && fgets(title, (int)size, file) != NULL)
        title[strcspn(title, "\r\n")] = '\0';
    fclose(file);
    if (pid == 0)
        title[0] = '\0';
    return pid;
}

void *GetForegroundWindow(void)
{
    char title[1024];
    return (void *)(uintptr_t)read_foreground(title, sizeof title);
}

unsigned int GetWindowThreadProcessId(void *hWnd, unsigned int *lpdwProcessId)
{
    *lpdwProcessId = (unsigned int)(uintptr_t)hWnd;
    return hWnd != NULL ? 1 : 0;
}

/* The title's length in bytes of UTF-8, without the terminating null. */
int GetWindowTextLength(void *hWnd)
{
    char title[1024];
    if (hWnd == NULL || read_foreground(title, sizeof title) == 0)
        return 0;
    return (int)strlen(title);
}

/* Copies at most nMaxCount - 1 bytes of the title and a terminating null. */
int GetWindowText(void *hWnd, char *lpString, int nMaxCount)
{
    char title[1024];
    if (nMaxCount <= 0)
        return 0;
    if (hWnd == NULL || read_foreground(title, sizeof title) == 0)
        title[0] = '\0';
    strncpy(lpString, title, (size_t)nMaxCount - 1);
    lpString[nMaxCount - 1] = '\0';
    return (int)strlen(lpString);
}
