/* Stand-in for the Windows user32 window-menu calls the program makes (a dialog's system menu),
 * which Mono on Linux lacks: each call does nothing and returns. Built by src/MainDialog.csproj
 * and mapped for "User32" and "user32" by the dllmap in src/App.config. */
#include <stdint.h>

intptr_t GetSystemMenu(intptr_t hWnd, int bRevert) { return 0; }
int GetMenuItemCount(intptr_t hMenu) { return 0; }
int RemoveMenu(intptr_t hMenu, int nPosition, int wFlags) { return 0; }
int EnableMenuItem(intptr_t hMenu, int itemID, int enable) { return 0; }
