#!/usr/bin/env bash
# Builds the native ADP stand-in (adpstandin.c, once per library) and the kernel32 shim into bin/ with gcc.
# bin/noreturncode/ holds a core library whose replies lack "_returnCode" (for the wrapper's error path).
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p bin/noreturncode
cc="gcc -shared -fPIC -O2 -Wall"
$cc -o bin/libkernel32shim.so kernel32shim.c -ldl
$cc -DSUFFIX=_AdpSDKCore -DCORE_LIBRARY -o bin/AdpSDKCore.dll adpstandin.c
$cc -DSUFFIX=_AdpSDKUI -o bin/AdpSDKUI.dll adpstandin.c
$cc -DSUFFIX=_InsightCore -o bin/InsightCore.dll adpstandin.c
$cc -DSUFFIX=_AdpSDKCore -DCORE_LIBRARY -DOMIT_RETURN_CODE -o bin/noreturncode/AdpSDKCore.dll adpstandin.c
