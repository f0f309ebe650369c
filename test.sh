#!/usr/bin/env bash
# Builds the library and its tests (net48, x86) and runs every test under the 32-bit Mono.
# Prints "N passed, N failed" from the runner's result; exits non-zero when a test fails or none ran.
set -euo pipefail
cd "$(dirname "$0")"
mono32=$(bash .ci/mono32)
dotnet build tests/Enterprise.Antiphishing.Interop.Tests/Enterprise.Antiphishing.Interop.Tests.csproj -c Release -nologo -v q
runner=$(find ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net472 -name xunit.console.exe | head -n 1)
results=$(mktemp -d)/results.xml
status=0
eval "$mono32 '$runner' tests/Enterprise.Antiphishing.Interop.Tests/bin/Release/net48/Enterprise.Antiphishing.Interop.Tests.dll -noshadow -xml '$results'" || status=$?
python3 - "$results" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().findall('assembly')
p = sum(int(x.get('passed', 0)) for x in a); f = sum(int(x.get('failed', 0)) + int(x.get('errors', 0)) for x in a)
s = sum(int(x.get('skipped', 0)) for x in a)
print(f'{p} passed, {f} failed, {s} skipped')
sys.exit(1 if f or not p else 0)
PY
exit $status
