#!/bin/sh
# Builds ZenvaTia and its tests, then runs the tests under Xvfb with Mono.
# The serial tests open their own pty, which Mono's SerialPort accepts through the board
# stand-in's ioctl shim (stubs/board/ioctlshim.c), preloaded here.
set -e
here=$(cd "$(dirname "$0")" && pwd)
out="$here/out-tests"
dotnet build "$here/Tests/Tests.csproj" -o "$out" -v q -nologo
gcc -shared -fPIC -o "$out/ioctlshim.so" "$here/stubs/board/ioctlshim.c" -ldl
# The runner runs from a copy in the output, so what the tests write beside it stays there. The
# firmware uploader runs avrdude.exe beside it with -C avrdude.conf, linked as start.sh does.
cp "$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net452/"* "$out/"
cd "$out"
ln -sf "$(command -v avrdude)" avrdude.exe
ln -sf /etc/avrdude.conf avrdude.conf
set +e
LD_PRELOAD="$out/ioctlshim.so" MONO_IOMAP=all xvfb-run -a mono xunit.console.exe Tests.dll -parallel none "$@" >test.log 2>&1
rc=$?
set -e
grep -v "^ALSA lib" test.log
line=$(grep "Tests  Total:" test.log | tail -n 1)
total=$(echo "$line" | sed 's/.*Total: \([0-9]*\).*/\1/')
failed=$(echo "$line" | sed 's/.*Failed: \([0-9]*\).*/\1/')
errors=$(echo "$line" | sed 's/.*Errors: \([0-9]*\).*/\1/')
skipped=$(echo "$line" | sed 's/.*Skipped: \([0-9]*\).*/\1/')
echo "$((total - failed - errors - skipped)) passed, $((failed + errors)) failed"
exit $rc
