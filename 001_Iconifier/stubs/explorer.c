/* Stand-in for Windows Explorer, the shell that IconPackage's RestartExplorer method ends and
   starts again. Built as explorer.exe in the working folder: it does nothing but stay running,
   as the shell would, until it is ended (or ten minutes pass), holding none of its parent's
   output open. */
#include <stdio.h>
#include <unistd.h>

int main(void)
{
    fprintf(stderr, "explorer stand-in: started\n");
    freopen("/dev/null", "r", stdin);
    freopen("/dev/null", "w", stdout);
    freopen("/dev/null", "w", stderr);
    sleep(600);
    return 0;
}
