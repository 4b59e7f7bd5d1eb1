/* Stands in for the Windows user32, kernel32 and shell32 calls that the C# code makes through P/Invoke
 * (DllImport "user32.dll", "kernel32.dll", "shell32.dll"), for Mono on Linux.
 *
 * One library, installed beside each executable as libwin32.so with the symlinks libuser32.so,
 * libkernel32.so and libshell32.so (the names Mono looks for), so a process loads it once.
 * It exports only the functions the C# imports name, each with the argument sizes they declare.
 *
 * user32 works on the X11 windows through which Mono's Windows Forms draws: a form's Handle is the X11 id
 * of its client window; its title is on the parent (frame) window. PostMessage sends an X11 ClientMessage
 * of type "_SWF_PostMessageAtom" with data {hwnd, msg, wParam, lParam}, which Mono hands to that form's
 * WndProc, also in another process. Only 32 bits of each value travel.
 *
 * SendMessage: Mono keeps no channel that would bring a result back from another process's WndProc.
 * SendMessage therefore delivers the message as PostMessage does (not waiting for it) and always
 * returns 0; it gives no reply. WM_COPYDATA is delivered for real: the COPYDATASTRUCT and its data are
 * copied into a shared ring (a file under /dev/shm that every process loading this library maps at the
 * same fixed address below 2 GB) and the copy's address travels as lParam, so the receiver's
 * Marshal.PtrToStructure(m.LParam) reads valid memory. That needs the receiving process to have loaded
 * this library already (any earlier user32/kernel32 call does it). A copy that does not fit the ring, or
 * a process that could not map it, sends nothing.
 */
#define _GNU_SOURCE
#include <X11/Xatom.h>
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <ctype.h>
#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <pthread.h>
#include <spawn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/file.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <sys/statvfs.h>
#include <sys/utsname.h>
#include <sys/vfs.h>
#include <sys/wait.h>
#include <unistd.h>

#define API __attribute__((visibility("default")))
typedef int BOOL;

/* Windows error codes, returned through errno (what Mono's Marshal.GetLastWin32Error reads here). */
#define ERROR_FILE_NOT_FOUND 2
#define ERROR_PATH_NOT_FOUND 3
#define ERROR_ACCESS_DENIED 5
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INVALID_WINDOW_HANDLE 1400
#define ERROR_NOT_A_REPARSE_POINT 4390

static int win_error(int e)
{
    switch (e) {
    case ENOENT: case ENOTDIR: return ERROR_PATH_NOT_FOUND;
    case EACCES: case EPERM: case EROFS: return ERROR_ACCESS_DENIED;
    default: return ERROR_INVALID_PARAMETER;
    }
}

/* Windows path to a Linux one: backslashes become slashes. The caller frees the result. */
static char *unix_path(const char *p)
{
    char *s = strdup(p ? p : ""), *c;
    for (c = s; s && *c; c++)
        if (*c == '\\')
            *c = '/';
    return s;
}

/* ------------------------------------------------------------------ user32 (X11) */

#define WM_COPYDATA 0x004A

static pthread_mutex_t x_lock = PTHREAD_MUTEX_INITIALIZER;
static Display *x_dpy;
static Atom a_post, a_net_wm_name, a_utf8, a_wm_state, a_net_wm_state, a_max_v, a_max_h;
static int x_failed;
static XErrorHandler x_prev;

/* Errors of our own connection mark the call failed; others go to the handler that was there (Mono's). */
static int x_error(Display *d, XErrorEvent *e)
{
    if (d == x_dpy) {
        x_failed = 1;
        return 0;
    }
    return x_prev ? x_prev(d, e) : 0;
}

static Display *x_begin(void)
{
    pthread_mutex_lock(&x_lock);
    if (!x_dpy && (x_dpy = XOpenDisplay(NULL)) != NULL) {
        a_post = XInternAtom(x_dpy, "_SWF_PostMessageAtom", False);
        a_net_wm_name = XInternAtom(x_dpy, "_NET_WM_NAME", False);
        a_utf8 = XInternAtom(x_dpy, "UTF8_STRING", False);
        a_wm_state = XInternAtom(x_dpy, "WM_STATE", False);
        a_net_wm_state = XInternAtom(x_dpy, "_NET_WM_STATE", False);
        a_max_v = XInternAtom(x_dpy, "_NET_WM_STATE_MAXIMIZED_VERT", False);
        a_max_h = XInternAtom(x_dpy, "_NET_WM_STATE_MAXIMIZED_HORZ", False);
    }
    if (!x_dpy) {
        pthread_mutex_unlock(&x_lock);
        return NULL;
    }
    x_failed = 0;
    x_prev = XSetErrorHandler(x_error);
    return x_dpy;
}

/* Flushes our requests; 1 when none of them failed. */
static int x_end(void)
{
    int ok;
    XSync(x_dpy, False);
    XSetErrorHandler(x_prev);
    ok = !x_failed;
    pthread_mutex_unlock(&x_lock);
    return ok;
}

