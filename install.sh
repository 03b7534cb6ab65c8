#!/bin/bash
# Installs the Debian packages that DJVUMigrator, its stand-ins and its tests need, when missing.
set -e
packages="mono-devel libgdiplus xvfb xauth djvulibre-bin"
missing=""
for package in $packages; do
    dpkg -s "$package" >/dev/null 2>&1 || missing="$missing $package"
done
if [ -n "$missing" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $missing
fi
