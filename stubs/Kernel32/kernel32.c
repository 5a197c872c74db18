/* Stand-in for the one kernel32 call of the PDA export, GetShortPathName
 * (Selvivik.TellMeMore.ContentAccess/Export/NativeMethods.cs, reached through the Mono dllmap of
 * Selvivik.TellMeMore.ContentAccess.dll.config). A Unix file system has no 8.3 names: the short name of an
 * existing path is the path itself. Takes the callers' Windows paths (backslashes as separators). Returns as
 * Windows does: 0 for a missing path, the length copied, or the size needed with the terminating zero when the
 * buffer is too small. */
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

unsigned int GetShortPathName(const char *longPath, char *shortPath, unsigned int buffer)
{
    struct stat st;
    size_t n;
    char *path;
    int found;

    if (longPath == NULL)
        return 0;
    n = strlen(longPath);
    path = strdup(longPath);
    if (path == NULL)
        return 0;
    for (size_t i = 0; i < n; i++)
        if (path[i] == '\\')
            path[i] = '/';
    found = stat(path, &st) == 0;
    free(path);
    if (!found)
        return 0;
    if (shortPath == NULL || n + 1 > buffer)
        return (unsigned int)(n + 1);
    memcpy(shortPath, longPath, n + 1);
    return (unsigned int)n;
}
