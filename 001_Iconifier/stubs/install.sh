#!/bin/sh
# Puts the stand-ins for Windows' shell into the folder given (the Iconifier's working folder):
# libShell32.so (shell32's SHChangeNotify), explorer.exe (Explorer) and shutdown.
set -e
stubs=$(cd "$(dirname "$0")" && pwd)
mkdir -p "$1"
cc -shared -fPIC -o "$1/libShell32.so" "$stubs/shell32.c"
cc -o "$1/explorer.exe" "$stubs/explorer.c"
cp "$stubs/shutdown" "$1/shutdown"
