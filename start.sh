#!/bin/sh
# Starts SMS posílač against the local stand-ins: builds what is missing, starts the stub proxy
# in the background and the program with http_proxy pointing at it and the kernel32 stand-in
# preloaded (in a virtual X display when there is no DISPLAY). Arguments go to the program.
set -e
cd "$(dirname "$0")"
PORT=${STUB_PORT:-8888}
[ -f bin/SMSposilac.exe ] && [ -f stubs/StubServer/bin/StubServer.exe ] || dotnet build SMSposilac.slnx
stubs/kernel32/build.sh
stubs/certs.sh
mono stubs/StubServer/bin/StubServer.exe "$PORT" stubs/data/state &
STUB=$!
trap 'kill $STUB 2>/dev/null' EXIT INT TERM
sleep 2
export http_proxy="http://127.0.0.1:$PORT" LD_PRELOAD="$PWD/stubs/kernel32/libkernel32.so" MONO_THREADS_SUSPEND=preemptive
if [ -n "$DISPLAY" ]; then
  mono bin/SMSposilac.exe "$@"
else
  xvfb-run -a mono bin/SMSposilac.exe "$@"
fi
