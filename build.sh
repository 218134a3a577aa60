#!/usr/bin/env bash
# Builds every part, the native stand-ins in stubs/ and the tests into bin/.
#   ./build.sh        build only
#   ./build.sh test   build, then run every test under xvfb-run with openbox as the window manager
#   ./build.sh run    build, then start the example on DISPLAY, or under xvfb-run where there is none
set -e
cd "$(dirname "$0")"
dotnet build CymeTix.sln -nologo -v q
for c in stubs/*/*.c; do
    gcc -shared -fPIC -Wall -o "bin/lib$(basename "$c" .c).so" "$c" -lX11
done
case "$1" in
test)
    runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
    xvfb-run -a -s "-screen 0 1280x1024x24" sh -c 'openbox >/dev/null 2>&1 & sleep 1; mono "$0" bin/CymeTix.Tests.dll -noshadow -parallel none' "$runner"
    ;;
run)
    if [ -n "$DISPLAY" ]; then
        mono bin/Example.exe
    else
        xvfb-run -a sh -c 'openbox >/dev/null 2>&1 & mono bin/Example.exe'
    fi
    ;;
esac
