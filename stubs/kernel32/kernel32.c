/*
 * Stand-in for kernel32.dll (Windows API) on Linux: only GetDriveTypeA, which the EDF converter
 * (MelraVex.Components.Converters EDF.IsOpticalDrive) calls for every logical drive before it reads a file. The drive type is
 * taken from /proc/mounts: a mount point with an iso9660 or udf file system is an optical drive
 * (DRIVE_CDROM = 5), any other mount point a fixed drive (DRIVE_FIXED = 3), a path that is no mount
 * point has no root directory (DRIVE_NO_ROOT_DIR = 1). Mono maps kernel32.dll here through the
 * dllmap in MelraVex.Components.Converters.dll.config.
 */
#include <stdio.h>
#include <string.h>

#define DRIVE_NO_ROOT_DIR 1
#define DRIVE_FIXED 3
#define DRIVE_CDROM 5

/* /proc/mounts writes space, tab, newline and backslash in paths as \ooo octal escapes. */
static void unescape(char *s)
{
    char *out = s;
    while (*s) {
        if (s[0] == '\\' && s[1] >= '0' && s[1] <= '7' && s[2] >= '0' && s[2] <= '7' && s[3] >= '0' && s[3] <= '7') {
            *out++ = (char)((s[1] - '0') * 64 + (s[2] - '0') * 8 + (s[3] - '0'));
            s += 4;
        } else
            *out++ = *s++;
    }
    *out = 0;
}

/* Drops trailing slashes, keeping "/" itself. */
static void trim_slashes(char *s)
{
    size_t n = strlen(s);
    while (n > 1 && s[n - 1] == '/')
        s[--n] = 0;
}

int GetDriveTypeA(const char *root)
{
    char want[4096], line[8192], dev[4096], dir[4096], type[256];
    int result = DRIVE_NO_ROOT_DIR;
    FILE *f;

    if (root == NULL || strlen(root) >= sizeof(want))
        return DRIVE_NO_ROOT_DIR;
    strcpy(want, root);
    trim_slashes(want);

    f = fopen("/proc/mounts", "r");
    if (f == NULL)
        return DRIVE_NO_ROOT_DIR;
    while (fgets(line, sizeof(line), f) != NULL) {
        if (sscanf(line, "%4095s %4095s %255s", dev, dir, type) != 3)
            continue;
        unescape(dir);
        trim_slashes(dir);
        if (strcmp(dir, want) != 0)
            continue;
        /* the last entry for a mount point is the one in effect */
        result = (strcmp(type, "iso9660") == 0 || strcmp(type, "udf") == 0) ? DRIVE_CDROM : DRIVE_FIXED;
    }
    fclose(f);
    return result;
}
