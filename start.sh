#!/bin/bash
# Builds and starts the program in run/ with the Test Unit stand-in; its options may follow
# (e.g. --id MES5 --serial 1234567). With --simulate it starts with no unit: simulation mode.
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -O2 -o stubs/ecgunit/ptyioctl.so stubs/ecgunit/ptyioctl.c -ldl
dotnet build src/Multichannel_ECG.csproj -nologo -v q
mkdir -p run && cd run
rm -f 'c:\DORVORIX\MECG_COMPORT.txt'
if [ "$1" = "--simulate" ]; then
    printf none > 'c:\DORVORIX\MECG_COMPORT.txt'
else
    python3 ../stubs/ecgunit/ecgunit.py --csv unit.csv "$@" > unit.log &
    trap "kill $!" EXIT
    while [ ! -s 'c:\DORVORIX\MECG_COMPORT.txt' ]; do sleep 0.1; done
fi
LD_PRELOAD="$PWD/../stubs/ecgunit/ptyioctl.so" mono ../src/bin/Debug/net48/Multichannel_ECG.exe
