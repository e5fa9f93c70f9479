#!/usr/bin/env bash
# Installs what is missing, starts the services with a fresh test database, builds and runs the tests.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/setup.sh sylenix_test fresh
dotnet test --no-build SyleNix.Tests/SyleNix.Tests.csproj
