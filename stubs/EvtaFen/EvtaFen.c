/*
 * Stand-in for Reco\EvtaFen.dll (the speech-recognition data helper of the desktop browser),
 * written from its declarations and callers in projects/Selvivik.TellMeMore.Browser/CaldeVan/NativeMethods.cs and
 * TellMeMoreBrowser.WebBrowser_DocumentCompleted. Reached through the unchanged
 * DllImport("Reco\\EvtaFen.dll") by the Mono dllmap in Selvivik.TellMeMore.Browser.exe.config.
 *
 * It answers from the files present in the Reco folder (the folder holding this library):
 *   IsRecoBaseFilesInstalled  - the base data folder Reco/Base exists and is not empty;
 *   IsDisciplineExist(id)     - the data folder of the discipline, Reco/<id>, exists and is not empty.
 * The speech engine and its data are not part of the repo, so on a fresh machine both answer
 * false and the browser sends the user to ComponentsInstaller.aspx, as it does on Windows.
 * Only these two, which the program calls, are held; its other declarations (DecompressCabFile,
 * GetRecoDataUrl, FreeDataString) are never called.
 */
#define _GNU_SOURCE
#include <dirent.h>
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>

/* Directory of this library, i.e. the Reco folder. */
static int reco_folder(char *buf, size_t size)
{
    Dl_info info;
    char *slash;
    if (dladdr((void *)reco_folder, &info) == 0 || info.dli_fname == NULL)
        return 0;
    if (strlen(info.dli_fname) >= size)
        return 0;
    strcpy(buf, info.dli_fname);
    slash = strrchr(buf, '/');
    if (slash == NULL)
        strcpy(buf, ".");
    else
        *slash = 0;
    return 1;
}

static int folder_has_files(const char *path)
{
    DIR *d = opendir(path);
    struct dirent *e;
    int found = 0;
    if (d == NULL)
        return 0;
    while (!found && (e = readdir(d)) != NULL)
        if (strcmp(e->d_name, ".") != 0 && strcmp(e->d_name, "..") != 0)
            found = 1;
    closedir(d);
    return found;
}

uint8_t IsRecoBaseFilesInstalled(void)
{
    char dir[4096], path[4200];
    if (!reco_folder(dir, sizeof dir))
        return 0;
    snprintf(path, sizeof path, "%s/Base", dir);
    return (uint8_t)folder_has_files(path);
}

uint8_t IsDisciplineExist(uint32_t idDiscipline)
{
    char dir[4096], path[4200];
    if (!reco_folder(dir, sizeof dir))
        return 0;
    snprintf(path, sizeof path, "%s/%u", dir, idDiscipline);
    return (uint8_t)folder_has_files(path);
}
