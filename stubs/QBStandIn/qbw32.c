/* Stands in for the accounting program (qbw32.exe): it appends the company file it is asked to open
   to opened.txt in its own folder, then stays running until it is closed (killed). */
#include <limits.h>
#include <stdio.h>
#include <string.h>
#include <unistd.h>

int main(int argc, char **argv)
{
    char path[PATH_MAX];
    ssize_t n = readlink("/proc/self/exe", path, sizeof(path) - 16);
    if (n < 0)
        return 1;
    path[n] = '\0';
    strcpy(strrchr(path, '/') + 1, "opened.txt");
    FILE *f = fopen(path, "a");
    if (f == NULL)
        return 1;
    /* A Windows program gets one command line: the file name is every argument joined again. */
    for (int i = 1; i < argc; i++)
        fprintf(f, i > 1 ? " %s" : "%s", argv[i]);
    fputc('\n', f);
    fclose(f);
    pause();
    return 0;
}
