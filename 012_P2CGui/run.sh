#!/usr/bin/env bash
# Starts P2CGui from its output folder with the embedded Firebird that opening a case needs (as .ci/test
# sets it up for the tests): libfbembed.so is libfbclient, a Firebird root beside the program lets it load
# the UDF stand-in (UdfAccess), and a fresh lock folder. Arguments go to P2CGui.exe.
set -euo pipefail
cd "$(dirname "$0")/bin/Debug"
arch=$(gcc -print-multiarch)
ln -sfn /usr/lib/$arch/libfbclient.so.2 libfbembed.so
mkdir -p firebird
for f in /usr/lib/$arch/firebird/3.0/*; do [ "$(basename "$f")" = firebird.conf ] || ln -sfn "$f" firebird/; done
printf 'UdfAccess = Restrict %s\n' "$PWD" > firebird/firebird.conf
export LD_LIBRARY_PATH="$PWD${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}" FIREBIRD="$PWD/firebird" FIREBIRD_LOCK="$(mktemp -d)"
# Cooperative thread suspension: Mono's default signals leave errno at EINTR, on which embedded
# Firebird 3.0 loops for ever when it opens a shared file (closing a case), as in .ci/test.
export MONO_IOMAP=all MONO_THREADS_SUSPEND=coop
exec mono P2CGui.exe "$@"
