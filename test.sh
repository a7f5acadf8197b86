#!/bin/sh
# Builds everything, makes and trusts the stub certificates, and runs the tests (under Mono, in a
# virtual X display).
set -e
cd "$(dirname "$0")"
dotnet build SMSposilac.slnx
stubs/kernel32/build.sh
stubs/certs.sh
# The X server must not reset when its last client (a program process of the tests) ends.
xvfb-run -a -s "-screen 0 1280x1024x24 -noreset" dotnet test tests/Tests.csproj --no-build
