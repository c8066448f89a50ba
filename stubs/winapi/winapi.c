/* Stand-in for the Windows API entries (wininet.dll, kernel32.dll) that the program's
 * assemblies P/Invoke, for Linux under Mono. Built with gcc into libwinapi.so beside the
 * assemblies; each assembly's .dll.config maps the Windows DLL names to it with <dllmap>.
 * Each entry does that call's work on Linux. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

#define INTERNET_CONNECTION_LAN 0x02
#define RTF_UP 0x0001

/* wininet: connected when the machine has an interface that is up with a route. */
int InternetGetConnectedState(int *description, int reserved)
{
    char line[512], iface[64];
    unsigned long dest, gateway;
    unsigned int flags;
    int connected = 0;
    FILE *f = fopen("/proc/net/route", "r");
    (void)reserved;
    if (f != NULL) {
        if (fgets(line, sizeof line, f) != NULL) /* header */
            while (!connected && fgets(line, sizeof line, f) != NULL)
                if (sscanf(line, "%63s %lx %lx %x", iface, &dest, &gateway, &flags) == 4 && (flags & RTF_UP))
                    connected = 1;
        fclose(f);
    }
    if (description != NULL)
        *description = connected ? INTERNET_CONNECTION_LAN : 0;
    return connected;
}

/* ---- kernel32 INI files: "[section]" lines and "key=value" lines, names matched without case. */

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s)) s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = '\0';
    return s;
}

/* Reads the whole file as lines; returns the count (0 when the file is missing). */
static int read_lines(const char *file, char ***lines)
{
    char buf[4096];
    int n = 0, cap = 16;
    FILE *f = fopen(file, "r");
    *lines = malloc(cap * sizeof(char *));
    if (f == NULL)
        return 0;
    while (fgets(buf, sizeof buf, f) != NULL) {
        buf[strcspn(buf, "\r\n")] = '\0';
        if (n == cap)
            *lines = realloc(*lines, (cap *= 2) * sizeof(char *));
        (*lines)[n++] = strdup(buf);
    }
    fclose(f);
    return n;
}

static void free_lines(char **lines, int n)
{
    int i;
    for (i = 0; i < n; i++)
        free(lines[i]);
    free(lines);
}

/* The section name if the line is "[name]", else NULL (the line is changed in place). */
static char *section_of(char *line)
{
    char *s = trim(line), *end;
    if (*s != '[' || (end = strchr(s, ']')) == NULL)
        return NULL;
    *end = '\0';
    return trim(s + 1);
}

/* True when the line is "key=..." for this key; *value then points at the value. */
static int key_matches(const char *line, const char *key, char **value)
{
    char copy[4096], *eq, *k;
    strncpy(copy, line, sizeof copy - 1);
    copy[sizeof copy - 1] = '\0';
    if ((eq = strchr(copy, '=')) == NULL)
        return 0;
    *eq = '\0';
    k = trim(copy);
    if (strcasecmp(k, key) != 0)
        return 0;
    if (value != NULL)
        *value = trim(strchr(line, '=') + 1);
    return 1;
}

int GetPrivateProfileString(const char *app, const char *key, const char *def, char *ret, int size, const char *file)
{
    char **lines, *value = NULL, *name;
    char tmp[4096];
    int n = read_lines(file, &lines), i, in_section = 0, len;
    const char *result = def != NULL ? def : "";
    for (i = 0; i < n && app != NULL && key != NULL; i++) {
        strncpy(tmp, lines[i], sizeof tmp - 1);
        tmp[sizeof tmp - 1] = '\0';
        if ((name = section_of(tmp)) != NULL)
            in_section = strcasecmp(name, app) == 0;
        else if (in_section && key_matches(lines[i], key, &value)) {
            result = value;
            break;
        }
    }
    len = 0;
    if (size > 0) {
        len = (int)strlen(result);
        if (len > size - 1)
            len = size - 1;
        memcpy(ret, result, len);
        ret[len] = '\0';
    }
    free_lines(lines, n);
    return len;
}

/* key NULL removes the section, value NULL removes the key; otherwise the key is set, and
 * the section is added at the end when missing. */
int WritePrivateProfileString(const char *app, const char *key, const char *value, const char *file)
{
    char **lines, *name;
    char tmp[4096];
    int n = read_lines(file, &lines), i, in_section = 0, found_section = 0, done = 0;
    FILE *f;
    if (app == NULL || (f = fopen(file, "w")) == NULL) {
        free_lines(lines, n);
        return 0;
    }
    for (i = 0; i < n; i++) {
        strncpy(tmp, lines[i], sizeof tmp - 1);
        tmp[sizeof tmp - 1] = '\0';
        if ((name = section_of(tmp)) != NULL) {
            if (in_section && !done && key != NULL && value != NULL) {
                fprintf(f, "%s=%s\n", key, value);
                done = 1;
            }
            in_section = strcasecmp(name, app) == 0;
            found_section |= in_section;
        } else if (in_section && key != NULL && key_matches(lines[i], key, NULL)) {
            if (value != NULL && !done)
                fprintf(f, "%s=%s\n", key, value);
            done = 1;
            continue;
        }
        if (!(in_section && key == NULL))
            fprintf(f, "%s\n", lines[i]);
    }
    if (key != NULL && value != NULL && !done) {
        if (!found_section)
            fprintf(f, "[%s]\n", app);
        fprintf(f, "%s=%s\n", key, value);
    }
    fclose(f);
    free_lines(lines, n);
    return 1;
}

/* ---- user32/kernel32 entries that SignalActiveX.dll and the forms import. */

#include <malloc.h>

/* user32: Mono draws its own scroll bars inside the control, so there are no native bars to show
 * or hide; the call succeeds. */
int ShowScrollBar(void *hwnd, int bar, int show)
{
    (void)hwnd; (void)bar; (void)show;
    return 1;
}

/* user32: X11 mouse grabs end with the button release here, so there is no capture to release. */
int ReleaseCapture(void)
{
    return 1;
}

/* kernel32: the pseudo handle of the calling process, as on Windows. */
void *GetCurrentProcess(void)
{
    return (void *)-1;
}

/* kernel32: (-1, -1) asks to trim the working set: the C heap hands its free memory back. */
int SetProcessWorkingSetSize(void *process, int minimum, int maximum)
{
    (void)process;
    if (minimum == -1 && maximum == -1)
        malloc_trim(0);
    return 1;
}

/* An assembly loaded from its bytes (BraraVo.dll, as SignalActiveX loads it) has no .dll.config,
 * so the user32 entries that it calls are mapped for the whole process when Mono first loads this
 * library; once user32.dll is mapped, Mono looks for its other entries there, so SendMessage goes
 * back to Mono's own, as in the .dll.config files. */
extern void mono_dllmap_insert(void *assembly, const char *dll, const char *func, const char *tdll, const char *tfunc) __attribute__((weak));

__attribute__((constructor)) static void map_user32_for_assemblies_without_config(void)
{
    Dl_info self;
    if (mono_dllmap_insert != NULL && dladdr((void *)ReleaseCapture, &self) && self.dli_fname != NULL) {
        mono_dllmap_insert(NULL, "user32.dll", "ReleaseCapture", self.dli_fname, "ReleaseCapture");
        mono_dllmap_insert(NULL, "user32.dll", "SendMessage", "libMonoSupportW.so", "SendMessageA");
    }
}
