#!/bin/sh
# Builds both programs and runs all their tests (under Mono, on a virtual display).
set -e
cd "$(dirname "$0")"
dotnet build 001_Iconifier/tests/Iconifier.Tests.csproj -nologo -v q
dotnet build 002_Designer/tests/Designer.Tests.csproj -nologo -v q
out=001_Iconifier/tests/bin/Debug/net48
sh 001_Iconifier/stubs/install.sh "$out"
runner=$(find "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3" -name xunit.console.exe -path "*net48*" | head -n 1)
# The tests' shortcut folders (ApplicationData, Desktop) live in a home of their own.
home=$(mktemp -d)
HOME="$home" MONO_IOMAP=all ProgramData="$home/ProgramData" xvfb-run -a mono "$runner" "$out/Iconifier.Tests.dll" -noshadow
rm -rf "$home"
# The Designer's tests keep the trial in Mono's registry (~/.mono/registry) of a home of their own.
home=$(mktemp -d)
HOME="$home" mono "$runner" 002_Designer/tests/bin/Debug/net48/Designer.Tests.dll -noshadow
rm -rf "$home"
