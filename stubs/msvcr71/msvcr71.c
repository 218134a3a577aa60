/* Stand-in for the Microsoft C runtime msvcr71.dll, which Mono does not have: only the swscanf
   that Functions.StringToDouble calls, with one double to fill. The UTF-16 text and format are
   turned into UTF-8 and scanned by the C library's sscanf, which leaves the number untouched
   when nothing matches. */
#include <stdio.h>
#include "../utf16.h"

int swscanf(const uint16_t *text, const uint16_t *format, double *number)
{
    char *t = utf8_from_utf16(text), *f = utf8_from_utf16(format);
    int read = sscanf(t, f, number);
    free(t);
    free(f);
    return read;
}
