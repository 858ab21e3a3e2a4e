#!/bin/bash
# Builds everything, the stand-ins included, and runs all tests under Mono (see README.md).
set -e
cd "$(dirname "$0")"
bash stubs/build.sh
dotnet build WelnoNix.sln
export LANG=C.UTF-8 MONO_IOMAP=all
# First the cases that need a meter library to be missing, without the stand-ins on the path.
xvfb-run -a dotnet test WelnoNix.sln --no-build --filter "Category=NoStandIns"
LD_LIBRARY_PATH="$PWD/stubs/bin" LD_PRELOAD="$PWD/stubs/bin/libptyserial.so" \
    xvfb-run -a dotnet test WelnoNix.sln --no-build --filter "Category!=NoStandIns"
