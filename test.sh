#!/bin/bash
# Builds the program, the stand-ins and the tests, then runs the tests under Xvfb.
set -e -o pipefail
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -o stubs/ecgunit/ptyioctl.so stubs/ecgunit/ptyioctl.c -ldl
dotnet build tests/Tests.csproj -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
log=$(mktemp)
xvfb-run -a -s "-screen 0 1280x1024x24" env LD_PRELOAD="$PWD/stubs/ecgunit/ptyioctl.so" \
    mono "$runner" tests/bin/Debug/net48/Tests.dll | tee "$log" && rc=0 || rc=$?
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$log" |
    while read total errors failed skipped; do echo "$((total - errors - failed - skipped)) passed, $((errors + failed)) failed"; done
exit $rc
