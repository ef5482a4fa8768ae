#!/usr/bin/env bash
# Builds every project of the solution and runs all tests (net48 under Mono).
set -euo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
dotnet build Varejo.slnx -nologo -v q
shopt -s nullglob
for t in tests/*/*.csproj; do
  dotnet test "$t" --no-build -nologo -v q
done
