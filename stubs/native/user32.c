/* Stand-in for the Windows user32 calls that the program reaches under Mono (Main and
 * CreateNewTopic). There are no Windows here: a registered message name gets a number of its
 * own, and no window is ever found or brought forward. */
#include <stdint.h>

/* The same name always gives the same number in 0xC000-0xFFFF, the range Windows uses for
 * registered messages, in every process. */
uint32_t RegisterWindowMessage(const char *name)
{
	uint32_t hash = 2166136261u;
	for (; name && *name; name++)
		hash = (hash ^ (unsigned char)*name) * 16777619u;
	return 0xC000u + hash % 0x4000u;
}

uint32_t RegisterWindowMessageA(const char *name)
{
	return RegisterWindowMessage(name);
}

void *FindWindow(const char *className, const char *windowName)
{
	return 0;
}

void *FindWindowA(const char *className, const char *windowName)
{
	return 0;
}

int BringWindowToTop(void *hwnd)
{
	return 0;
}

int SetForegroundWindow(void *hwnd)
{
	return 0;
}
