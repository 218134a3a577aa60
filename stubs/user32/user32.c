/* Stand-in for the Windows user32.dll calls of Functions (ElleLix.QuickScript/QuickScriptLibrary.cs):
   - the DDE client calls of WWRequest, WWPoke and WWExecute, answered by a DDE server stand-in
     held inside this library: one table of item values keyed by application, topic and item,
     shared by every instance in the process; an execute is written to standard error;
   - FindWindowW, SetForegroundWindow, ShowWindow and SendMessage(WM_CLOSE), acting on the X
     windows of the display named by DISPLAY, through the window manager.
   Handles and window ids are 32-bit, as the declarations in QuickScriptLibrary.cs take them. */
#include <stdio.h>
#include <string.h>
#include <X11/Xlib.h>
#include <X11/Xatom.h>
#include <X11/Xutil.h>
#include "../utf16.h"

#define XTYP_POKE           0x4090
#define XTYP_REQUEST        0x20B0
#define XTYP_EXECUTE        0x4050
#define DMLERR_NOTPROCESSED 0x4009
#define DMLERR_NO_CONV_ESTABLISHED 0x400A

/* Every DDE handle is its index + 1 in this table: instances, strings, conversations and data. */
enum kind { FREE, INSTANCE, STRING, CONVERSATION, DATA };
struct handle { enum kind kind; uint32_t inst, error; uint16_t *text, *topic; };
static struct handle *handles;
static uint32_t handle_count;

/* The server's items. */
struct item { uint16_t *app, *topic, *name, *value; struct item *next; };
static struct item *items;

static uint16_t *copy16(const uint16_t *s)
{
    size_t size = (utf16_length(s) + 1) * sizeof *s;
    return memcpy(malloc(size), s, size);
}

static int same16(const uint16_t *a, const uint16_t *b)
{
    while (*a && *a == *b)
        a++, b++;
    return *a == *b;
}

static uint32_t new_handle(enum kind kind, uint32_t inst, uint16_t *text, uint16_t *topic)
{
    uint32_t h = 0;
    while (h < handle_count && handles[h].kind != FREE)
        h++;
    if (h == handle_count)
        handles = realloc(handles, ++handle_count * sizeof *handles);
    handles[h] = (struct handle){ kind, inst, 0, text, topic };
    return h + 1;
}

static struct handle *get(uint32_t h, enum kind kind)
{
    return h >= 1 && h <= handle_count && handles[h - 1].kind == kind ? &handles[h - 1] : NULL;
}

static void free_handle(struct handle *p)
{
    free(p->text);
    free(p->topic);
    *p = (struct handle){ FREE };
}

static void set_error(uint32_t inst, uint32_t error)
{
    struct handle *p = get(inst, INSTANCE);
    if (p)
        p->error = error;
}

uint32_t DdeInitialize(uint32_t *inst, void *callback, uint32_t cmd, uint32_t res)
{
    *inst = new_handle(INSTANCE, 0, NULL, NULL);
    return 0;
}

uint32_t DdeUninitialize(uint32_t inst)
{
    for (uint32_t h = 0; h < handle_count; h++)
        if (handles[h].kind != FREE && handles[h].inst == inst)
            free_handle(&handles[h]);
    if (get(inst, INSTANCE))
        free_handle(get(inst, INSTANCE));
    return 1;
}

uint32_t DdeCreateStringHandle(uint32_t inst, const uint16_t *s, int codePage)
{
    return new_handle(STRING, inst, copy16(s), NULL);
}

int DdeFreeStringHandle(uint32_t inst, uint32_t h)
{
    struct handle *p = get(h, STRING);
    if (p)
        free_handle(p);
    return p != NULL;
}

uint32_t DdeConnect(uint32_t inst, uint32_t app, uint32_t topic, int context)
{
    struct handle *a = get(app, STRING), *t = get(topic, STRING);
    if (!a || !t || !a->text[0] || !t->text[0]) {
        set_error(inst, DMLERR_NO_CONV_ESTABLISHED);
        return 0;
    }
    uint16_t *app_text = copy16(a->text), *topic_text = copy16(t->text);
    return new_handle(CONVERSATION, inst, app_text, topic_text);
}

uint32_t DdeDisconnect(uint32_t conv)
{
    struct handle *p = get(conv, CONVERSATION);
    if (p)
        free_handle(p);
    return p != NULL;
}

static struct item *find_item(struct handle *conv, const uint16_t *name)
{
    struct item *it = items;
    while (it && !(same16(it->app, conv->text) && same16(it->topic, conv->topic) && same16(it->name, name)))
        it = it->next;
    return it;
}

uint32_t DdeClientTransaction(const uint16_t *data, int cbData, uint32_t conv, uint32_t item,
                              uint32_t fmt, uint32_t type, uint32_t timeOut, uint32_t result)
{
    struct handle *c = get(conv, CONVERSATION), *name = get(item, STRING);
    struct item *it;
    if (!c)
        return 0;
    switch (type) {
    case XTYP_POKE:
        if (!name || !data)
            break;
        if (!(it = find_item(c, name->text))) {
            it = calloc(1, sizeof *it);
            *it = (struct item){ copy16(c->text), copy16(c->topic), copy16(name->text), NULL, items };
            items = it;
        }
        free(it->value);
        it->value = copy16(data);
        return 1;
    case XTYP_REQUEST:
        if (!name || !(it = find_item(c, name->text)))
            break;
        return new_handle(DATA, c->inst, copy16(it->value), NULL);
    case XTYP_EXECUTE: {
        char *app = utf8_from_utf16(c->text), *topic = utf8_from_utf16(c->topic);
        char *command = utf8_from_utf16(data);
        fprintf(stderr, "DDE server %s|%s executes: %s\n", app, topic, command);
        fflush(stderr);
        free(app), free(topic), free(command);
        return 1;
    }
    }
    set_error(c->inst, DMLERR_NOTPROCESSED);
    return 0;
}