/* The window title: _NET_WM_NAME (UTF-8), else WM_NAME. The caller XFree()s it. */
static char *x_title(Display *d, Window w)
{
    Atom type;
    int format;
    unsigned long n, after;
    unsigned char *v = NULL;
    char *name = NULL;
    if (XGetWindowProperty(d, w, a_net_wm_name, 0, 4096, False, a_utf8, &type, &format, &n, &after, &v) == Success
        && v && type == a_utf8)
        return (char *)v;
    if (v)
        XFree(v);
    if (XFetchName(d, w, &name) && name)
        return name;
    return NULL;
}

static int x_matches(Display *d, Window w, const char *cls, const char *title)
{
    int ok = 1;
    if (cls && *cls) {
        XClassHint h = { NULL, NULL };
        ok = XGetClassHint(d, w, &h) && h.res_class && strcasecmp(h.res_class, cls) == 0;
        if (h.res_name)
            XFree(h.res_name);
        if (h.res_class)
            XFree(h.res_class);
    }
    if (ok && title) {
        char *t = x_title(d, w);
        ok = strcasecmp(t ? t : "", title) == 0;
        if (t)
            XFree(t);
    } else if (ok && !cls) {
        char *t = x_title(d, w);
        ok = t != NULL;
        if (t)
            XFree(t);
    }
    return ok;
}

/* The handle the form has in its own process: the single child (client window) of a titled frame. */
static Window x_client_of(Display *d, Window w)
{
    Window root, parent, *kids = NULL, r = w;
    unsigned int n = 0;
    if (XQueryTree(d, w, &root, &parent, &kids, &n) && n == 1)
        r = kids[0];
    if (kids)
        XFree(kids);
    return r;
}

/* Top-level windows (children of the root, and their children when a window manager framed them),
 * topmost first, as Windows searches. */
static Window x_find(Display *d, Window in, const char *cls, const char *title, int depth)
{
    Window root, parent, *kids = NULL, found = 0;
    unsigned int n = 0;
    if (!XQueryTree(d, in, &root, &parent, &kids, &n))
        return 0;
    while (n-- > 0 && !found) {
        char *t;
        if (x_matches(d, kids[n], cls, title)) {
            found = x_client_of(d, kids[n]);
            break;
        }
        t = depth == 0 ? x_title(d, kids[n]) : NULL;
        if (t)
            XFree(t);
        else if (depth == 0)
            found = x_find(d, kids[n], cls, title, 1);
    }
    if (kids)
        XFree(kids);
    return found;
}

/* The window that carries the form's position and visibility: the parent of a client window. */
static Window x_frame_of(Display *d, Window w)
{
    Window root, parent = 0, *kids = NULL;
    unsigned int n = 0;
    if (!XQueryTree(d, w, &root, &parent, &kids, &n))
        return 0;
    if (kids)
        XFree(kids);
    return parent == root ? w : parent;
}

static int x_send(Display *d, Window w, unsigned int msg, long wparam, long lparam)
{
    XEvent ev;
    memset(&ev, 0, sizeof ev);
    ev.xclient.type = ClientMessage;
    ev.xclient.display = d;
    ev.xclient.window = w;
    ev.xclient.message_type = a_post;
    ev.xclient.format = 32;
    ev.xclient.data.l[0] = (long)w;
    ev.xclient.data.l[1] = (long)(int)msg;
    ev.xclient.data.l[2] = wparam;
    ev.xclient.data.l[3] = lparam;
    return XSendEvent(d, w, False, NoEventMask, &ev) != 0;
}

/* Shared ring for WM_COPYDATA (see the top of this file). */
#define CDS_BASE ((void *)0x30000000)
#define CDS_SIZE (8u << 20)
#define CDS_HEAD 64u
#define CDS_RING (CDS_SIZE - CDS_HEAD)
struct copydata { uintptr_t dwData; uint32_t cbData; void *lpData; };
static char *cds_area;

/* Another copy of this library (from another folder) may have mapped the ring already in this process. */
static int cds_mapped_already(const char *name)
{
    char line[512];
    int found = 0;
    FILE *f = fopen("/proc/self/maps", "re");
    while (f && !found && fgets(line, sizeof line, f))
        found = strncmp(line, "30000000-", 9) == 0 && strstr(line, name) != NULL;
    if (f)
        fclose(f);
    return found;
}

__attribute__((constructor)) static void cds_map(void)
{
    char name[64];
    int fd;
    snprintf(name, sizeof name, "/dev/shm/win32-stub-copydata-%u", (unsigned)getuid());
    fd = open(name, O_RDWR | O_CREAT | O_CLOEXEC, 0600);
    if (fd < 0)
        return;
    if (ftruncate(fd, CDS_SIZE) == 0) {
        void *p = mmap(CDS_BASE, CDS_SIZE, PROT_READ | PROT_WRITE, MAP_SHARED | MAP_FIXED_NOREPLACE, fd, 0);
        if (p == CDS_BASE)
            cds_area = p;
        else if (p != MAP_FAILED)
            munmap(p, CDS_SIZE);
        else if (errno == EEXIST && cds_mapped_already(name))
            cds_area = CDS_BASE;
    }
    close(fd);
}

