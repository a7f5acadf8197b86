#!/bin/sh
# Builds everything, makes and trusts the stub certificates, and runs the tests (under Mono, in a
# virtual X display).
set -e
cd "$(dirname "$0")"
dotnet build SMSposilac.slnx
stubs/kernel32/build.sh
stubs/certs.sh
xvfb-run -a dotnet test tests/Tests.csproj --no-build
