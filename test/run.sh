#!/usr/bin/env bash
# Builds PELDARIA and runs it as a user would: from a folder beside a copy of data/example.
set -u
root=$(cd "$(dirname "$0")/.." && pwd)
tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
dotnet build "$root/src" -nologo -v q -o "$tmp/bin" || exit 1
mkdir -p "$tmp/data" "$tmp/run"
cp -r "$root/data/example" "$tmp/data/"
cd "$tmp/run"
passed=0 failed=0
check() {
  if eval "$2"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi
}
is_wave() { [ "$(head -c 4 "$1")" = RIFF ] && [ "$(head -c 12 "$1" | tail -c 4)" = WAVE ]; }

usage=$("$tmp/bin/PELDARIA" </dev/null)
check "no name prints the usage line" \
  '[ "$usage" = "pls run: PELDARIA.exe name [start=1, end=10000, step=10]" ]'

# Program waits for a key at the end: script gives it a terminal, and printf the key.
out=$(printf x | script -qec "$tmp/bin/PELDARIA example 1 3 2" /dev/null)
wav12=../data/example/chuong-1-2/full.wav
wav33=../data/example/chuong-3-3/full.wav
check "batches 1-2 and 3-3 are done" \
  '[[ $out == *"DONE chuong-1-2"*"DONE chuong-3-3"* ]]'
check "each batch is spoken to a wave file" 'is_wave $wav12 && is_wave $wav33'
check "two chapters speak longer than one" '[ $(stat -c %s $wav12) -gt $(stat -c %s $wav33) ]'

out=$(printf x | script -qec "$tmp/bin/PELDARIA example x 3 3" /dev/null)
check "an unparsable start keeps end and step" '[[ $out == *"DONE chuong-1-3"* ]]'

echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
