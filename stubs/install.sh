#!/usr/bin/env bash
# Installs the stand-in game, as the game's installer does: puts the install in a folder (by
# default game/ beside stubs/, which git ignores) and writes the install path into the registry
# value the editor reads. It also builds the stand-in for Windows' version.dll (build/libversion.so),
# which the editor's build copies beside the program. Needs Mono (mcs, csharp) and a C compiler;
# writing the registry needs root.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
target=$(mkdir -p "${1:-$here/../game}" && cd "${1:-$here/../game}" && pwd)

# The game's files: data, mods, the game and its map compiler.
cp -R "$here/game/." "$target/"
mcs -nologo -out:"$target/se5.exe" "$here/se5.cs"
mkdir -p "$target/Utilities/mapcompiler"
mcs -nologo -out:"$target/Utilities/mapcompiler/SE5MapCompiler.exe" "$here/SE5MapCompiler.cs"

# The planet pictures: 42-pixel tiles, 30 to a row, 2 rows, as a 24-bit BMP. The art is missing,
# so every tile is a blank grey placeholder (not black: black is the pictures' transparent colour).
le32() { printf "\\x$(printf %02x $(($1 & 255)))\\x$(printf %02x $(($1 >> 8 & 255)))\\x$(printf %02x $(($1 >> 16 & 255)))\\x$(printf %02x $(($1 >> 24 & 255)))"; }
width=1260 height=84
mkdir -p "$target/Pictures/Planets"
{
  printf 'BM'; le32 $((54 + width * height * 3)); le32 0; le32 54
  le32 40; le32 $width; le32 $height; printf '\x01\x00\x18\x00'; le32 0; le32 $((width * height * 3)); le32 2835; le32 2835; le32 0; le32 0
  head -c $((width * height * 3)) /dev/zero | tr '\0' '\200'
} > "$target/Pictures/Planets/Planets.bmp"

# Windows' version.dll stand-in.
mkdir -p "$here/../build"
cc -shared -fPIC -O2 -o "$here/../build/libversion.so" "$here/version.c"

# The registry value the game's installer writes.
csharp -e "Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@\"SOFTWARE\\Strategy First\\Space Empires V\").SetValue(\"Install Path\", @\"$target\");"
echo "Stand-in game installed in $target"
