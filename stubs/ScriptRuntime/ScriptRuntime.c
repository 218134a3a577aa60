/* Stand-in for the native script runtime ScriptRuntime.dll: only its logger, LogMessage, which
   Functions.LogMessage calls. The message is a printf format, as its caller expects (it doubles
   each %), and is written as one line to standard error. */
#include <stdio.h>
#include "../utf16.h"

void LogMessage(const uint16_t *message)
{
    char *text = utf8_from_utf16(message);
#pragma GCC diagnostic ignored "-Wformat-security"
    fprintf(stderr, text);
    fputc('\n', stderr);
    fflush(stderr);
    free(text);
}
