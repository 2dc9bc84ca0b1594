/* Stand-in for Windows user32.dll over Xlib: the few functions JRunner P/Invokes.
   Window handles are X window ids; every call fails softly (returns 0) without a display
   or on a vanished window. */
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>
#include <X11/extensions/XRes.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>

typedef unsigned long W;
typedef struct { int x, y; } POINT;
typedef struct { int left, top, right, bottom; } RECT;

static Display *d;
static pthread_mutex_t mu = PTHREAD_MUTEX_INITIALIZER;
static XErrorHandler prev;

/* Errors on our connection (BadWindow from a window that went away...) are ignored. */
static int quiet(Display *x, XErrorEvent *e) { return x == d || !prev ? 0 : prev(x, e); }

/* Locks and returns the display, opened once; on NULL the lock is not held. */
static Display *lock(void) {
    static int tried;
    pthread_mutex_lock(&mu);
    if (!tried) {
        tried = 1;
        XInitThreads();
        if ((d = XOpenDisplay(NULL))) prev = XSetErrorHandler(quiet);
    }
    if (!d) pthread_mutex_unlock(&mu);
    return d;
}
#define UNLOCK pthread_mutex_unlock(&mu)
#define ROOT DefaultRootWindow(d)

/* Parent of w (the root's is 0); -1 when w does not exist. */
static long parent(W w) {
    Window r, p, *c;
    unsigned n;
    if (!XQueryTree(d, w, &r, &p, &c, &n)) return -1;
    if (c) XFree(c);
    return p;
}

/* Property of w (free with XFree), NULL if absent. */
static unsigned char *prop(W w, const char *name, Atom *type, unsigned long *n) {
    unsigned char *v = NULL;
    int f;
    unsigned long after;
    if (XGetWindowProperty(d, w, XInternAtom(d, name, False), 0, 65536, False, AnyPropertyType,
                           type, &f, n, &after, &v) != Success || !v) return NULL;
    if (*type == None) { XFree(v); return NULL; }
    return v;
}

/* Copies n bytes of s (UTF-8, or Latin-1 when !utf8) into buf as UTF-16, NUL-terminated,
   at most max units in all; returns the units written before the NUL. */
static int put(uint16_t *buf, int max, const unsigned char *s, unsigned long n, int utf8) {
    int k = 0;
    unsigned long i = 0;
    while (s && i < n && s[i]) {
        uint32_t c = s[i++];
        if (utf8 && c >= 0xC0) {
            int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : 1;
            c &= 0x3F >> more;
            while (more-- && i < n && (s[i] & 0xC0) == 0x80) c = c << 6 | (s[i++] & 0x3F);
        }
        if (c > 0xFFFF) {
            if (k + 3 > max) break;
            c -= 0x10000;
            buf[k++] = 0xD800 | c >> 10;
            c = 0xDC00 | (c & 0x3FF);
        }
        if (k + 2 > max) break;
        buf[k++] = c;
    }
    buf[k] = 0;
    return k;
}

/* Appends the children of w (and, when deep, their descendants after each) to *v. */
static void walk(W w, int deep, W **v, size_t *n, size_t *cap) {
    Window r, p, *c;
    unsigned m, i;
    if (!XQueryTree(d, w, &r, &p, &c, &m)) return;
    for (i = 0; i < m; i++) {
        if (*n == *cap) {
            size_t k = *cap * 2 + 64;
            W *t = realloc(*v, k * sizeof **v);
            if (!t) break;
            *v = t, *cap = k;
        }
        (*v)[(*n)++] = c[i];
        if (deep) walk(c[i], 1, v, n, cap);
    }
    if (c) XFree(c);
}

/* parent 0: the top-level windows; else all descendants, depth-first, bottom to top. */
int EnumChildWindows(W parent, int (*proc)(W, intptr_t), intptr_t lParam) {
    W *v = NULL;
    size_t n = 0, cap = 0, i;
    if (!proc || !lock()) return 0;
    walk(parent ? parent : ROOT, parent != 0, &v, &n, &cap);
    UNLOCK; /* the callback may call us again */
    for (i = 0; i < n && proc(v[i], lParam); i++) ;
    free(v);
    return 1;
}

unsigned long GetParent(W w) {
    long p;
    if (!w || !lock()) return 0;
    p = parent(w);
    UNLOCK;
    return p == -1 || (W)p == ROOT ? 0 : p;
}

/* X has no control ids. */
int GetDlgCtrlID(W w) { return 0; }

/* WM_CLASS is "res_name\0res_class\0"; the class part is returned, else the name part.
   OpenJDK sets both to the main class name with '.' made '-' (frames and dialogs alike):
   "awt-MainFrame" for awt.MainFrame. */
int GetClassNameW(W w, uint16_t *buf, int max) {
    Atom t;
    unsigned long n = 0, i = 0;
    unsigned char *v;
    int k;
    if (!buf || max < 1) return 0;
    *buf = 0;
    if (!w || !lock()) return 0;
    if ((v = prop(w, "WM_CLASS", &t, &n))) {
        while (i < n && v[i]) i++;
        i = i + 1 < n && v[i + 1] ? i + 1 : 0;
    }
    k = put(buf, max, v ? v + i : NULL, n - i, 1);
    if (v) XFree(v);
    UNLOCK;
    return k;
}

