/* Stand-in for the Windows kernel32 functions Kutuphanem calls through DllImport (not on Linux):
 * GetPrivateProfileString and WritePrivateProfileString work on INI files for real; SetSystemTime
 * never changes this machine's clock: it refuses a time with a field out of range, as Windows does,
 * and otherwise appends the time it was handed to the file named by the KERNEL32_SETSYSTEMTIME_LOG
 * environment variable (if set) and reports success.
 * Built as libkernel32.so by Kutuphanem.csproj; Mono finds it for "kernel32" and "kernel32.dll". */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAXLINES 4096
#define LINELEN 1024

typedef struct { short Year, Month, DayOfWeek, Day, Hour, Minute, Second, Milliseconds; } SYSTEMTIME;

/* Windows "\" separators become "/". */
static char *map_path(const char *path)
{
    char *p = strdup(path);
    for (char *c = p; *c; c++) if (*c == '\\') *c = '/';
    return p;
}

static char *trim(char *s)
{
    while (isspace((unsigned char)*s)) s++;
    char *end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = 0;
    return s;
}

/* Reads the file into lines (without line ends); returns the count, 0 for a missing file. */
static int read_lines(const char *path, char lines[][LINELEN])
{
    FILE *f = fopen(path, "r");
    int n = 0;
    if (!f) return 0;
    while (n < MAXLINES && fgets(lines[n], LINELEN, f)) { lines[n][strcspn(lines[n], "\r\n")] = 0; n++; }
    fclose(f);
    return n;
}

/* Is this line the header of the named section? */
static int is_section(const char *line, const char *section)
{
    char buf[LINELEN];
    strcpy(buf, line);
    char *s = trim(buf);
    if (*s != '[') return 0;
    char *close = strchr(s, ']');
    if (!close) return 0;
    *close = 0;
    return strcasecmp(trim(s + 1), section) == 0;
}

/* If the line is "key=value" for the named key, returns a pointer to the value (trimmed) in buf. */
static char *key_value(const char *line, const char *key, char *buf)
{
    strcpy(buf, line);
    char *eq = strchr(buf, '=');
    if (!eq) return NULL;
    *eq = 0;
    if (strcasecmp(trim(buf), key) != 0) return NULL;
    return trim(eq + 1);
}

/* The line range [*start, *end) of a section's body; returns 0 when the section is absent. */
static int find_section(char lines[][LINELEN], int n, const char *section, int *start, int *end)
{
    for (int i = 0; i < n; i++)
        if (is_section(lines[i], section)) {
            int j = i + 1;
            while (j < n && lines[j][strspn(lines[j], " \t")] != '[') j++;
            *start = i + 1;
            *end = j;
            return 1;
        }
    return 0;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *file)
{
    static char lines[MAXLINES][LINELEN];
    char buf[LINELEN];
    const char *value = def ? def : "";
    char *path = map_path(file);
    int n = read_lines(path, lines), start, end;
    free(path);
    if (section && key && find_section(lines, n, section, &start, &end))
        for (int i = start; i < end; i++) {
            char *v = key_value(lines[i], key, buf);
            if (v) { value = v; break; }
        }
    if (size <= 0) return 0;
    int len = (int)strlen(value);
    if (len > size - 1) len = size - 1;
    memcpy(ret, value, len);
    ret[len] = 0;
    return len;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    static char lines[MAXLINES][LINELEN];
    char buf[LINELEN];
    if (!section) return 0;
    char *path = map_path(file);
    int n = read_lines(path, lines), start, end, skip_from = -1, skip_to = -1, replace = -1, insert = -1;
    if (find_section(lines, n, section, &start, &end)) {
        if (!key) { skip_from = start - 1; skip_to = end; }
        else {
            for (int i = start; i < end; i++)
                if (key_value(lines[i], key, buf)) { replace = i; break; }
            if (replace < 0) insert = end;
        }
    } else if (key && value) insert = n;
    FILE *f = fopen(path, "w");
    free(path);
    if (!f) return 0;
    for (int i = 0; i <= n; i++) {
        if (i == insert) {
            if (insert == n && !find_section(lines, n, section, &start, &end)) fprintf(f, "[%s]\n", section);
            if (value) fprintf(f, "%s=%s\n", key, value);
        }
        if (i == n) break;
        if (i >= skip_from && i < skip_to) continue;
        if (i == replace) { if (value) fprintf(f, "%s=%s\n", key, value); continue; }
        fprintf(f, "%s\n", lines[i]);
    }
    fclose(f);
    return 1;
}

unsigned int SetSystemTime(const SYSTEMTIME *t)
{
    if (t->Year < 1601 || t->Month < 1 || t->Month > 12 || t->Day < 1 || t->Day > 31 || t->Hour < 0 || t->Hour > 23 ||
        t->Minute < 0 || t->Minute > 59 || t->Second < 0 || t->Second > 59 || t->Milliseconds < 0 || t->Milliseconds > 999)
        return 0;
    const char *log = getenv("KERNEL32_SETSYSTEMTIME_LOG");
    if (log) {
        FILE *f = fopen(log, "a");
        if (f) {
            fprintf(f, "%04d-%02d-%02d %02d:%02d:%02d\n", t->Year, t->Month, t->Day, t->Hour, t->Minute, t->Second);
            fclose(f);
        }
    }
    return 1;
}
