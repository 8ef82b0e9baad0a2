/*
 * user32 stand-in: Windows' clipboard-viewer chain (SetClipboardViewer, ChangeClipboardChain,
 * SendMessage) for TallaRo under Mono on X11. Not Windows' user32: it only watches the X
 * CLIPBOARD selection with XFixes and posts WM_DRAWCLIPBOARD to the registered window through
 * Mono's _SWF_PostMessageAtom client message. Built as libUser32.so and libuser32.dll.so.
 */
#include <stdint.h>
#include <pthread.h>
#include <unistd.h>
#include <X11/Xlib.h>
#include <X11/extensions/Xfixes.h>

#define WM_DRAWCLIPBOARD 0x0308

static volatile unsigned long s_viewer;    /* 登録されたウィンドウ (Mono の Handle = X ウィンドウ) */
static pthread_t s_thread;
static int s_started;

static void *watch(void *arg)
{
	Display *dpy = XOpenDisplay(NULL);
	int event_base, error_base;
	XEvent ev;
	(void)arg;
	if (!dpy || !XFixesQueryExtension(dpy, &event_base, &error_base))
		return NULL;
	Atom clipboard = XInternAtom(dpy, "CLIPBOARD", False);
	Atom post = XInternAtom(dpy, "_SWF_PostMessageAtom", False);
	XFixesSelectSelectionInput(dpy, DefaultRootWindow(dpy), clipboard, XFixesSetSelectionOwnerNotifyMask);
	for (;;) {
		XNextEvent(dpy, &ev);
		if (ev.type != event_base + XFixesSelectionNotify)
			continue;
		/* 一度のコピーで続けて来る通知 (形式ごとに所有者を設定するアプリがある) は一回にまとめる */
		usleep(50000);
		while (XPending(dpy))
			XNextEvent(dpy, &ev);
		unsigned long hwnd = s_viewer;
		if (!hwnd)
			continue;
		XEvent msg = {0};
		msg.xclient.type = ClientMessage;
		msg.xclient.window = hwnd;
		msg.xclient.message_type = post;
		msg.xclient.format = 32;
		msg.xclient.data.l[0] = hwnd;
		msg.xclient.data.l[1] = WM_DRAWCLIPBOARD;
		XSendEvent(dpy, hwnd, False, 0, &msg);
		XFlush(dpy);
	}
	return NULL;
}

/* ウィンドウをビューアーに登録する。次のビューアーはいない */
intptr_t SetClipboardViewer(intptr_t hwnd)
{
	s_viewer = (unsigned long)hwnd;
	if (!s_started)
		s_started = pthread_create(&s_thread, NULL, watch, NULL) == 0;
	return 0;
}

/* ビューアーの登録を解除する */
int ChangeClipboardChain(intptr_t hwnd, intptr_t next)
{
	if (s_viewer == (unsigned long)hwnd)
		s_viewer = (unsigned long)next;
	return 1;
}

/* 次のビューアーは常にいないので、送る先はない */
intptr_t SendMessage(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
	(void)hwnd; (void)msg; (void)wparam; (void)lparam;
	return 0;
}
