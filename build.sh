#!/usr/bin/env bash
# Builds every project (net48, with the .NET SDK) into out/.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build ScanToSims.slnx -nologo -v q -c Release "$@"
