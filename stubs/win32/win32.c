/*
 * Stand-in for the Windows DLL calls the project makes (kernel32, advapi32), mapped to this
 * library with Mono's <dllmap>. GetPrivateProfileString really reads the ini file; the sign-in
 * calls (LogonUser, DuplicateToken, RevertToSelf, CloseHandle) are a plain stand-in: there is no
 * Windows account to sign in to, so they report success with the token of the running user
 * (Mono takes a token as a uid), and impersonating it changes nothing.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s))
        s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
        *--end = '\0';
    return s;
}

static int copy_out(const char *value, char *out, int size)
{
    int len;
    if (out == NULL || size <= 0)
        return 0;
    len = (int)strlen(value);
    if (len > size - 1)
        len = size - 1;
    memcpy(out, value, len);
    out[len] = '\0';
    return len;
}

/* Reads key from [section] of the ini file; def when either is missing. Names match without
   regard to case, as on Windows. Backslashes in the path are taken as separators. */
int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *out, int size, const char *path)
{
    char file[4096], line[4096];
    char *p;
    FILE *f;
    int in_section = 0;

    snprintf(file, sizeof file, "%s", path ? path : "");
    for (p = file; *p; p++)
        if (*p == '\\')
            *p = '/';
    f = fopen(file, "r");
    if (f != NULL && section != NULL && key != NULL) {
        while (fgets(line, sizeof line, f) != NULL) {
            char *s = trim(line), *eq;
            if (*s == ';' || *s == '#' || *s == '\0')
                continue;
            if (*s == '[') {
                char *close = strchr(s, ']');
                if (close)
                    *close = '\0';
                in_section = strcasecmp(trim(s + 1), section) == 0;
                continue;
            }
            if (!in_section || (eq = strchr(s, '=')) == NULL)
                continue;
            *eq = '\0';
            if (strcasecmp(trim(s), key) == 0) {
                fclose(f);
                return copy_out(trim(eq + 1), out, size);
            }
        }
    }
    if (f != NULL)
        fclose(f);
    return copy_out(def ? def : "", out, size);
}

int LogonUser(const char *user, const char *domain, const char *password, int type, int provider, void **token)
{
    *token = (void *)(long)geteuid();
    return 1;
}

int DuplicateToken(void *token, int level, void **duplicate)
{
    *duplicate = token;
    return 1;
}

int RevertToSelf(void)
{
    return 1;
}

int CloseHandle(void *handle)
{
    return 1;
}