/* _NET_WM_NAME (UTF-8), else WM_NAME (Latin-1 if typed STRING, else taken as UTF-8). */
int GetWindowTextW(W w, uint16_t *buf, int max) {
    Atom t;
    unsigned long n = 0;
    unsigned char *v;
    int k;
    if (!buf || max < 1) return 0;
    *buf = 0;
    if (!w || !lock()) return 0;
    if (!(v = prop(w, "_NET_WM_NAME", &t, &n))) v = prop(w, "WM_NAME", &t, &n);
    k = put(buf, max, v, n, v && t != XA_STRING);
    if (v) XFree(v);
    UNLOCK;
    return k;
}

/* _NET_WM_PID of w or its nearest ancestor, else the X-Resource pid of w's client.
   The pid also stands in for the thread id. */
uint32_t GetWindowThreadProcessId(W w, uint32_t *pid) {
    uint32_t r = 0;
    long p = w;
    Atom t;
    unsigned long n;
    unsigned char *v;
    if (pid) *pid = 0;
    if (!w || !lock()) return 0;
    for (; p > 0 && !r; p = parent(p))
        if ((v = prop(p, "_NET_WM_PID", &t, &n))) {
            if (t == XA_CARDINAL && n) r = *(unsigned long *)v;
            XFree(v);
        }
    if (!r) {
        XResClientIdSpec s = { w, XRES_CLIENT_ID_PID_MASK };
        XResClientIdValue *ids;
        long m, i;
        int ev, er;
        if (XResQueryExtension(d, &ev, &er) &&
            XResQueryClientIds(d, 1, &s, &m, &ids) == Success) {
            for (i = 0; i < m && !r; i++) {
                pid_t q = XResGetClientPid(&ids[i]);
                if (q > 0) r = q;
            }
            XResClientIdsDestroy(m, ids);
        }
    }
    UNLOCK;
    if (pid) *pid = r;
    return r;
}

/* WM_CLOSE (0x10) only: WM_DELETE_WINDOW to w or the nearest ancestor taking it. */
int PostMessageW(W w, uint32_t msg, intptr_t wParam, intptr_t lParam) {
    Atom del, *a;
    int i, n, ok = 0;
    long p;
    XEvent e = { 0 };
    if (msg != 0x10 || !w || !lock()) return 0;
    del = XInternAtom(d, "WM_DELETE_WINDOW", False);
    for (p = w; p > 0 && !ok; p = parent(p))
        if (XGetWMProtocols(d, p, &a, &n)) {
            for (i = 0; i < n; i++) ok |= a[i] == del;
            XFree(a);
            if (ok) w = p;
        }
    if (p != -1 || ok) {
        e.xclient.type = ClientMessage;
        e.xclient.window = w;
        e.xclient.message_type = XInternAtom(d, "WM_PROTOCOLS", False);
        e.xclient.format = 32;
        e.xclient.data.l[0] = del;
        e.xclient.data.l[1] = CurrentTime;
        ok = XSendEvent(d, w, False, NoEventMask, &e) != 0;
        XFlush(d);
    }
    UNLOCK;
    return ok;
}

int GetCursorPos(POINT *pt) {
    Window r = 0, c;
    int x, y, ok;
    unsigned m;
    if (!pt || !lock()) return 0;
    ok = XQueryPointer(d, ROOT, &r, &c, &pt->x, &pt->y, &x, &y, &m) || r;
    UNLOCK;
    return ok;
}

/* The deepest mapped window at (x, y): the server picks the topmost child containing it. */
unsigned long WindowFromPoint(int x, int y) {
    Window w, c;
    int cx, cy;
    if (!lock()) return 0;
    for (w = ROOT; XTranslateCoordinates(d, ROOT, w, x, y, &cx, &cy, &c) && c; w = c) ;
    if (w == ROOT) w = 0;
    UNLOCK;
    return w;
}

/* Maps *pt from window a to window b (0 = the root). */
static int map(W a, W b, POINT *pt) {
    Window c;
    int ok;
    if (!pt || !lock()) return 0;
    ok = XTranslateCoordinates(d, a ? a : ROOT, b ? b : ROOT, pt->x, pt->y, &pt->x, &pt->y, &c);
    UNLOCK;
    return ok;
}
int ClientToScreen(W w, POINT *pt) { return w && map(w, 0, pt); }
int ScreenToClient(W w, POINT *pt) { return w && map(0, w, pt); }

/* The outer rectangle (border included) in screen coordinates. */
int GetWindowRect(W w, RECT *rc) {
    Window r, c;
    int x, y, ok;
    unsigned ww, h, b, dep;
    if (!w || !rc || !lock()) return 0;
    ok = XGetGeometry(d, w, &r, &x, &y, &ww, &h, &b, &dep) &&
         XTranslateCoordinates(d, w, r, 0, 0, &x, &y, &c);
    if (ok) {
        rc->left = x - b, rc->top = y - b;
        rc->right = x + ww + b, rc->bottom = y + h + b;
    }
    UNLOCK;
    return ok;
}

/* Mono's Windows Forms keeps the mouse while a button is down. */
unsigned long SetCapture(W w) { return 0; }
int ReleaseCapture(void) { return 1; }
