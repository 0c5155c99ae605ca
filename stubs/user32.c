/* Stand-in for Windows' user32.dll (built as libuser32.so, link with -lX11).
 * Covers the calls of src/Form1.cs: RegisterWindowMessage, PostMessageA, SetParent, MoveWindow,
 * SetWindowLongA, and FindWindowA (Mono's Process.MainWindowHandle is always 0, so a program finds
 * another's window by its title). Windows are X windows of $DISPLAY as Mono's Windows Forms makes them:
 * a handle (HWND) is a control's X client window, and its frame is the client's X parent (for a form,
 * the titled top-level window). Messages go to the handle, SetParent/MoveWindow/showing to the frame.
 * A posted message is delivered as Mono's XplatUIX11 posts its own: a ClientMessage of type
 * "_SWF_PostMessageAtom" with l[0] = hwnd, l[1] = message, l[2] = wParam, l[3] = lParam.
 * HWND_BROADCAST (0xFFFF) sends it to every window of the display, each with its own id in l[0]. */
#include <X11/Xlib.h>
#include <stdint.h>
#include <string.h>

#define HWND_BROADCAST 0xFFFF
#define GWL_STYLE (-16)
#define WS_VISIBLE 0x10000000L

/* Same name, same id, in every process: 0xC000 + a hash of the name (case-insensitive) into 0x3FFF. */
uint32_t RegisterWindowMessage(const char *name)
{
    uint32_t h = 2166136261u;
    if (!name || !*name) return 0;
    for (; *name; name++) {
        unsigned char c = (unsigned char)*name;
        if (c >= 'A' && c <= 'Z') c += 32;
        h = (h ^ c) * 16777619u;
    }
    return 0xC000 + (h ^ (h >> 14)) % 0x3FFF;
}

/* X errors (a window gone meanwhile, a bad handle) are counted, not fatal. */
static int x_errors;
static int count_error(Display *d, XErrorEvent *e) { (void)d; (void)e; x_errors++; return 0; }
static XErrorHandler old_handler;

static Display *open_display(void)
{
    Display *d = XOpenDisplay(NULL);
    if (d) { x_errors = 0; old_handler = XSetErrorHandler(count_error); }
    return d;
}

static int close_display(Display *d) /* 1 when no X error happened */
{
    int ok;
    XSync(d, False);
    ok = x_errors == 0;
    XSetErrorHandler(old_handler);
    XCloseDisplay(d);
    return ok;
}

static void post(Display *d, Window w, Atom type, uint32_t msg, int64_t wp, int64_t lp)
{
    XEvent ev;
    memset(&ev, 0, sizeof ev);
    ev.xclient.type = ClientMessage;
    ev.xclient.window = w;
    ev.xclient.message_type = type;
    ev.xclient.format = 32;
    ev.xclient.data.l[0] = (long)w;
    ev.xclient.data.l[1] = (long)msg;
    ev.xclient.data.l[2] = (long)wp;
    ev.xclient.data.l[3] = (long)lp;
    XSendEvent(d, w, False, NoEventMask, &ev);
}

static void post_all(Display *d, Window w, Atom type, uint32_t msg, int64_t wp, int64_t lp)
{
    Window root, parent, *kids = NULL;
    unsigned int i, n = 0;
    post(d, w, type, msg, wp, lp);
    if (XQueryTree(d, w, &root, &parent, &kids, &n)) {
        for (i = 0; i < n; i++) post_all(d, kids[i], type, msg, wp, lp);
        if (kids) XFree(kids);
    }
}

int32_t PostMessageA(intptr_t hwnd, uint32_t msg, int64_t wParam, int64_t lParam)
{
    Display *d = open_display();
    Atom type;
    if (!d) return 0;
    type = XInternAtom(d, "_SWF_PostMessageAtom", False);
    if (hwnd == HWND_BROADCAST) {
        Window root = DefaultRootWindow(d);
        Window r, p, *kids = NULL;
        unsigned int i, n = 0;
        if (XQueryTree(d, root, &r, &p, &kids, &n)) { /* the root itself is no program's window */
            for (i = 0; i < n; i++) post_all(d, kids[i], type, msg, wParam, lParam);
            if (kids) XFree(kids);
        }
        close_display(d);
        return 1;
    }
    if (!hwnd) { XCloseDisplay(d); return 0; }
    post(d, (Window)hwnd, type, msg, wParam, lParam);
    return close_display(d);
}

/* The frame of a handle: its X parent, or itself when that is the root. */
static Window frame_of(Display *d, Window w)
{
    Window r = 0, p = 0, *kids = NULL;
    unsigned int n;
    if (!XQueryTree(d, w, &r, &p, &kids, &n)) return w;
    if (kids) XFree(kids);
    return p && p != r ? p : w;
}

/* Moves the child's frame into the parent handle; returns the previous parent, 0 on failure. */
intptr_t SetParent(intptr_t child, intptr_t parent)
{
    Display *d = open_display();
    Window f, r, p = 0, *kids = NULL;
    unsigned int n;
    if (!d) return 0;
    f = frame_of(d, (Window)child);
    if (XQueryTree(d, f, &r, &p, &kids, &n) && kids) XFree(kids);
    XReparentWindow(d, f, parent ? (Window)parent : DefaultRootWindow(d), 0, 0);
    return close_display(d) ? (intptr_t)p : 0;
}

int32_t MoveWindow(intptr_t hwnd, int32_t x, int32_t y, int32_t cx, int32_t cy, int32_t repaint)
{
    Display *d = open_display();
    (void)repaint;
    if (!d) return 0;
    XMoveResizeWindow(d, frame_of(d, (Window)hwnd), x, y, cx > 0 ? cx : 1, cy > 0 ? cy : 1);
    return close_display(d);
}

/* Only GWL_STYLE's WS_VISIBLE has an effect (maps the window and its frame); returns the previous style as
 * far as X knows it (WS_VISIBLE when the frame was mapped), 0 on failure. */
long SetWindowLongA(intptr_t hwnd, int32_t index, int32_t value)
{
    Display *d = open_display();
    XWindowAttributes a;
    Window f;
    long prev = 0;
    if (!d) return 0;
    f = frame_of(d, (Window)hwnd);
    if (XGetWindowAttributes(d, f, &a) && a.map_state != IsUnmapped) prev = WS_VISIBLE;
    if (index == GWL_STYLE && (value & WS_VISIBLE)) { XMapWindow(d, (Window)hwnd); XMapWindow(d, f); }
    return close_display(d) ? prev : 0;
}

/* The handle of the first top-level window titled `title` (the class name is not checked: Mono's windows
 * have none): the frame's only child, Mono's client window; 0 when there is none. */
intptr_t FindWindowA(const char *cls, const char *title)
{
    Display *d = XOpenDisplay(NULL);
    Window r, p, *top = NULL, *kids = NULL, found = 0;
    unsigned int i, n = 0, m = 0;
    (void)cls;
    if (!d) return 0;
    if (title && XQueryTree(d, DefaultRootWindow(d), &r, &p, &top, &n)) {
        for (i = 0; i < n && !found; i++) {
            char *name = NULL;
            if (XFetchName(d, top[i], &name) && name) {
                if (!strcmp(name, title)) found = top[i];
                XFree(name);
            }
        }
        if (found && XQueryTree(d, found, &r, &p, &kids, &m)) {
            if (m == 1) found = kids[0];
            if (kids) XFree(kids);
        }
        if (top) XFree(top);
    }
    XCloseDisplay(d);
    return (intptr_t)found;
}
