#!/usr/bin/env bash
# Builds DectectionArchitecture and runs it, as a user does, on folders standing for drive C.
set -u
root=$(cd "$(dirname "$0")/.." && pwd)
project=$root/src/Resources/CPay/Post_Install/DectectionArchitecture
dotnet build "$project" >/dev/null || { echo "build failed"; exit 1; }
dll=$project/bin/Debug/net10.0/DectectionArchitecture.dll
dotnet=$(command -v dotnet)
pasrau='C:\ACLIENT\CPAY\PASRAU\PASRAU'
message="Appelez le service technique au 01.00.00.00.00 et demander l'installation de java."
passed=0 failed=0

# setup: a folder standing for drive C, with Liaison.ini and both zips of the server folder "srv".
setup() {
  dir=$(mktemp -d) && cd "$dir"
  printf 'NOM=poste\r\nLOCALISATION_SERVEUR=srv\r\n' > 'C:\ACLIENT\CPAY\Liaison.ini'
  echo 32 > version.txt && zip -q 'srv\Pasrau32.zip' version.txt
  echo 64 > version.txt && zip -q 'srv\Pasrau64.zip' version.txt
  rm version.txt
}
# check NAME CONDITION: counts the case, prints it when it fails.
check() {
  if eval "$2"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi
  cd "$root" && rm -rf "$dir"
}

setup; out=$("$dotnet" "$dll" </dev/null)
check "64-bit java installs Pasrau64" '[ "$(cat "$pasrau/version.txt")" = 64 ]'

setup; out=$(PATH="$root/stubs/java32:$PATH" "$dotnet" "$dll" </dev/null)
check "32-bit java installs Pasrau32" '[ "$(cat "$pasrau/version.txt")" = 32 ]'

setup; mkdir "$pasrau"; out=$("$dotnet" "$dll" </dev/null)
check "already installed: nothing done" '[ -z "$out" ] && [ -z "$(ls -A "$pasrau")" ]'

setup; out=$(PATH=/nonexistent "$dotnet" "$dll" </dev/null)
check "no java: the technical service is called" '[ "$out" = "$message" ] && [ ! -e "$pasrau" ]'

echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
