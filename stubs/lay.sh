#!/bin/bash
# Lays the stand-ins of the Windows programs into the working folder given: each under its Windows
# path as Mono on Linux asks for it, both the literal file name and C:/OBSCommand/...; cmd.exe at
# its top, to be put on PATH.
set -e
stubs=$(cd "$(dirname "$0")/windows" && pwd)
mkdir -p "$1/C:/OBSCommand/Renvevik-speedtest" && cd "$1"
ln -sf "$stubs/cmd.exe" cmd.exe
for program in OBSCommand.exe speedtest.exe Renvevik-speedtest/RenvevikSpeedTest.exe; do
  ln -sf "$stubs/${program#*/}" "C:/OBSCommand/$program"
  ln -sf "C:/OBSCommand/$program" "C:\\OBSCommand\\${program/\//\\}"
done
