/*
 * Stand-in for AppendUninstallFile.dll (the uninstall-log helper of UpdateSetup), written from
 * its callers in projects/UpdateSetup/FileUninstall/AppendFileUninstall.cs. Reached through the
 * unchanged DllImport("AppendUninstallFile.dll") by the Mono dllmap in UpdateSetup.exe.config.
 *
 * The log is a text file with one path per line (UTF-8). LoadUninstallFile reads it into memory
 * (a missing file gives an empty log), AddFileAndDirectory adds the file and then its folder,
 * each only once, and SaveUninstallFile writes the log back. Strings arrive as UTF-16 (LPWStr);
 * results are one-byte booleans.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char **entries = NULL;
static size_t count = 0, capacity = 0;
static int loaded = 0;

/* UTF-16 (as marshalled by Mono for LPWStr) to a newly allocated UTF-8 string. */
static char *to_utf8(const uint16_t *s)
{
    size_t n = 0, i = 0, o = 0;
    char *out;
    if (s == NULL)
        return NULL;
    while (s[n])
        n++;
    out = malloc(n * 3 + 1);
    if (out == NULL)
        return NULL;
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c <= 0xDBFF && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] <= 0xDFFF) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[i + 1] - 0xDC00);
            i++;
        }
        if (c < 0x80) {
            out[o++] = (char)c;
        } else if (c < 0x800) {
            out[o++] = (char)(0xC0 | (c >> 6));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            out[o++] = (char)(0xE0 | (c >> 12));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[o++] = (char)(0xF0 | (c >> 18));
            out[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[o] = 0;
    return out;
}

static void clear_entries(void)
{
    size_t i;
    for (i = 0; i < count; i++)
        free(entries[i]);
    count = 0;
}

static int add_entry(const char *path)
{
    size_t i;
    for (i = 0; i < count; i++)
        if (strcmp(entries[i], path) == 0)
            return 1;
    if (count == capacity) {
        size_t cap = capacity ? capacity * 2 : 64;
        char **e = realloc(entries, cap * sizeof(char *));
        if (e == NULL)
            return 0;
        entries = e;
        capacity = cap;
    }
    entries[count] = strdup(path);
    if (entries[count] == NULL)
        return 0;
    count++;
    return 1;
}

uint8_t LoadUninstallFile(const uint16_t *strUninstallFileName)
{
    char *name = to_utf8(strUninstallFileName);
    FILE *f;
    char line[4096];
    if (name == NULL)
        return 0;
    clear_entries();
    loaded = 1;
    f = fopen(name, "r");
    free(name);
    if (f == NULL)
        return 1;
    while (fgets(line, sizeof line, f) != NULL) {
        line[strcspn(line, "\r\n")] = 0;
        if (line[0] && !add_entry(line)) {
            fclose(f);
            return 0;
        }
    }
    fclose(f);
    return 1;
}

uint8_t AddFileAndDirectory(const uint16_t *strFile)
{
    char *file = to_utf8(strFile);
    char *sep;
    int ok;
    if (file == NULL || !loaded || file[0] == 0) {
        free(file);
        return 0;
    }
    ok = add_entry(file);
    /* the folder, cut at the last Windows or Unix separator */
    sep = strrchr(file, '\\');
    if (strrchr(file, '/') > sep)
        sep = strrchr(file, '/');
    if (ok && sep != NULL && sep != file) {
        *sep = 0;
        ok = add_entry(file);
    }
    free(file);
    return (uint8_t)ok;
}

uint8_t SaveUninstallFile(const uint16_t *strUninstallFile)
{
    char *name = to_utf8(strUninstallFile);
    FILE *f;
    size_t i;
    if (name == NULL || !loaded) {
        free(name);
        return 0;
    }
    f = fopen(name, "w");
    free(name);
    if (f == NULL)
        return 0;
    for (i = 0; i < count; i++)
        fprintf(f, "%s\n", entries[i]);
    return fclose(f) == 0;
}
