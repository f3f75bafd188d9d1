#!/usr/bin/env bash
# Lays out a folder the service runs from: QuantumCloudBackupService.exe and what it loads, ProgressDb.mdb
# made from ProgressDb.sql, an empty Loglar/ and the backup-program stand-in "Quantum Cloud Backup.exe".
# Usage: 002_QuantumCloudBackupService/kur.sh <folder>
set -eo pipefail
hedef=${1:?usage: kur.sh <folder>}
cd "$(dirname "$0")/.."
dotnet build 002_QuantumCloudBackupService/QuantumCloudBackupService.csproj -nologo -v q
dotnet build stubs/BackupProgram/QuantumCloudBackup.csproj -nologo -v q
mkdir -p "$hedef/Loglar"
cp -r 002_QuantumCloudBackupService/bin/Debug/net48/. stubs/BackupProgram/bin/Debug/net48/. "$hedef/"
[ -f "$hedef/ProgressDb.mdb" ] || sqlite3 "$hedef/ProgressDb.mdb" < "$hedef/ProgressDb.sql"
echo "laid out in $hedef"
