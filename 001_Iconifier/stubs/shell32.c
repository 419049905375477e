/* Stand-in for Windows' shell32.dll: the one call the Iconifier makes to tell the shell that
   icons changed. There is no shell here to tell, so it writes the call to standard error.
   Built as libShell32.so, which Mono loads for [DllImport("Shell32")]. */
#include <stdio.h>

void SHChangeNotify(int eventId, unsigned int flags, const void *item1, const void *item2)
{
    fprintf(stderr, "shell32 stand-in: SHChangeNotify(0x%08x, 0x%x)\n", eventId, flags);
}
