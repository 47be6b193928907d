/*
 * Stand-in for Windows' GetShortPathNameW (kernel32.dll), built with gcc into libkernel32.so,
 * which SDKCOMSwitch.exe.config maps kernel32.dll to under Mono. Linux has no 8.3 names, so the
 * short form of an existing path is the path itself. As on Windows, the buffer is left alone and
 * 0 is returned when the path does not exist, or the size needed when the buffer is too small.
 * Backslashes read as slashes for the existence check. Mono passes the strings as UTF-16.
 */
#include <stdint.h>
#include <stdlib.h>
#include <unistd.h>

/* UTF-8 copy of the first count units of a UTF-16 path, with backslashes as slashes. */
static char *to_utf8(const uint16_t *path, int count)
{
    unsigned char *out = malloc((size_t)count * 3 + 1), *p = out;
    for (int i = 0; i < count; i++) {
        uint32_t c = path[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < count && path[i + 1] >= 0xDC00 && path[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (path[++i] - 0xDC00);
        if (c == '\\')
            c = '/';
        if (c < 0x80) {
            *p++ = c;
        } else if (c < 0x800) {
            *p++ = 0xC0 | c >> 6;
            *p++ = 0x80 | (c & 0x3F);
        } else if (c < 0x10000) {
            *p++ = 0xE0 | c >> 12;
            *p++ = 0x80 | (c >> 6 & 0x3F);
            *p++ = 0x80 | (c & 0x3F);
        } else {
            *p++ = 0xF0 | c >> 18;
            *p++ = 0x80 | (c >> 12 & 0x3F);
            *p++ = 0x80 | (c >> 6 & 0x3F);
            *p++ = 0x80 | (c & 0x3F);
        }
    }
    *p = 0;
    return (char *)out;
}

int GetShortPathNameW(const uint16_t *path, uint16_t *shortPath, int length)
{
    int count = 0;
    while (path[count] != 0)
        count++;
    if (count >= length)
        return count + 1;
    char *name = to_utf8(path, count);
    int exists = access(name, F_OK) == 0;
    free(name);
    if (!exists)
        return 0;
    for (int i = 0; i <= count; i++)
        shortPath[i] = path[i];
    return count;
}
