#!/bin/bash
# Builds both parts, the stand-ins and the tests, then runs all the tests under Xvfb, with the
# modem-lines stand-in preloaded into the tests' mono process.
set -e
cd "$(dirname "$0")"
dotnet build tests -nologo -v q
export HOME=$(mktemp -d) MONO_IOMAP=all LD_PRELOAD=$PWD/stubs/bin/Debug/net48/modemlines.so
xvfb-run -a dotnet test tests --no-build -nologo
