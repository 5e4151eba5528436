/* Stand-in for the two user32.dll functions that VDSwitcher calls, on X11.
   Mono loads it for DllImport("user32.dll") as libuser32.dll.so beside the executable. */
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <X11/extensions/XTest.h>

/* Posts msg to the form: Mono's Windows Forms hands this ClientMessage to the form's WndProc. */
int PostMessageA(Window hwnd, int msg, int wParam, int lParam)
{
	Display *display = XOpenDisplay(NULL);
	XEvent ev = { 0 };
	Status sent;

	if (!display)
		return 0;
	ev.xclient.type = ClientMessage;
	ev.xclient.window = hwnd;
	ev.xclient.message_type = XInternAtom(display, "_SWF_PostMessageAtom", False);
	ev.xclient.format = 32;
	ev.xclient.data.l[0] = hwnd;
	ev.xclient.data.l[1] = msg;
	ev.xclient.data.l[2] = wParam;
	ev.xclient.data.l[3] = lParam;
	sent = XSendEvent(display, hwnd, False, NoEventMask, &ev);
	XCloseDisplay(display);
	return sent != 0;
}

/* Presses (or, with KEYEVENTF_KEYUP, releases) a key as the keyboard does. */
void keybd_event(unsigned char vk, unsigned char scan, unsigned int flags, unsigned long extra)
{
	KeySym sym;
	Display *display;

	switch (vk) {
	case 0x11: sym = XK_Control_L; break;	/* VK_CONTROL */
	case 0x5B: sym = XK_Super_L; break;	/* VK_LWIN */
	case 0x25: sym = XK_Left; break;	/* VK_LEFT */
	case 0x27: sym = XK_Right; break;	/* VK_RIGHT */
	default: return;
	}
	display = XOpenDisplay(NULL);
	if (!display)
		return;
	XTestFakeKeyEvent(display, XKeysymToKeycode(display, sym), !(flags & 0x2), CurrentTime);
	XCloseDisplay(display);
}
