#!/usr/bin/env bash
# The device: lays out a phone's file system and registry under ROOT and runs a program there.
#   device/device.sh ROOT [--standard] [PROGRAM [ARGS...]]
# ROOT is laid out once (from the build in out/SlidingAlbums): Windows/ with the wallpaper and the
# home screen's form, Storage Card/Music, Program Files/SlidingAlbums, and the registry of such a
# phone (Windows Mobile Professional; --standard: Standard, with a home screen scheme file).
# PROGRAM is a path under Program Files/SlidingAlbums, e.g. SlidingAlbums.exe or CHome/config.exe;
# it runs under Mono with the device root as its current folder.
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
root=${1:?usage: device.sh ROOT [--standard] [PROGRAM [ARGS...]]}; shift
standard=0
if [ "${1:-}" = --standard ]; then standard=1; shift; fi
mkdir -p "$root"; root=$(cd "$root" && pwd)
install="$root/Program Files/SlidingAlbums"

value() {  # value NAME TYPE DATA: one registry value in Mono's file format
  printf '<value name="%s"\ntype="%s">%s</value>\n' "$1" "$2" "$3"
}
key() {  # key DIR VALUES...: writes a key's values.xml (Mono keeps key names lower-case)
  mkdir -p "$1"; { echo "<values>"; shift; for v in "$@"; do echo "$v"; done; echo "</values>"; } > "$1/values.xml"
}

if [ ! -d "$install" ]; then
  [ -f "$here/../out/SlidingAlbums/SlidingAlbums.exe" ] || { echo "build first: dotnet build SlidingAlbums.sln" >&2; exit 1; }
  mkdir -p "$root/Windows" "$root/Storage Card/Music" "$root/Program Files"
  cp -r "$here/../out/SlidingAlbums" "$install"
  cp "$here/Windows/wallpaper.jpg" "$here/Windows/Titanium_480x800.cpr" "$root/Windows/"
  plugins="Home;Phone;Messaging;Music"
  hklm="$root/registry/LocalMachine"; hkcu="$root/home/.mono/registry/CurrentUser"
  if [ $standard = 1 ]; then
    cp "$here/Windows/home.scheme" "$root/Windows/"
    key "$hklm/software/microsoft/chome" "$(value Plugins string "$plugins")"
    key "$hkcu/controlpanel/home" "$(value BgImage string 'Windows\wallpaper.jpg')" "$(value Scheme string "$root/Windows/home.scheme")"
  else
    key "$hklm/software/microsoft/chome" "$(value Plugins string "$plugins")" "$(value DefaultXML string 'Windows\Titanium_480x800.cpr')"
    key "$hkcu/controlpanel/home" "$(value BgImage string 'Windows\wallpaper.jpg')"
  fi
  key "$hklm/nls" "$(value DefaultLCID int 1033)"
  key "$hklm/security/chome/defaultsettings" "$(value Plugins string "$plugins")"
  key "$hkcu/software"
fi

[ $# -gt 0 ] || exit 0
program=$1; shift
cd "$root"
# MONO_PATH: a program that another starts with the phone's path (…\SlidingAlbums.exe) finds its libraries.
export HOME="$root/home" MONO_REGISTRY_PATH="$root/registry" MONO_IOMAP=all MONO_PATH="$install"
exec mono "$install/$program" "$@"
