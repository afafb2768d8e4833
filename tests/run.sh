#!/usr/bin/env bash
# Builds everything and runs the UI tests under Xvfb against the stand-ins; ends with "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")/.."
[ -n "${SKIP_START:-}" ] || bash stubs/SqlServer/start.sh
flock /tmp/iserwis-build.lock dotnet build iSerwis.slnx -v q -nologo
export HOME="$(mktemp -d)" SFERA_WYDRUKI="$(mktemp -d)" MONO_IOMAP=all
xvfb-run -a -s "-screen 0 1280x1024x24" mono tests/i_Serwis.Tests/bin/Debug/net48/i_Serwis.Tests.exe "$@"
