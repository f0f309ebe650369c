#!/usr/bin/env bash
# Builds and runs the example console program under the 32-bit Mono.
set -euo pipefail
cd "$(dirname "$0")"
mono32=$(bash .ci/mono32)
dotnet build example/Example.csproj -c Release -nologo -v q
eval "$mono32 example/bin/Release/net48/Example.exe"
