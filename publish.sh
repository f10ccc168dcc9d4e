#!/usr/bin/env bash
# Publishes the programs into one folder as users install them:
#   out/bin/     the programs, side by side (cymelor starts and stops the others by file name)
#   out/Config/  the config file that CymeLor.Globals reads (../Config beside its dll);
#                out/bin holds a link to it for the programs that read it from their own folder.
set -euo pipefail
cd "$(dirname "$0")"
OUT="${1:-out}"
mkdir -p "$OUT/bin" "$OUT/Config"
for project in $(cat programs.txt); do
  dotnet publish "$project" -c Release -o "$OUT/bin" --nologo -v quiet
done
# The remote-sign plug-in stand-in, under the file name CymeLorApp's loader looks for.
dotnet build stubs/RemoteSignPlugin -c Release --nologo -v quiet
cp "stubs/RemoteSignPlugin/bin/Release/net10.0/LazyStringTable[469]" "$OUT/bin/"
CONFIG=cymelorglobalconfig.1.0.0.0.config
[ -f "$OUT/Config/$CONFIG" ] || cp 004_CymeLorGlobals/Config/$CONFIG "$OUT/Config/$CONFIG"
ln -sf ../Config/$CONFIG "$OUT/bin/$CONFIG"
