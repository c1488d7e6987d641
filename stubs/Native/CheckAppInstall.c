/* Stand-in of the game's native iOS calls ("__Internal", CheckAppInstallController): this device has none of the promoted apps installed. */
#include <stdlib.h>
#include <string.h>

int checkAppInstalled(const char *bundleID) { return 0; }
int openApp(const char *bundleID) { return 0; }
char *getUDID(void) { return strdup("00000000-0000-0000-0000-000000000000"); }
char *getBundleID(void) { return strdup("com.example.petgame"); }
char *getVersion(void) { return strdup("1.0"); }
