#!/usr/bin/env bash
# Builds everything (library, service, stand-ins, example, tests) and runs all the tests with Mono under Xvfb.
set -eo pipefail
cd "$(dirname "$0")"
dotnet build tests/Tests.csproj -nologo -v q
dotnet build example/Example.csproj -nologo -v q
runner=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
export MONO_IOMAP=all
# A Turkish Windows reads text in its ANSI code page (1254): the tr_TR ISO-8859-9 locale gives Mono that default encoding.
export LC_CTYPE=tr_TR.ISO-8859-9
set +e
# -noappdomain: Mono 6.8 can abort (mono-threads.c assertion) while unloading the test AppDomain after the last test.
timeout 900 xvfb-run -a mono "$runner" tests/bin/Debug/net48/Tests.dll -noshadow -noappdomain "$@" | tee /tmp/kutuphanem-tests.log
rc=$?
set -e
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' /tmp/kutuphanem-tests.log | tail -1 |
  { read total errors failed skipped; echo "$((total - failed - errors - skipped)) passed, $((failed + errors)) failed"; }
exit $rc
