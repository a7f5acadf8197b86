#!/bin/sh
# Builds everything and runs the tests (under Mono, in a virtual X display).
set -e
cd "$(dirname "$0")"
dotnet build SMSposilac.slnx
xvfb-run -a dotnet test tests/Tests.csproj --no-build
