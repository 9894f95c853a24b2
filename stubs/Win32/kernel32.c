/* Stand-in for the Windows kernel32 library, for the one call of common.dll's start-up that Mono does not
   serve itself: GetCommandLineA (070 Module1.ErrorLogInitialise writes the command line into the error log).
   It gives the process's command line, read from /proc/self/cmdline, its arguments joined by spaces and
   quoted where they hold a space, as Windows keeps it. */
#include <stdio.h>
#include <string.h>

static char commandLine[32768];

const char *GetCommandLineA(void)
{
    if (commandLine[0] != '\0')
        return commandLine;

    FILE *file = fopen("/proc/self/cmdline", "rb");
    if (file == NULL)
        return commandLine;

    char arguments[sizeof commandLine / 2];
    size_t length = fread(arguments, 1, sizeof arguments - 1, file);
    fclose(file);
    arguments[length] = '\0';

    size_t used = 0;
    for (size_t start = 0; start < length; start += strlen(arguments + start) + 1) {
        const char *argument = arguments + start;
        const char *quote = strchr(argument, ' ') != NULL ? "\"" : "";
        int written = snprintf(commandLine + used, sizeof commandLine - used, "%s%s%s%s",
                               used > 0 ? " " : "", quote, argument, quote);
        if (written < 0 || (size_t)written >= sizeof commandLine - used)
            break;
        used += (size_t)written;
    }
    return commandLine;
}
