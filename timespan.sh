#!/usr/bin/env bash
# Builds and starts TImeSpan Creator under Mono, with the stand-in for TI Connect's registry keys:
#   TIMESPAN_DATA      TI Connect's user data folder (default ~/MyTIData; created if missing)
#   TIMESPAN_REGISTRY  the registry folder that Mono reads (default ~/.timespan/registry)
#   TIMESPAN_CALC      the folder that stands in for the connected calculator (default
#                      ~/TICalculator; connected while it exists), TIMESPAN_CALC_PRODUCT its
#                      product name (default TI-84Plus)
#   TIMESPAN_CLASS     the folder that stands in for the class network (default ~/TIClass)
#   TIMESPAN_NO_TICONNECT=1  leaves the TI Connect keys out, as on a machine without TI Connect
set -e
root=$(cd "$(dirname "$0")" && pwd)
dotnet build "$root/src/TImeSpan.csproj" -c Release -v q -nologo >&2
bin="$root/src/bin/Release/net48"
data=${TIMESPAN_DATA:-$HOME/MyTIData}
reg=${TIMESPAN_REGISTRY:-$HOME/.timespan/registry}
mkdir -p "$data"

# key PATH [NAME VALUE]...: a registry key, one folder a key, and its string values.
key() {
	mkdir -p "$reg/$1"
	local dir="$reg/$1"; shift
	{
		printf '<values>'
		while [ $# -gt 1 ]; do
			printf '<value name="%s" type="string">%s</value>' "$1" "$2"; shift 2
		done
		printf '</values>\n'
	} > "$dir/values.xml"
}
rm -rf "$reg"
if [ "${TIMESPAN_NO_TICONNECT:-}" != 1 ]; then
	key "ClassesRoot/ti connect"
	key "LocalMachine/software/calteza/ti connect/default directory/userdatapath" "" "$data"
	key "LocalMachine/software/calteza/timespan" "Installation Directory" "$bin"
	key "LocalMachine/software/calteza/ti connect/creators/timespan creator" Kind TImeSpan.Topic Path "$root/timespan.sh"
	key "LocalMachine/software/calteza/ti connect/device" Folder "${TIMESPAN_CALC:-$HOME/TICalculator}" Product "${TIMESPAN_CALC_PRODUCT:-TI-84Plus}"
	key "LocalMachine/software/calteza/ti connect/class" Folder "${TIMESPAN_CLASS:-$HOME/TIClass}"
	for program in DeviceExplorer CharacterMap; do
		key "LocalMachine/software/calteza/ti connect/programs/${program,,}" Path "$(command -v mono)" Arguments "$bin/TIConnectPrograms.exe $program"
	done
fi
mkdir -p "$reg/LocalMachine" "$reg/ClassesRoot"

export MONO_REGISTRY_PATH="$reg" MONO_IOMAP=all LD_LIBRARY_PATH="$bin/native${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
exec mono "$bin/TImeSpan.exe" "$@"
