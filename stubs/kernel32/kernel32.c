/* Stand-in for the Windows API's kernel32, not part of the product: only GetPrivateProfileString,
 * which the agent calls to read INI files. It reads the file for real: the first [section] and then
 * the first key=value in it whose names match without regard to case, blanks around names and
 * values trimmed and one pair of surrounding quotes taken off the value; otherwise the default.
 * The result is cut to size - 1 characters and its length returned, as Windows does.
 * Mono marshals the strings as UTF-8. */
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s)) s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = '\0';
    return s;
}

static unsigned int copy_out(const char *value, char *out, unsigned int size)
{
    size_t n = strlen(value);
    if (size == 0) return 0;
    if (n > size - 1) n = size - 1;
    memcpy(out, value, n);
    out[n] = '\0';
    return (unsigned int)n;
}

unsigned int GetPrivateProfileString(const char *section, const char *key, const char *def,
                                     char *out, unsigned int size, const char *file)
{
    char line[4096];
    int in_section = 0;
    FILE *f = file ? fopen(file, "r") : NULL;
    if (f && section && key) {
        while (fgets(line, sizeof line, f)) {
            char *s = trim(line), *eq;
            if (*s == '[') {
                char *close = strchr(s, ']');
                if (close) *close = '\0';
                in_section = strcasecmp(trim(s + 1), section) == 0;
            } else if (in_section && *s != ';' && (eq = strchr(s, '=')) != NULL) {
                char *value;
                *eq = '\0';
                if (strcasecmp(trim(s), key) != 0) continue;
                value = trim(eq + 1);
                size_t n = strlen(value);
                if (n >= 2 && (value[0] == '"' || value[0] == '\'') && value[n - 1] == value[0]) {
                    value[n - 1] = '\0';
                    value++;
                }
                fclose(f);
                return copy_out(value, out, size);
            }
        }
    }
    if (f) fclose(f);
    return copy_out(def ? def : "", out, size);
}