/* Copies a COPYDATASTRUCT and its data into the ring; returns the copy's address, or 0. */
static long cds_copy(const struct copydata *src)
{
    uint64_t need = (sizeof(struct copydata) + (uint64_t)src->cbData + 15) & ~(uint64_t)15, at;
    struct copydata *dst;
    if (!cds_area || need > CDS_RING / 4 || (src->cbData && !src->lpData))
        return 0;
    do
        at = __atomic_fetch_add((uint64_t *)cds_area, need, __ATOMIC_SEQ_CST) % CDS_RING;
    while (at + need > CDS_RING);
    dst = (struct copydata *)(cds_area + CDS_HEAD + at);
    dst->dwData = src->dwData;
    dst->cbData = src->cbData;
    dst->lpData = src->cbData ? (void *)(dst + 1) : NULL;
    if (src->cbData)
        memcpy(dst + 1, src->lpData, src->cbData);
    return (long)(uintptr_t)dst;
}

API int FindWindow(const char *lpClassName, const char *lpWindowName)
{
    Display *d = x_begin();
    Window w;
    if (!d)
        return 0;
    w = x_find(d, DefaultRootWindow(d), lpClassName, lpWindowName, 0);
    x_end();
    return (int)w;
}

typedef struct { int left, top, right, bottom; } RECT;

API BOOL GetWindowRect(int hWnd, RECT *lpRect)
{
    Display *d;
    Window f, child;
    XWindowAttributes a;
    int x = 0, y = 0, ok = 0;
    if (hWnd == 0 || !(d = x_begin())) {
        errno = ERROR_INVALID_WINDOW_HANDLE;
        return 0;
    }
    f = x_frame_of(d, (Window)(unsigned)hWnd);
    if (f && XGetWindowAttributes(d, f, &a) && XTranslateCoordinates(d, f, a.root, 0, 0, &x, &y, &child)) {
        lpRect->left = x;
        lpRect->top = y;
        lpRect->right = x + a.width;
        lpRect->bottom = y + a.height;
        ok = 1;
    }
    ok = x_end() && ok;
    if (!ok)
        errno = ERROR_INVALID_WINDOW_HANDLE;
    return ok;
}

/* wParam and lParam are declared int or IntPtr by the callers: only their low 32 bits are read. */
API BOOL PostMessage(int hWnd, unsigned int Msg, intptr_t wParam, intptr_t lParam)
{
    Display *d;
    int ok;
    if (hWnd == 0 || !(d = x_begin())) {
        errno = ERROR_INVALID_WINDOW_HANDLE;
        return 0;
    }
    ok = x_send(d, (Window)(unsigned)hWnd, Msg, (int32_t)wParam, (int32_t)lParam);
    ok = x_end() && ok;
    if (!ok)
        errno = ERROR_INVALID_WINDOW_HANDLE;
    return ok;
}

/* Delivers like PostMessage and returns 0: no reply can come back (top of this file). */
API intptr_t SendMessage(int hWnd, unsigned int Msg, intptr_t wParam, intptr_t lParam)
{
    Display *d;
    long lp = (int32_t)lParam;
    if (Msg == WM_COPYDATA && lParam && !(lp = cds_copy((const struct copydata *)lParam)))
        return 0;
    if (hWnd == 0 || !(d = x_begin()))
        return 0;
    x_send(d, (Window)(unsigned)hWnd, Msg, (int32_t)wParam, lp);
    x_end();
    return 0;
}

/* Returns nonzero when the window was visible before. */
API int ShowWindow(intptr_t hWnd, int nCmdShow)
{
    Display *d;
    Window f;
    XWindowAttributes a;
    int was = 0;
    if (hWnd == 0 || !(d = x_begin()))
        return 0;
    f = x_frame_of(d, (Window)hWnd);
    if (f && XGetWindowAttributes(d, f, &a)) {
        was = a.map_state != IsUnmapped;
        switch (nCmdShow) {
        case 0: /* SW_HIDE */
            XUnmapWindow(d, f);
            break;
        case 2: case 6: case 7: case 11: /* the minimize commands */
            XIconifyWindow(d, f, XScreenNumberOfScreen(a.screen));
            break;
        case 4: case 8: /* show without activating */
            XMapWindow(d, f);
            break;
        default: /* SW_SHOWNORMAL, SW_SHOW, SW_RESTORE, SW_SHOWMAXIMIZED, SW_SHOWDEFAULT */
            XMapRaised(d, f);
            break;
        }
    }
    x_end();
    return was;
}

API BOOL SetForegroundWindow(intptr_t hWnd)
{
    Display *d;
    Window f;
    XWindowAttributes a;
    int ok = 0;
    if (hWnd == 0 || !(d = x_begin()))
        return 0;
    f = x_frame_of(d, (Window)hWnd);
    if (f && XGetWindowAttributes(d, f, &a)) {
        XRaiseWindow(d, f);
        if (a.map_state == IsViewable)
            XSetInputFocus(d, (Window)hWnd, RevertToParent, CurrentTime);
        ok = 1;
    }
    return x_end() && ok;
}

