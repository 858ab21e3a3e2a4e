#!/bin/bash
# Builds everything, the stand-ins included, and runs all tests under Mono (see README.md).
set -e
cd "$(dirname "$0")"
bash stubs/build.sh
dotnet build WelnoNix.sln
export LANG=C.UTF-8 MONO_IOMAP=all
# Mono's file dialog keeps its last folder in the home folder (.mono/mwf_config); one that an earlier
# run left and that is gone since stops the dialog on a message box. The tests get a home of their own.
TEST_HOME="$(mktemp -d)"
trap 'rm -rf "$TEST_HOME"' EXIT
export HOME="$TEST_HOME"
# First the cases that need a meter library to be missing, without the stand-ins on the path.
xvfb-run -a dotnet test WelnoNix.sln --no-build --filter "Category=NoStandIns"
LD_LIBRARY_PATH="$PWD/stubs/bin" LD_PRELOAD="$PWD/stubs/bin/libptyserial.so" \
    xvfb-run -a dotnet test WelnoNix.sln --no-build --filter "Category!=NoStandIns"
