#!/bin/bash
# Start command: runs the program against the stand-in for the base unit (stubs/Receiver; the unit
# is a device and is not rebuilt). Builds if needed, makes the socat pair COM3 <-> RX3 in the repo
# root, plays the receivers on RX3 and runs the program under Mono on COM3 (under xvfb-run when
# DISPLAY is unset). The stand-in and socat end when the program ends.
cd "$(dirname "$0")/.." || exit 1

program=src/bin/Debug/net48/WIN42.exe
receiver=stubs/Receiver/bin/Debug/net48/Receiver.exe
# Quick when up to date; the output shows only when the build fails.
if ! build_log=$(dotnet build WIN42.sln -nologo -v q 2>&1); then
    echo "$build_log" >&2
    exit 1
fi

rm -f COM3 RX3
socat pty,raw,echo=0,link=COM3 pty,raw,echo=0,link=RX3 &
socat_pid=$!
receiver_pid=
cleanup()
{
    [ -n "$receiver_pid" ] && kill "$receiver_pid" 2>/dev/null
    kill "$socat_pid" 2>/dev/null
    wait 2>/dev/null
}
trap cleanup EXIT
trap 'exit 130' INT TERM

for i in $(seq 50); do
    [ -e COM3 ] && [ -e RX3 ] && break
    sleep 0.1
done
if [ ! -e COM3 ] || [ ! -e RX3 ]; then
    echo "socat made no COM3/RX3 pair" >&2
    exit 1
fi

mono "$receiver" RX3 src/Ini/FrequencyTable.ini &
receiver_pid=$!

if [ -n "$DISPLAY" ]; then
    MONO_IOMAP=all mono "$program"
else
    MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x800x24" mono "$program"
fi
