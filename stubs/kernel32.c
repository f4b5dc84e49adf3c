/* Stand-in for the two INI calls of kernel32 that the program imports (DllImport "kernel32"):
 * GetPrivateProfileString and WritePrivateProfileString. Built as libkernel32.so into the
 * program's folder, where Mono looks for it. Section and key names match without regard to case;
 * paths may come with backslashes and are taken as '/'. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *unix_path(const char *path)
{
    char *p = strdup(path), *c;
    for (c = p; *c; c++)
        if (*c == '\\') *c = '/';
    return p;
}

static char *read_file(const char *path)
{
    char *p = unix_path(path), *buf;
    FILE *f = fopen(p, "rb");
    long n;
    free(p);
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    fseek(f, 0, SEEK_SET);
    buf = malloc(n + 1);
    n = (long)fread(buf, 1, n, f);
    buf[n] = 0;
    fclose(f);
    return buf;
}

/* Copies the line's text without surrounding blanks and line ends into out. */
static void trim(const char *s, size_t len, char *out)
{
    while (len && (*s == ' ' || *s == '\t')) s++, len--;
    while (len && strchr(" \t\r\n", s[len - 1])) len--;
    memmove(out, s, len);
    out[len] = 0;
}

/* Walks the text line by line. Sets *sec_end to where the section ends (its last line's end or
 * the next section's start) and returns the start of the key's line, or NULL. Returns NULL with
 * *sec_end NULL when the section is absent. */
static char *find(char *text, const char *section, const char *key, char **sec_end, char **line_end)
{
    char *line = text, *hit = NULL, name[1024];
    int in = 0;
    *sec_end = NULL;
    while (*line) {
        char *next = strchr(line, '\n');
        size_t len = next ? (size_t)(next - line) : strlen(line);
        char *end = next ? next + 1 : line + len;
        trim(line, len < sizeof name ? len : sizeof name - 1, name);
        if (name[0] == '[') {
            char *close = strchr(name, ']');
            if (in) return hit;
            if (close) {
                *close = 0;
                trim(name + 1, strlen(name + 1), name);
                in = strcasecmp(name, section) == 0;
                if (in) *sec_end = end;
            }
        } else if (in) {
            char *eq = strchr(name, '=');
            if (name[0]) *sec_end = end;
            if (eq && !hit) {
                *eq = 0;
                trim(name, strlen(name), name);
                if (strcasecmp(name, key) == 0) {
                    hit = line;
                    *line_end = end;
                }
            }
        }
        line = end;
    }
    return hit;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *path)
{
    char *text = read_file(path), *sec_end, *line_end, *line, value[4096];
    const char *src = def ? def : "";
    int n;
    if (size <= 0) return 0;
    if (text && (line = find(text, section, key, &sec_end, &line_end)) != NULL) {
        char *eq = strchr(line, '=');
        trim(eq + 1, (size_t)(line_end - eq - 1) < sizeof value ? (size_t)(line_end - eq - 1) : sizeof value - 1, value);
        src = value;
    }
    n = (int)strlen(src);
    if (n > size - 1) n = size - 1;
    memcpy(ret, src, n);
    ret[n] = 0;
    free(text);
    return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    char *text = read_file(path), *sec_end, *line_end, *line, *p = unix_path(path);
    FILE *f;
    if (!text) text = strdup("");
    line = find(text, section, key, &sec_end, &line_end);
    f = fopen(p, "wb");
    free(p);
    if (!f) {
        free(text);
        return 0;
    }
    if (line) {
        fwrite(text, 1, line - text, f);
        fprintf(f, "%s=%s\r\n", key, val);
        fputs(line_end, f);
    } else if (sec_end) {
        fwrite(text, 1, sec_end - text, f);
        if (sec_end > text && sec_end[-1] != '\n') fputs("\r\n", f);
        fprintf(f, "%s=%s\r\n", key, val);
        fputs(sec_end, f);
    } else {
        fputs(text, f);
        if (*text && text[strlen(text) - 1] != '\n') fputs("\r\n", f);
        fprintf(f, "[%s]\r\n%s=%s\r\n", section, key, val);
    }
    fclose(f);
    free(text);
    return 1;
}