typedef struct {
    unsigned int length, flags, showCmd;
    int ptMinPosition[2], ptMaxPosition[2];
    RECT rcNormalPosition;
} WINDOWPLACEMENT;

/* showCmd: 2 (minimized) for an iconic window, 3 for a maximized one, else 1 (normal). */
API BOOL GetWindowPlacement(intptr_t hWnd, WINDOWPLACEMENT *lpwndpl)
{
    Display *d;
    Window f;
    Atom type;
    int format, ok, maxv = 0, maxh = 0;
    unsigned long n = 0, after, i;
    unsigned char *v = NULL;
    if (hWnd == 0 || !(d = x_begin())) {
        errno = ERROR_INVALID_WINDOW_HANDLE;
        return 0;
    }
    f = x_frame_of(d, (Window)hWnd);
    if (f) {
        RECT r = { 0, 0, 0, 0 };
        lpwndpl->flags = 0;
        lpwndpl->showCmd = 1;
        if (XGetWindowProperty(d, f, a_wm_state, 0, 2, False, a_wm_state, &type, &format, &n, &after, &v) == Success
            && v && n >= 1 && format == 32 && ((long *)v)[0] == IconicState)
            lpwndpl->showCmd = 2;
        if (v)
            XFree(v);
        v = NULL;
        if (XGetWindowProperty(d, f, a_net_wm_state, 0, 64, False, XA_ATOM, &type, &format, &n, &after, &v) == Success
            && v && format == 32)
            for (i = 0; i < n; i++) {
                maxv |= ((Atom *)v)[i] == a_max_v;
                maxh |= ((Atom *)v)[i] == a_max_h;
            }
        if (v)
            XFree(v);
        if (maxv && maxh && lpwndpl->showCmd == 1)
            lpwndpl->showCmd = 3;
        lpwndpl->ptMinPosition[0] = lpwndpl->ptMinPosition[1] = -1;
        lpwndpl->ptMaxPosition[0] = lpwndpl->ptMaxPosition[1] = -1;
        x_end();
        ok = GetWindowRect((int)hWnd, &r);
        lpwndpl->rcNormalPosition = r;
        return ok;
    }
    x_end();
    errno = ERROR_INVALID_WINDOW_HANDLE;
    return 0;
}

/* SPI_SETSCREENSAVEACTIVE switches the X server's screen saver off (uiParam 0) or back to its
 * default (uiParam nonzero); other actions are not known here and fail. */
