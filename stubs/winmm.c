/* Stand-in for winmm.dll, the Windows multimedia library, which this machine lacks.
 * Built into libwinmm.so, it exports only mciExecute: it plays nothing, appends each command
 * to mci.log in the current folder, and returns 1, or 0 for an "open" of a missing file. */
#include <stdio.h>
#include <string.h>
#include <unistd.h>

int mciExecute(const unsigned short *command)
{
    char line[1024];
    size_t n = 0;

    /* Mono passes CharSet.Unicode strings as UTF-16 */
    for (; command[n] && n < sizeof line - 1; n++)
        line[n] = command[n] < 128 ? (char)command[n] : '?';
    line[n] = 0;

    FILE *log = fopen("mci.log", "a");
    if (log) {
        fprintf(log, "%s\n", line);
        fclose(log);
    }

    if (strncmp(line, "open \"", 6) == 0) {
        char *end = strchr(line + 6, '"');
        if (end)
            *end = 0;
        return access(line + 6, F_OK) == 0;
    }
    return 1;
}
