#!/bin/bash
# Builds the program and the stand-ins, puts the arm server stand-in in the program's folder,
# starts the NordvikArm stand-in behind the port COM5 in that folder, then starts the program
# (under Xvfb where there is no display). The stand-in stops when the program ends.
set -e
cd "$(dirname "$0")"
dotnet build stubs -v q -nologo
dotnet build PrivoRo -v q -nologo
stubs=$PWD/stubs/bin/Debug/net48
cd PrivoRo/bin/Debug/net48
cp "$stubs/VELNONORAtlServerApp.dll" .
socat pty,link=COM5,raw,echo=0 EXEC:"$stubs/nordvikarm ${ARM_SERIAL:-NA0701234}" &
trap 'kill $!' EXIT
echo "The NordvikArm stand-in answers on COM5: type COM5 as the port in the dialog."
export MONO_IOMAP=all LD_PRELOAD=$stubs/modemlines.so
if [ -n "$DISPLAY" ]; then mono PrivoRo.exe; else xvfb-run -a mono PrivoRo.exe; fi
