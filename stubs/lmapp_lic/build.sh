#!/usr/bin/env bash
# Stand-in lmapp_lic: builds the licence checker stand-in (refuses every key) as a Linux shared library.
# DllImport("lmapp_lic.dll") finds it on Linux as lmapp_lic.dll.so next to the program; LMApp.csproj copies
# bin/lmapp_lic.dll.so into its output (and so into the tests' output) when it exists. Run before dotnet build.
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p bin
gcc -shared -fPIC -O2 -o bin/lmapp_lic.dll.so lmapp_lic.c
