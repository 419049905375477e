#!/bin/sh
# Starts the Iconifier under the display in DISPLAY, in its working area (work/ beside this file,
# or the folder given), with the stand-ins for Windows' shell from stubs/ put in that folder.
set -e
here=$(cd "$(dirname "$0")" && pwd)
mkdir -p "${1:-$here/work}"
work=$(cd "${1:-$here/work}" && pwd)
dotnet build "$here/Iconifier.csproj" -nologo -v q
sh "$here/stubs/install.sh" "$work"
mkdir -p "$work/packages" "$work/backups" "$work/ProgramData/Microsoft/Windows/Start Menu"
[ -f "$work/autocomplete.csv" ] || cp "$here/work/autocomplete.csv" "$work/"
cd "$work"
PATH="$work:$PATH" LD_LIBRARY_PATH="$work" ProgramData="$work/ProgramData" MONO_IOMAP=all exec mono "$here/bin/Debug/net48/Iconifier.exe"
