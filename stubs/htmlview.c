/*
 * Stand-in for the handheld's htmlview.dll (its HTML control) and coredll.dll (its window
 * calls), which do not exist off the device. It is no renderer and no window system: it hands
 * out window handles, keeps what each window is given (style, parent, place and size, window
 * procedure), and writes one line for each HTML message that it takes to standard error, or
 * appends it to the file that the environment variable HTMLVIEW_LOG names, so that a run shows
 * what the program asked the view to show. The build compiles it into both libhtmlview.so and
 * libcoredll.so. Mono hands string arguments over as UTF-8.
 */
#include <stdio.h>
#include <stdlib.h>
#include <stdint.h>

#define WM_SIZE 5
#define GWL_WNDPROC (-4)
#define GWL_STYLE (-16)
#define SWP_NOSIZE 1
#define SWP_NOMOVE 2
#define WM_USER 1024
#define DTM_ADDTEXTW (WM_USER + 102)
#define DTM_ENDOFSOURCE (WM_USER + 104)
#define DTM_ENABLESHRINK (WM_USER + 107)
#define DTM_ENABLECONTEXTMENU (WM_USER + 110)
#define DTM_CLEAR (WM_USER + 113)
#define DTM_ZOOMLEVEL (WM_USER + 116)
#define DTM_LAYOUTWIDTH (WM_USER + 117)
#define DTM_LAYOUTHEIGHT (WM_USER + 118)
#define DTM_NAVIGATE (WM_USER + 120)
#define MAXWINDOWS 4096

typedef intptr_t (*wndproc)(void *hwnd, unsigned msg, uintptr_t wparam, intptr_t lparam);

/* Handle n is windows[n - 1]; handles are never given out twice. */
static struct window {
    int live;
    unsigned style;
    void *parent;
    int x, y, w, h;
    wndproc proc;
} windows[MAXWINDOWS];
static int count;

static struct window *find(void *hwnd)
{
    intptr_t n = (intptr_t)hwnd;
    return n > 0 && n <= count && windows[n - 1].live ? &windows[n - 1] : NULL;
}

static void *create(unsigned style, void *parent, int x, int y, int w, int h)
{
    if (count == MAXWINDOWS) return NULL;
    struct window *win = &windows[count++];
    win->live = 1;
    win->style = style;
    win->parent = parent;
    win->x = x; win->y = y; win->w = w; win->h = h;
    return (void *)(intptr_t)count;
}

static void say(const char *what, const char *text)
{
    const char *name = getenv("HTMLVIEW_LOG");
    FILE *out = name && *name ? fopen(name, "a") : NULL;
    FILE *to = out ? out : stderr;
    fprintf(to, "htmlview: %s", what);
    if (text) {
        fputc(' ', to);
        for (; *text; text++) fputc(*text == '\r' || *text == '\n' ? ' ' : *text, to);
    }
    fputc('\n', to);
    if (out) fclose(out); else fflush(stderr);
}

/* htmlview.dll */
int InitHTMLControl(int instance)
{
    return 1;
}

/* coredll.dll */
void *CreateWindowEx(unsigned exstyle, const char *classname, const char *windowname, unsigned style,
                     int x, int y, int w, int h, void *parent, void *instance, int param)
{
    return create(style, parent, x, y, w, h);
}

/* Stands for the window of the control that has just taken the capture. */
void *GetCapture(void)
{
    return create(0, NULL, 0, 0, 0, 0);
}

int DestroyWindow(void *hwnd)
{
    struct window *win = find(hwnd);
    if (!win) return 0;
    win->live = 0;
    return 1;
}

int SetWindowPos(void *hwnd, void *after, int x, int y, int cx, int cy, unsigned flags)
{
    struct window *win = find(hwnd);
    if (!win) return 0;
    if (!(flags & SWP_NOMOVE)) { win->x = x; win->y = y; }
    if (!(flags & SWP_NOSIZE)) { win->w = cx; win->h = cy; }
    return 1;
}

/* A window with a procedure is told its new size, as WM_SIZE tells it. */
int MoveWindow(void *hwnd, int x, int y, int w, int h, int repaint)
{
    struct window *win = find(hwnd);
    if (!win) return 0;
    win->x = x; win->y = y; win->w = w; win->h = h;
    if (win->proc) win->proc(hwnd, WM_SIZE, 0, (intptr_t)((h & 0xffff) << 16 | (w & 0xffff)));
    return 1;
}

int SendMessage(void *hwnd, unsigned msg, unsigned wparam, intptr_t lparam)
{
    struct window *win = find(hwnd);
    char number[16];
    if (!win) return 0;
    snprintf(number, sizeof number, "%u", (unsigned)lparam);
    switch (msg) {
    case DTM_NAVIGATE: say("navigate", (const char *)lparam); return 1;
    case DTM_ADDTEXTW: say("addtext", (const char *)lparam); return 1;
    case DTM_ENDOFSOURCE: say("endofsource", NULL); return 1;
    case DTM_CLEAR: say("clear", NULL); return 1;
    case DTM_ZOOMLEVEL: say("zoom", number); return 1;
    case DTM_ENABLESHRINK: say("shrink", number); return 1;
    case DTM_ENABLECONTEXTMENU: say("contextmenu", number); return 1;
    case DTM_LAYOUTWIDTH: return win->w;
    case DTM_LAYOUTHEIGHT: return win->h;
    }
    return win->proc ? (int)win->proc(hwnd, msg, wparam, lparam) : 0;
}

int GetWindowLong(void *hwnd, int index)
{
    struct window *win = find(hwnd);
    return win && index == GWL_STYLE ? (int)win->style : 0;
}

/* GWL_WNDPROC takes a whole pointer, as the message window's stand-in hands it one. */
intptr_t SetWindowLong(void *hwnd, int index, intptr_t value)
{
    struct window *win = find(hwnd);
    intptr_t old = 0;
    if (!win) return 0;
    if (index == GWL_STYLE) { old = (int)win->style; win->style = (unsigned)value; }
    if (index == GWL_WNDPROC) { old = (intptr_t)win->proc; win->proc = (wndproc)value; }
    return old;
}

void *SetParent(void *child, void *parent)
{
    struct window *win = find(child);
    void *old;
    if (!win) return NULL;
    old = win->parent;
    win->parent = parent;
    return old;
}
