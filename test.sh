#!/usr/bin/env bash
# Builds everything and runs all tests. Window tests need a display: without one, Xvfb is started.
set -eo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all LANG=${LANG:-C.UTF-8}
if [ -z "${DISPLAY:-}" ] && command -v Xvfb >/dev/null; then
  Xvfb :97 -screen 0 1280x1024x24 -nolisten tcp -noreset >/dev/null 2>&1 &
  xvfb=$!
  trap 'kill $xvfb 2>/dev/null' EXIT
  export DISPLAY=:97
fi
dotnet build Reports.slnx -v q -nologo
log=$(mktemp)
status=0
dotnet test Reports.slnx --no-build -v q -nologo 2>&1 | tee "$log" || status=$?
passed=$(grep -oE 'Passed: +[0-9]+' "$log" | awk '{s+=$2} END {print s+0}')
failed=$(grep -oE 'Failed: +[0-9]+' "$log" | awk '{s+=$2} END {print s+0}')
rm -f "$log"
echo "Tests: $passed passed, $failed failed"
exit $status
