/* Stand-in for Windows' kernel32.dll on Linux: only GetVolumeInformation, which SystemInfo calls.
 * Drive "C:\" is the root file system; its serial number is that file system's id (statvfs).
 * Mono maps kernel32.dll to this library with the dllmap in ObleVan.exe.config. */
#include <stdint.h>
#include <string.h>
#include <sys/statvfs.h>

int64_t GetVolumeInformation(const char *rootPath, char *volumeName, uint32_t volumeNameSize,
                             uint32_t *serialNumber, uint32_t *maxComponentLength, uint32_t *fileSystemFlags,
                             char *fileSystemName, uint32_t fileSystemNameSize)
{
    struct statvfs st;
    if (rootPath == NULL || strcmp(rootPath, "C:\\") != 0 || statvfs("/", &st) != 0)
        return 0;
    if (volumeName != NULL && volumeNameSize > 0)
        volumeName[0] = '\0';
    if (fileSystemName != NULL && fileSystemNameSize > 0)
        fileSystemName[0] = '\0';
    *serialNumber = (uint32_t)(st.f_fsid ^ (st.f_fsid >> 32));
    *maxComponentLength = (uint32_t)st.f_namemax;
    *fileSystemFlags = 0;
    return 1;
}
