/* Stand-in for the three kernel32.dll functions the AdpSDK wrapper imports (Autodesk.NativeMethods: LoadLibrary,
 * GetProcAddress, FreeLibrary), on top of dlopen/dlsym/dlclose. Mono maps kernel32.dll to this library through the
 * dllmap in AdpSDK.dll.config. */
#include <dlfcn.h>

void *LoadLibrary(const char *path) { return dlopen(path, RTLD_NOW | RTLD_LOCAL); }

void *GetProcAddress(void *module, const char *name) { return dlsym(module, name); }

int FreeLibrary(void *module) { return dlclose(module) == 0; }