API BOOL SystemParametersInfo(unsigned int uiAction, unsigned int uiParam, unsigned int pvParam, unsigned int fWinIni)
{
    Display *d;
    int timeout, interval, blank, expose;
    (void)pvParam;
    (void)fWinIni;
    if (uiAction != 0x0011 || !(d = x_begin())) {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    XGetScreenSaver(d, &timeout, &interval, &blank, &expose);
    XSetScreenSaver(d, uiParam ? -1 : 0, interval, blank, expose);
    return x_end();
}

/* ------------------------------------------------------------------ kernel32: INI files */

/* Reads the whole file under a shared lock; NULL when it cannot be opened. */
static char *ini_load(const char *file, size_t *len)
{
    char *path = unix_path(file), *buf = NULL;
    int fd = open(path, O_RDONLY | O_CLOEXEC);
    struct stat st;
    free(path);
    *len = 0;
    if (fd < 0)
        return NULL;
    flock(fd, LOCK_SH);
    if (fstat(fd, &st) == 0 && (buf = malloc((size_t)st.st_size + 1)) != NULL) {
        ssize_t r;
        while ((r = read(fd, buf + *len, (size_t)st.st_size - *len)) > 0)
            *len += (size_t)r;
        buf[*len] = 0;
    }
    close(fd);
    return buf;
}

/* One line of an INI file, split by Windows' rules (names and values trimmed of blanks). */
struct line {
    const char *start, *next;  /* the line and the one after it */
    const char *name, *value;  /* section or key name; value (NULL: the line has no '=') */
    size_t nlen, vlen;
    int section;               /* 1: a [section] header */
};

static int blank(char c)
{
    return c == ' ' || c == '\t' || c == '\r' || c == '\v' || c == '\f';
}

/* Parses the line at p; returns 0 at the end of the text. */
static int ini_line(const char *p, const char *end, struct line *l)
{
    const char *e, *q;
    if (p >= end)
        return 0;
    memset(l, 0, sizeof *l);
    l->start = p;
    e = memchr(p, '\n', (size_t)(end - p));
    l->next = e ? e + 1 : end;
    e = e ? e : end;
    if (p + 3 <= e && (unsigned char)p[0] == 0xEF && (unsigned char)p[1] == 0xBB && (unsigned char)p[2] == 0xBF)
        p += 3; /* UTF-8 byte order mark */
    while (p < e && blank(*p))
        p++;
    while (e > p && blank(e[-1]))
        e--;
    if (p < e && *p == '[' && (q = memrchr(p, ']', (size_t)(e - p))) != NULL) {
        l->section = 1;
        e = q;
        p++;
        while (p < e && blank(*p))
            p++;
        while (e > p && blank(e[-1]))
            e--;
        l->name = p;
        l->nlen = (size_t)(e - p);
        return 1;
    }
    l->name = p;
    q = memchr(p, '=', (size_t)(e - p));
    if (q) {
        const char *v = q + 1;
        while (q > p && blank(q[-1]))
            q--;
        while (v < e && blank(*v))
            v++;
        l->value = v;
        l->vlen = (size_t)(e - v);
        e = q;
    }
    l->nlen = (size_t)(e - p);
    return 1;
}

static int same(const char *a, size_t alen, const char *b)
{
    return b && alen == strlen(b) && strncasecmp(a, b, alen) == 0;
}

/* Finds the first [section]; *body is set to its first line, *after to the line after its last one. */
static int ini_section(const char *text, const char *end, const char *app, const char **body, const char **after)
{
    struct line l;
    const char *p = text;
    int in = 0;
    while (ini_line(p, end, &l)) {
        if (l.section) {
            if (in) {
                *after = l.start;
                return 1;
            }
            if (same(l.name, l.nlen, app)) {
                in = 1;
                *body = l.next;
            }
        }
        p = l.next;
    }
    *after = end;
    return in;
}

/* A double-NUL-terminated list as Windows fills it: a list that does not fit is cut, ends with two
 * NULs and the count is nSize - 2. */
struct list { char *buf; unsigned int size, used; int full; };

static void list_add(struct list *s, const char *name, size_t n)
{
    unsigned int room;
    if (s->full || s->size < 2)
        return;
    room = s->size - 1 - s->used;
    if (n + 1 < room) {
        memcpy(s->buf + s->used, name, n);
        s->buf[s->used + n] = 0;
        s->used += (unsigned int)n + 1;
        return;
    }
    memcpy(s->buf + s->used, name, room - 1);
    s->buf[s->size - 2] = 0;
    s->buf[s->size - 1] = 0;
    s->full = 1;
}

static unsigned int list_end(struct list *s)
{
    if (s->size == 0)
        return 0;
    if (s->size == 1) {
        s->buf[0] = 0;
        return 0;
    }
    if (s->full)
        return s->size - 2;
    s->buf[s->used] = 0;
    return s->used;
}

static unsigned int ini_section_names(const char *text, size_t len, char *buf, unsigned int size)
{
    struct list s = { buf, size, 0, 0 };
    struct line l;
    const char *p = text;
    while (text && ini_line(p, text + len, &l)) {
        if (l.section && l.nlen)
            list_add(&s, l.name, l.nlen);
        p = l.next;
    }
    return list_end(&s);
}

/* Copies a value, without the quotes around it, cut to size - 1 characters; returns its length. */
static unsigned int copy_value(char *buf, unsigned int size, const char *v, size_t n)
{
    if (n >= 2 && (v[0] == '"' || v[0] == '\'') && v[n - 1] == v[0]) {
        v++;
        n -= 2;
    }
    if (n > size - 1)
        n = size - 1;
    memcpy(buf, v, n);
    buf[n] = 0;
    return (unsigned int)n;
}

/* Characters (UTF-16 units, as Windows counts them) in the first n bytes of UTF-8 text. */
static unsigned int chars(const char *s, unsigned int n)
{
    unsigned int i, c = 0;
    for (i = 0; i < n; i++)
        c += ((unsigned char)s[i] & 0xC0) != 0x80 ? 1 + ((unsigned char)s[i] >= 0xF0) : 0;
    return c;
}

/* NULL lpAppName: the section names; NULL lpKeyName: the key names of the section; else the value,
 * or lpDefault (trailing blanks dropped) when the key or file is missing. Returns characters copied. */
API unsigned int GetPrivateProfileString(const char *lpAppName, const char *lpKeyName, const char *lpDefault,
                                         char *lpReturnedString, unsigned int nSize, const char *lpFileName)
{
    size_t len, dlen = lpDefault ? strlen(lpDefault) : 0;
    char *text;
    const char *body, *after;
    unsigned int r;
    struct line l;
    if (!lpReturnedString || nSize == 0)
        return 0;
    while (dlen && lpDefault[dlen - 1] == ' ')
        dlen--;
    text = ini_load(lpFileName, &len);
    if (!text) {
        if (dlen > nSize - 1)
            dlen = nSize - 1;
        memcpy(lpReturnedString, lpDefault ? lpDefault : "", dlen);
        lpReturnedString[dlen] = 0;
        errno = ERROR_FILE_NOT_FOUND;
        return chars(lpReturnedString, (unsigned int)dlen);
    }
    if (!lpAppName) {
        r = ini_section_names(text, len, lpReturnedString, nSize);
    } else if (!ini_section(text, text + len, lpAppName, &body, &after)) {
        r = copy_value(lpReturnedString, nSize, lpDefault ? lpDefault : "", dlen);
        errno = ERROR_FILE_NOT_FOUND;
    } else if (!lpKeyName) {
        struct list s = { lpReturnedString, nSize, 0, 0 };
        for (; ini_line(body, after, &l); body = l.next)
            if (!l.section && l.nlen && l.name[0] != ';')
                list_add(&s, l.name, l.nlen);
        r = list_end(&s);
        if (!lpReturnedString[0])
            r = copy_value(lpReturnedString, nSize, lpDefault ? lpDefault : "", dlen);
    } else {
        int found = 0;
        for (; ini_line(body, after, &l); body = l.next)
            if (!l.section && same(l.name, l.nlen, lpKeyName)) {
                found = l.value != NULL;
                break;
            }
        if (found) {
            r = copy_value(lpReturnedString, nSize, l.value, l.vlen);
            errno = 0;
        } else {
            r = copy_value(lpReturnedString, nSize, lpDefault ? lpDefault : "", dlen);
            errno = ERROR_FILE_NOT_FOUND;
        }
    }
    free(text);
    return chars(lpReturnedString, r);
}

/* The engine's ANSI import; the same as GetPrivateProfileString(NULL, ...) with a byte buffer. */
API unsigned int GetPrivateProfileSectionNamesA(char *lpszReturnBuffer, unsigned int nSize, const char *lpFileName)
{
    size_t len;
    char *text;
    unsigned int r;
    if (!lpszReturnBuffer || nSize == 0)
        return 0;
    text = ini_load(lpFileName, &len);
    r = ini_section_names(text, len, lpszReturnBuffer, nSize);
    free(text);
    return r;
}

struct out { char *buf; size_t len, cap; int err; };

static void put(struct out *o, const char *s, size_t n)
{
    char *b;
    if (o->err)
        return;
    if (o->len + n + 1 > o->cap) {
        if (!(b = realloc(o->buf, (o->len + n + 1) * 2))) {
            o->err = ENOMEM;
            return;
        }
        o->buf = b;
        o->cap = (o->len + n + 1) * 2;
    }
    memcpy(o->buf + o->len, s, n);
    o->len += n;
}

static void put_kv(struct out *o, const char *key, size_t klen, const char *val, const char *eol)
{
    put(o, key, klen);
    put(o, "=", 1);
    put(o, val, strlen(val));
    put(o, eol, strlen(eol));
}

/* Sets lpKeyName=lpString in [lpAppName], creating the file and section; a NULL lpString deletes the key,
 * a NULL lpKeyName the whole section. The file is rewritten under an exclusive lock. */
API BOOL WritePrivateProfileString(const char *lpAppName, const char *lpKeyName, const char *lpString,
                                   const char *lpFileName)
{
    char *path, *text = NULL;
    const char *end, *body = NULL, *after = NULL, *p, *eol = "\r\n";
    struct out o = { NULL, 0, 0, 0 };
    struct line l;
    struct stat st;
    size_t len = 0;
    ssize_t r;
    int fd, ok = 0, e = 0;
    if (!lpAppName || !lpFileName) {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    path = unix_path(lpFileName);
    fd = open(path, O_RDWR | O_CREAT | O_CLOEXEC, 0666);
    free(path);
    if (fd < 0) {
        errno = win_error(errno);
        return 0;
    }
    flock(fd, LOCK_EX);
    if (fstat(fd, &st) != 0 || !(text = malloc((size_t)st.st_size + 1)))
        goto done;
    while ((r = read(fd, text + len, (size_t)st.st_size - len)) > 0)
        len += (size_t)r;
    end = text + len;
    if ((p = memchr(text, '\n', len)) != NULL && (p == text || p[-1] != '\r'))
        eol = "\n";
    if (!ini_section(text, end, lpAppName, &body, &after)) {
        if (!lpKeyName || !lpString) {
            ok = 1;
            goto done;
        }
        put(&o, text, len);
        if (len && text[len - 1] != '\n')
            put(&o, eol, strlen(eol));
        put(&o, "[", 1);
        put(&o, lpAppName, strlen(lpAppName));
        put(&o, "]", 1);
        put(&o, eol, strlen(eol));
        put_kv(&o, lpKeyName, strlen(lpKeyName), lpString, eol);
    } else if (!lpKeyName) {
        for (p = text; ini_line(p, end, &l) && l.next != body; p = l.next)
            ;
        put(&o, text, (size_t)(l.start - text));
        put(&o, after, (size_t)(end - after));
    } else {
        const char *last = body, *hit = NULL;
        for (p = body; ini_line(p, after, &l); p = l.next) {
            if (!l.section && same(l.name, l.nlen, lpKeyName)) {
                hit = l.start;
                break;
            }
            if (l.nlen || l.value)
                last = l.next;
        }
        if (hit) {
            put(&o, text, (size_t)(hit - text));
            if (lpString)
                put_kv(&o, l.name, l.nlen, lpString, eol);
            put(&o, l.next, (size_t)(end - l.next));
        } else if (!lpString) {
            ok = 1;
            goto done;
        } else {
            put(&o, text, (size_t)(last - text));
            if (last > text && last[-1] != '\n')
                put(&o, eol, strlen(eol));
            put_kv(&o, lpKeyName, strlen(lpKeyName), lpString, eol);
            put(&o, last, (size_t)(end - last));
        }
    }
    if (o.err) {
        errno = o.err;
        goto done;
    }
    ok = pwrite(fd, o.buf ? o.buf : "", o.len, 0) == (ssize_t)o.len && ftruncate(fd, (off_t)o.len) == 0;
done:
    if (!ok)
        e = errno;
    free(text);
    free(o.buf);
    close(fd);
    errno = ok ? 0 : win_error(e);
    return ok;
}

/* ------------------------------------------------------------------ kernel32: system */

API BOOL GetDiskFreeSpaceEx(const char *lpDirectoryName, uint64_t *lpFreeBytesAvailable,
                            uint64_t *lpTotalNumberOfBytes, uint64_t *lpTotalNumberOfFreeBytes)
{
    char *path = unix_path(lpDirectoryName && *lpDirectoryName ? lpDirectoryName : ".");
    struct statvfs v;
    int ok = statvfs(path, &v) == 0, e = errno;
    free(path);
    if (!ok) {
        errno = win_error(e);
        return 0;
    }
    if (lpFreeBytesAvailable)
        *lpFreeBytesAvailable = (uint64_t)v.f_bavail * v.f_frsize;
    if (lpTotalNumberOfBytes)
        *lpTotalNumberOfBytes = (uint64_t)v.f_blocks * v.f_frsize;
    if (lpTotalNumberOfFreeBytes)
        *lpTotalNumberOfFreeBytes = (uint64_t)v.f_bfree * v.f_frsize;
    return 1;
}

/* QueryPerformanceCounter here would be clock_gettime(CLOCK_MONOTONIC) in nanoseconds. */
API BOOL QueryPerformanceFrequency(int64_t *lpFrequency)
{
    *lpFrequency = 1000000000;
    return 1;
}

/* OSVERSIONINFO(EX), ANSI or Unicode by its size: the kernel's release numbers, platform NT. */
API BOOL GetVersionEx(unsigned int *osvi)
{
    struct utsname u;
    unsigned int size = osvi[0], major = 0, minor = 0, build = 0;
    if (size < 20) {
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    if (uname(&u) == 0)
        sscanf(u.release, "%u.%u.%u", &major, &minor, &build);
    memset((char *)osvi + 4, 0, size - 4);
    osvi[1] = major;
    osvi[2] = minor;
    osvi[3] = build;
    osvi[4] = 2; /* VER_PLATFORM_WIN32_NT */
    if (size == 156 || size == 284)
        ((unsigned char *)osvi)[size - 2] = 1; /* wProductType VER_NT_WORKSTATION */
    return 1;
}

/* The root file system is the only drive and stands as C:. */
API unsigned int GetLogicalDrives(void)
{
    return 1u << 2;
}

/* DRIVE_NO_ROOT_DIR 1, DRIVE_FIXED 3, DRIVE_REMOTE 4, DRIVE_CDROM 5, DRIVE_RAMDISK 6, from the file
 * system type; a drive letter other than C: (GetLogicalDrives) has no root here. */
API unsigned int GetDriveType(const char *lpRootPathName)
{
    struct statfs f;
    char *path;
    int ok;
    if (lpRootPathName && isalpha((unsigned char)lpRootPathName[0]) && lpRootPathName[1] == ':')
        return toupper((unsigned char)lpRootPathName[0]) == 'C' ? 3 : 1;
    path = unix_path(lpRootPathName ? lpRootPathName : ".");
    ok = statfs(path, &f) == 0;
    free(path);
    if (!ok)
        return 1;
    switch ((unsigned long)f.f_type) {
    case 0x9660: case 0x15013346: return 5;              /* iso9660, udf */
    case 0x01021994: case 0x858458f6: return 6;          /* tmpfs, ramfs */
    case 0x6969: case 0x517B: case 0xFF534D42: case 0xFE534D42: return 4; /* nfs, smb, cifs, smb2 */
    default: return 3;
    }
}

/* No volumes or DOS devices exist here: these fail as Windows does for a missing volume. */
API BOOL DefineDosDevice(int dwFlags, const char *lpDeviceName, const char *lpTargetPath)
{
    (void)dwFlags;
    (void)lpDeviceName;
    (void)lpTargetPath;
    errno = ERROR_FILE_NOT_FOUND;
    return 0;
}

API BOOL GetVolumeNameForVolumeMountPoint(const char *lpszVolumeMountPoint, char *lpszVolumeName, int cchBufferLength)
{
    (void)lpszVolumeMountPoint;
    if (lpszVolumeName && cchBufferLength > 0)
        lpszVolumeName[0] = 0;
    errno = ERROR_FILE_NOT_FOUND;
    return 0;
}

API BOOL SetVolumeMountPoint(const char *lpszVolumeMountPoint, const char *lpszVolumeName)
{
    (void)lpszVolumeMountPoint;
    (void)lpszVolumeName;
    errno = ERROR_FILE_NOT_FOUND;
    return 0;
}

API BOOL DeleteVolumeMountPoint(const char *lpszVolumeMountPoint)
{
    char *path = unix_path(lpszVolumeMountPoint);
    struct stat st;
    int exists = stat(path, &st) == 0;
    free(path);
    errno = exists ? ERROR_NOT_A_REPARSE_POINT : ERROR_PATH_NOT_FOUND;
    return 0;
}

/* SYSTEM_POWER_STATUS from /sys/class/power_supply: AC online when a mains supply is online or
 * there is none; battery percentage and flags from the first battery (128 = no battery). */
typedef struct {
    unsigned char ACLineStatus, BatteryFlag, BatteryLifePercent, SystemStatusFlag;
    unsigned int BatteryLifeTime, BatteryFullLifeTime;
} SYSTEM_POWER_STATUS;

static int read_sys(const char *dir, const char *name, char *buf, size_t n)
{
    char path[512];
    FILE *f;
    int ok;
    snprintf(path, sizeof path, "/sys/class/power_supply/%s/%s", dir, name);
    if (!(f = fopen(path, "re")))
        return 0;
    ok = fgets(buf, (int)n, f) != NULL;
    fclose(f);
    buf[strcspn(buf, "\n")] = 0;
    return ok;
}

API BOOL GetSystemPowerStatus(SYSTEM_POWER_STATUS *s)
{
    DIR *dir = opendir("/sys/class/power_supply");
    struct dirent *de;
    char type[32], val[32];
    int mains = 0, online = 0, battery = 0, percent = 255, charging = 0;
    while (dir && (de = readdir(dir)) != NULL) {
        if (de->d_name[0] == '.' || !read_sys(de->d_name, "type", type, sizeof type))
            continue;
        if (strcmp(type, "Mains") == 0) {
            mains = 1;
            online |= read_sys(de->d_name, "online", val, sizeof val) && atoi(val) == 1;
        } else if (strcmp(type, "Battery") == 0 && !battery) {
            battery = 1;
            if (read_sys(de->d_name, "capacity", val, sizeof val))
                percent = atoi(val);
            charging = read_sys(de->d_name, "status", val, sizeof val) && strcmp(val, "Charging") == 0;
        }
    }
    if (dir)
        closedir(dir);
    s->ACLineStatus = (unsigned char)(mains ? online : 1);
    s->BatteryLifePercent = (unsigned char)percent;
    if (!battery)
        s->BatteryFlag = 128;
    else
        s->BatteryFlag = (unsigned char)((percent == 255 ? 255 : percent > 66 ? 1 : percent < 5 ? 4 : percent < 33 ? 2 : 0)
                                         | (charging && percent != 255 ? 8 : 0));
    s->SystemStatusFlag = 0;
    s->BatteryLifeTime = s->BatteryFullLifeTime = 0xFFFFFFFFu;
    return 1;
}

/* Nothing here would put the machine to sleep for this program: the state is only kept per thread
 * and the previous one returned, as Windows does. */
API unsigned int SetThreadExecutionState(unsigned int esFlags)
{
    static __thread unsigned int state = 0x80000000u; /* ES_CONTINUOUS */
    unsigned int prev = state;
    if (esFlags & 0x80000000u)
        state = esFlags;
    return prev;
}

/* ------------------------------------------------------------------ shell32 */

/* Opens a program: a .exe with mono (as Mono's Process.Start does), another executable file directly,
 * in lpDirectory; does not wait. Returns 42 (> 32, success) or a Windows SE_ERR_ code. */
API intptr_t ShellExecute(intptr_t hwnd, const char *lpOperation, const char *lpFile, const char *lpParameters,
                          const char *lpDirectory, int nShowCmd)
{
    extern char **environ;
    char *file = unix_path(lpFile), *dir = unix_path(lpDirectory && *lpDirectory ? lpDirectory : ".");
    char *full = NULL;
    const char *cmd = NULL;
    size_t n = strlen(file);
    struct stat st;
    intptr_t r = 42;
    pid_t pid;
    (void)hwnd;
    (void)nShowCmd;
    if (lpOperation && *lpOperation && strcasecmp(lpOperation, "open") && strcasecmp(lpOperation, "runas"))
        r = 31; /* SE_ERR_NOASSOC */
    else if (stat(dir, &st) != 0)
        r = 3; /* SE_ERR_PNF */
    else if (file[0] != '/' && asprintf(&full, "%s/%s", dir, file) < 0)
        r = 8; /* SE_ERR_OOM */
    else if (stat(full ? full : file, &st) != 0)
        r = 2; /* SE_ERR_FNF */
    else if (n > 4 && strcasecmp(file + n - 4, ".exe") == 0)
        cmd = "(set -f; cd \"$2\" && exec mono \"$0\" $1) &";
    else if (access(full ? full : file, X_OK) == 0)
        cmd = "(set -f; cd \"$2\" && exec \"$0\" $1) &";
    else
        r = 31;
    if (r == 42) {
        char *argv[] = { "sh", "-c", (char *)cmd, full ? full : file, (char *)(lpParameters ? lpParameters : ""), dir, NULL };
        if (posix_spawn(&pid, "/bin/sh", NULL, NULL, argv, environ) == 0)
            waitpid(pid, NULL, 0);
        else
            r = 8;
    }
    free(full);
    free(file);
    free(dir);
    return r;
}
