#!/bin/bash
# Runs each launcher as a real process under Mono in temp game folders.
# Needs a display (run it under xvfb-run) and xdotool; build the solution first.
cd "$(dirname "$0")/.." || exit 1
root=$PWD pass=0 fail=0
export MONO_IOMAP=all TMPDIR
TMPDIR=$(mktemp -d)

# Counts the status of the command just before it.
result() { if [ $? -eq 0 ]; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $1"; fi; }

# Runs a launcher; true when its message box (the OK button is a window of its own) came up
# and Return sent to it ended the launcher.
box() {
    timeout 30 mono "$@" & local pid=$! ok
    ok=$(timeout 20 xdotool search --sync --onlyvisible --name '^OK$' | head -1)
    [ -n "$ok" ] && xdotool windowfocus --sync "$ok" key Return
    wait $pid && [ -n "$ok" ]
}

fresh() { g=$(mktemp -d); cd "$g" || exit 1; }
script() { printf '#!/bin/sh\n%s\n' "$2" > "$1"; chmod +x "$1"; }
# Waits up to 5 s for a file that a started program writes.
appears() { for _ in $(seq 50); do [ -s "$1" ] && return; sleep 0.1; done; false; }

for case in 001_DOSBOXBATLauncher:Melsano.bat:MELSANO 002_DOSBOXBATLauncher:Days.bat:DAYS2 \
            003_DOSBOXBATLauncher:MoEVID.bat:MoEVID; do
    IFS=: read -r dir bat name <<< "$case"
    exe=$root/$dir/bin/Debug/net48/$dir.exe
    fresh; script "$bat" 'sleep 1; pwd > marker'
    timeout 30 mono "$exe"
    [ "$(cat marker 2>/dev/null)" = "$g" ]; result "$dir: $bat runs in the working directory and is waited for"

    fresh; box "$exe" && [ -z "$(ls)" ]; result "$dir: no $bat shows the message box and runs nothing"

    fresh; script "$bat" 'pwd > marker'; chmod -x "$bat"
    timeout 30 mono "$exe"; timeout 30 mono "$exe"
    [ "$(grep -c '^Error: ' "$TMPDIR/${name}_ERR.LOG")" = 2 ] && [ ! -e marker ]
    result "$dir: a $bat that can't start adds one line per run to ${name}_ERR.LOG"
done

# A folder name that the exe's URI escapes (a space, a "#" and a non-ASCII letter).
g="$(mktemp -d)/Jeu #é"; mkdir "$g"
cp "$root/004_ScummVMLauncher/bin/Debug/net48/ScummVMLauncher.exe" "$g"
cd "$(mktemp -d)" || exit 1

mkdir "$g/ScummVM"; script "$g/ScummVM/scummvm.exe" 'echo "$(pwd) $*" > started'
box "$g/ScummVMLauncher.exe" && [ ! -e "$g/started" ]
result "ScummVM: no scummvm.ini shows the message box and starts nothing"
touch "$g/scummvm.ini"; mv "$g/ScummVM/scummvm.exe" "$g/off"
box "$g/ScummVMLauncher.exe"; result "ScummVM: no ScummVM/scummvm.exe shows the message box"

mv "$g/off" "$g/ScummVM/scummvm.exe"
timeout 30 mono "$g/ScummVMLauncher.exe"
appears "$g/started" && [ "$(cat "$g/started")" = "$g --config=scummvm.ini kq6-win" ]
result "ScummVM: starts scummvm.exe in an escaped game folder with its config and game"

rm -f "$g/started"; chmod -x "$g/ScummVM/scummvm.exe"
timeout 30 mono "$g/ScummVMLauncher.exe"
[ "$(wc -l < "$g/error.log")" = 1 ] && [ ! -e "$g/started" ]
result "ScummVM: a scummvm.exe that can't start adds one line to error.log"

echo "$pass passed, $fail failed"
[ "$fail" = 0 ]