uint32_t DdeGetData(uint32_t data, uint16_t *dst, uint32_t max, uint32_t off)
{
    struct handle *p = get(data, DATA);
    uint32_t size = p ? (uint32_t)(utf16_length(p->text) + 1) * sizeof *dst : 0;
    if (off >= size)
        return 0;
    if (!dst)
        return size - off;
    if (max > size - off)
        max = size - off;
    memcpy(dst, (char *)p->text + off, max);
    return max;
}

uint32_t DdeGetLastError(uint32_t inst)
{
    struct handle *p = get(inst, INSTANCE);
    uint32_t error = p ? p->error : 0;
    if (p)
        p->error = 0;
    return error;
}

/* Windows: one connection to the display; X errors (a vanished or null window) are ignored. */
static int ignore_error(Display *d, XErrorEvent *e)
{
    return 0;
}

static Display *begin(XErrorHandler *previous)
{
    static Display *display;
    if (!display)
        display = XOpenDisplay(NULL);
    if (display)
        *previous = XSetErrorHandler(ignore_error);
    return display;
}

static void end(Display *d, XErrorHandler previous)
{
    XSync(d, False);
    XSetErrorHandler(previous);
}

static char *title_of(Display *d, Window w)
{
    Atom type;
    int format;
    unsigned long count, after;
    unsigned char *value = NULL;
    char *name = NULL;
    if (XGetWindowProperty(d, w, XInternAtom(d, "_NET_WM_NAME", False), 0, 1024, False,
                           XInternAtom(d, "UTF8_STRING", False), &type, &format, &count, &after, &value) == Success && value) {
        name = strdup((char *)value);
        XFree(value);
    } else if (XFetchName(d, w, (char **)&value) && value) {
        name = strdup((char *)value);
        XFree(value);
    }
    return name;
}

static Window find_window(Display *d, Window w, const char *title)
{
    char *name = title_of(d, w);
    int found_here = name && strcmp(name, title) == 0;
    Window root, parent, *children = NULL, found = 0;
    unsigned int count = 0;
    free(name);
    if (found_here)
        return w;
    if (XQueryTree(d, w, &root, &parent, &children, &count))
        for (unsigned int i = 0; i < count && !found; i++)
            found = find_window(d, children[i], title);
    if (children)
        XFree(children);
    return found;
}

static void send_to_window_manager(Display *d, Window w, const char *message, long l0, long l1, long l2)
{
    XEvent e = { 0 };
    e.xclient.type = ClientMessage;
    e.xclient.window = w;
    e.xclient.message_type = XInternAtom(d, message, False);
    e.xclient.format = 32;
    e.xclient.data.l[0] = l0;
    e.xclient.data.l[1] = l1;
    e.xclient.data.l[2] = l2;
    e.xclient.data.l[3] = 2;
    XSendEvent(d, DefaultRootWindow(d), False, SubstructureRedirectMask | SubstructureNotifyMask, &e);
}

int FindWindowW(int notUsed, const uint16_t *windowName)
{
    XErrorHandler previous;
    Display *d;
    if (!windowName || !(d = begin(&previous)))
        return 0;
    char *title = utf8_from_utf16(windowName);
    Window found = find_window(d, DefaultRootWindow(d), title);
    free(title);
    end(d, previous);
    return (int)found;
}

int SetForegroundWindow(int hWnd)
{
    XErrorHandler previous;
    Display *d = begin(&previous);
    if (!d)
        return 0;
    send_to_window_manager(d, (Window)hWnd, "_NET_ACTIVE_WINDOW", 2, CurrentTime, 0);
    end(d, previous);
    return hWnd != 0;
}

int ShowWindow(int hWnd, int nCmdShow)
{
    XErrorHandler previous;
    Display *d = begin(&previous);
    if (!d)
        return 0;
    Atom vert = XInternAtom(d, "_NET_WM_STATE_MAXIMIZED_VERT", False);
    Atom horz = XInternAtom(d, "_NET_WM_STATE_MAXIMIZED_HORZ", False);
    switch (nCmdShow) {
    case 6: /* SW_MINIMIZE */
        XIconifyWindow(d, (Window)hWnd, DefaultScreen(d));
        break;
    case 3: /* SW_MAXIMIZE: _NET_WM_STATE_ADD */
        send_to_window_manager(d, (Window)hWnd, "_NET_WM_STATE", 1, vert, horz);
        break;
    case 9: /* SW_RESTORE: _NET_WM_STATE_REMOVE, then map it out of the icon */
        send_to_window_manager(d, (Window)hWnd, "_NET_WM_STATE", 0, vert, horz);
        XMapWindow(d, (Window)hWnd);
        break;
    }
    end(d, previous);
    return 1;
}

int SendMessage(int hWnd, int message, int wParam, int lParam)
{
    XErrorHandler previous;
    Display *d;
    if (message != 0x0010 || !(d = begin(&previous))) /* WM_CLOSE: the window manager's delete request */
        return 0;
    XEvent e = { 0 };
    e.xclient.type = ClientMessage;
    e.xclient.window = (Window)hWnd;
    e.xclient.message_type = XInternAtom(d, "WM_PROTOCOLS", False);
    e.xclient.format = 32;
    e.xclient.data.l[0] = XInternAtom(d, "WM_DELETE_WINDOW", False);
    e.xclient.data.l[1] = CurrentTime;
    XSendEvent(d, (Window)hWnd, False, NoEventMask, &e);
    end(d, previous);
    return 0;
}
