#!/usr/bin/env bash
# Builds every project of the solution and runs all its test projects (net48 under Mono, with an X display
# from xvfb-run for the launcher), then prints one summary line.
set -uo pipefail
cd "$(dirname "$0")/.."
export MONO_IOMAP=all
bash stubs/FennoVoAgente/build.sh || exit 1
dotnet build Varejo.slnx -nologo -v q || exit 1
bash scripts/mariadb-setup.sh >/dev/null || exit 1
bash scripts/cups-setup.sh || exit 1
passed=0; failed=0; rc=0
for t in $(grep -o 'tests/[^"]*\.csproj' Varejo.slnx); do
  out=$(xvfb-run -a dotnet test "$t" --no-build -nologo -v q 2>&1); r=$?
  echo "$out" | tail -n 30
  [ $r -ne 0 ] && rc=1
  p=$(echo "$out" | grep -oP 'Passed:\s+\K[0-9]+' | tail -1); f=$(echo "$out" | grep -oP 'Failed:\s+\K[0-9]+' | tail -1)
  passed=$((passed + ${p:-0})); failed=$((failed + ${f:-0}))
  [ -z "$p" ] && rc=1
done
echo "$passed passed, $failed failed"
exit $rc
