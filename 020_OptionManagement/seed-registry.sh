#!/usr/bin/env bash
# The machine registry values an installer writes that the programs read (install folders and versions, the codec's
# filter folder: the stand-ins of stubs/Filter, which the build puts in out/Filter), for Mono: sets each one that is missing.
# Usage: seed-registry.sh [install folder, default ../out]. Mono keeps HKLM in /etc/mono/registry, or in $MONO_REGISTRY_PATH.
set -euo pipefail
dir=$(realpath -m "${1:-$(dirname "$0")/../out}")
csharp -e '
var values = new object[,] {
	{ @"SOFTWARE\Minoza\DSSPlayerPro\Install", "InstallMode", 0 },
	{ @"SOFTWARE\Minoza\DSSPlayerPro\Install", "ConfigManagementMode", 0 },
	{ @"SOFTWARE\Minoza\DSSPlayerPro\Dictation Module\Install", "Path", "'"$dir"'" },
	{ @"SOFTWARE\Minoza\DSSPlayerPro\Dictation Module\Install", "Version", "1.0.0.0" },
	{ @"SOFTWARE\Minoza\DSSPlayerPro\Transcription Module\Install", "Path", "'"$dir"'" },
	{ @"SOFTWARE\Minoza\DSSPlayerPro\Transcription Module\Install", "Version", "1.0.0.0" },
	{ @"SOFTWARE\Minoza\DSSCodec\Install", "Path", "'"$dir"'/Filter" },
	{ @"SOFTWARE\Microsoft\Windows\CurrentVersion", "MediaPathUnexpanded", "/usr/share/sounds" },
};
for (int i = 0; i < values.GetLength(0); i++) {
	var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey((string)values[i, 0]);
	if (k.GetValue((string)values[i, 1]) == null) k.SetValue((string)values[i, 1], values[i, 2]);
	k.Close();
}
'
