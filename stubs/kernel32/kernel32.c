/* Stand-in for the Windows kernel32 profile (INI file) functions that IniFiles calls through
   DllImport("kernel32"): GetPrivateProfileStringA (the ANSI overload; Mono passes UTF-8),
   GetPrivateProfileStringW (the CharSet.Unicode overload: UTF-16 strings and buffer) and
   WritePrivateProfileStringA. Built as libkernel32.so, which Mono finds beside IniFiles.dll.
   Sections and keys match without regard to case; '\' in paths is read as '/'; file text is
   UTF-8, or GBK (the Chinese system code page) where it is not valid UTF-8. */
#include <ctype.h>
#include <iconv.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *path_of(const char *p)
{
    char *s = strdup(p), *c;
    for (c = s; *c; c++)
        if (*c == '\\') *c = '/';
    return s;
}

static char *load(const char *file)
{
    char *path = path_of(file), *buf;
    FILE *f = fopen(path, "rb");
    long n = 0;
    free(path);
    if (f) { fseek(f, 0, SEEK_END); n = ftell(f); rewind(f); }
    buf = calloc(n + 1, 1);
    if (f) { n = fread(buf, 1, n, f); fclose(f); }
    buf[n] = 0;
    if (strncmp(buf, "\xEF\xBB\xBF", 3) == 0) memmove(buf, buf + 3, n - 2);
    return buf;
}

/* Converts n bytes; returns a zero-padded buffer and its length in *out, or NULL if the text is invalid. */
static char *conv(const char *to, const char *from, const char *in, size_t n, size_t *out)
{
    iconv_t cd = iconv_open(to, from);
    size_t left = n * 4 + 4, room = left;
    char *res = calloc(left + 4, 1), *src = (char *)in, *dst = res;
    if (iconv(cd, &src, &n, &dst, &left) == (size_t)-1) { free(res); res = NULL; }
    iconv_close(cd);
    *out = room - left;
    return res;
}

static char *utf8(const unsigned short *w)
{
    size_t n = 0, m;
    while (w && w[n]) n++;
    return w ? conv("UTF-8", "UTF-16LE", (const char *)w, n * 2, &m) : NULL;
}

/* Finds key in section: *val and *vlen give its value, *line..*next its line, *sec_end the end of the section's last line. */
static int find(const char *buf, const char *section, const char *key, const char **val, size_t *vlen,
                const char **line, const char **next, const char **sec_end)
{
    const char *p = buf, *e, *s, *t, *q, *k;
    int in = 0;
    *sec_end = NULL;
    for (; *p; p = *e ? e + 1 : e) {
        e = strchr(p, '\n');
        if (!e) e = p + strlen(p);
        for (s = p; s < e && isspace((unsigned char)*s); s++);
        for (t = e; t > s && isspace((unsigned char)t[-1]); t--);
        if (s < t && *s == '[') {
            q = memchr(s, ']', t - s);
            in = q && section && strlen(section) == (size_t)(q - s - 1) && strncasecmp(s + 1, section, q - s - 1) == 0;
        } else if (in && key && (q = memchr(s, '=', t - s))) {
            for (k = q; k > s && isspace((unsigned char)k[-1]); k--);
            if (strlen(key) == (size_t)(k - s) && strncasecmp(s, key, k - s) == 0) {
                for (q++; q < t && isspace((unsigned char)*q); q++);
                *val = q; *vlen = t - q; *line = p; *next = *e ? e + 1 : e;
                return 1;
            }
        }
        if (in && s < t) *sec_end = *e ? e + 1 : e;
    }
    return 0;
}

/* The value (or def) as UTF-16LE in a new buffer; *chars its length in characters. */
static unsigned short *lookup(const char *section, const char *key, const char *def, const char *file, size_t *chars)
{
    char *buf = load(file), *res;
    const char *val = def ? def : "", *line, *next, *sec_end;
    size_t vlen, n;
    if (!find(buf, section, key, &val, &vlen, &line, &next, &sec_end)) vlen = strlen(val);
    res = conv("UTF-16LE", "UTF-8", val, vlen, &n);
    if (!res) res = conv("UTF-16LE", "GBK", val, vlen, &n);
    free(buf);
    *chars = res ? n / 2 : 0;
    return res ? (unsigned short *)res : calloc(1, 2);
}

int GetPrivateProfileStringW(const unsigned short *section, const unsigned short *key, const unsigned short *def,
                             unsigned short *ret, int size, const unsigned short *file)
{
    char *s = utf8(section), *k = utf8(key), *d = utf8(def), *f = utf8(file);
    size_t n;
    unsigned short *w = lookup(s, k, d, f, &n);
    if (size <= 0) n = 0;
    else if (n > (size_t)size - 1) n = size - 1;
    memcpy(ret, w, n * 2);
    if (size > 0) ret[n] = 0;
    free(s); free(k); free(d); free(f); free(w);
    return (int)n;
}

int GetPrivateProfileStringA(const char *section, const char *key, const char *def, char *ret, int size, const char *file)
{
    size_t n, m;
    unsigned short *w = lookup(section, key, def, file, &n);
    char *u = conv("UTF-8", "UTF-16LE", (const char *)w, n * 2, &m);
    if (size <= 0) m = 0;
    else if (m > (size_t)size - 1) m = size - 1;
    memcpy(ret, u, m);
    if (size > 0) ret[m] = 0;
    free(w); free(u);
    return (int)m;
}

long WritePrivateProfileStringA(const char *section, const char *key, const char *val, const char *file)
{
    char *buf = load(file), *path = path_of(file);
    const char *v, *line, *next, *sec_end, *at, *rest;
    size_t vlen;
    FILE *f;
    if (find(buf, section, key, &v, &vlen, &line, &next, &sec_end)) { at = line; rest = next; }
    else { at = rest = sec_end ? sec_end : buf + strlen(buf); }
    f = fopen(path, "wb");
    free(path);
    if (!f) { free(buf); return 0; }
    fwrite(buf, 1, at - buf, f);
    if (at > buf && at[-1] != '\n') fputs("\r\n", f);
    if (!sec_end) fprintf(f, "[%s]\r\n", section);
    if (val) fprintf(f, "%s=%s\r\n", key, val);
    fputs(rest, f);
    fclose(f);
    free(buf);
    return 1;
}
