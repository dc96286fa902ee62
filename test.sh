#!/usr/bin/env bash
# Builds the library, its tests and the example, then runs the tests under Mono and Xvfb.
set -eu
cd "$(dirname "$0")"
dotnet build BaseBlockControls.slnx -c Release -nologo -v quiet
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: *//')
set +e
xvfb-run -a mono "$packages/nunit.consolerunner/3.22.0/tools/nunit3-console.exe" \
	tests/bin/Release/net48/BaseBlockControls.Tests.dll --inprocess --noheader \
	--result=tests/bin/TestResult.xml | tee tests/bin/console.txt
rc=${PIPESTATUS[0]}
set -e
sed -n 's/^ *Test Count: [0-9]*, Passed: \([0-9]*\), Failed: \([0-9]*\),.*/Tests: \1 passed, \2 failed/p' tests/bin/console.txt
exit "$rc"
