#!/usr/bin/env bash
# Builds everything and runs all tests under Mono; the last line reads "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
bash build.sh || exit 1
# Each ASP.NET host takes some 30 inotify instances; past the limit Mono's file watchers fall back to polling, whose
# events carry the full path as the file name (FullPath doubled).
sysctl -qw fs.inotify.max_user_instances=1024 2>/dev/null
bash stubs/SqlServer/start || exit 1
bash site.sh || exit 1
export MONO_IOMAP=all
runner=$(ls -d ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48)/xunit.console.exe
bin=tests/ScanToSims.Tests/bin/Release
mkdir -p "$bin/eventlog"
export MONO_EVENTLOG_TYPE="local:$PWD/$bin/eventlog"
(cd "$bin" && mono "$runner" ScanToSims.Tests.dll -noshadow -xml results.xml)
rc=$?
python3 - "$bin/results.xml" "$rc" <<'PY'
import sys, xml.etree.ElementTree as ET
passed = failed = 0
try:
    for a in ET.parse(sys.argv[1]).getroot().iter("assembly"):
        passed += int(a.get("passed", 0)); failed += int(a.get("failed", 0)) + int(a.get("errors", 0))
except Exception:
    failed += 1
if sys.argv[2] != "0" and failed == 0:
    failed = 1
print(f"{passed} passed, {failed} failed")
sys.exit(1 if failed else 0)
PY
