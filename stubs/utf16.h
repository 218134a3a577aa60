/* Shared by the native stand-ins in stubs/: the UTF-16 text that Mono hands to a
   CharSet.Unicode DllImport, turned into UTF-8 for the C library and X11. */
#ifndef STUBS_UTF16_H
#define STUBS_UTF16_H
#include <stdint.h>
#include <stdlib.h>

static size_t utf16_length(const uint16_t *s)
{
    size_t n = 0;
    while (s[n])
        n++;
    return n;
}

/* Returns a malloc'ed UTF-8 copy of s; the caller frees it. */
static char *utf8_from_utf16(const uint16_t *s)
{
    char *out = malloc(3 * utf16_length(s) + 1), *p = out;
    for (; *s; s++) {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
        if (c < 0x80)
            *p++ = (char)c;
        else if (c < 0x800) {
            *p++ = (char)(0xC0 | c >> 6);
            *p++ = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            *p++ = (char)(0xE0 | c >> 12);
            *p++ = (char)(0x80 | (c >> 6 & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        } else {
            *p++ = (char)(0xF0 | c >> 18);
            *p++ = (char)(0x80 | (c >> 12 & 0x3F));
            *p++ = (char)(0x80 | (c >> 6 & 0x3F));
            *p++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *p = 0;
    return out;
}
#endif
