#!/usr/bin/env bash
# Stand-in for the tour's content server: packs the blank placeholder pictures in files/ into
# android.zip, the archive the download screen fetches on Android, and serves it over HTTP on
# 127.0.0.1. Usage: serve.sh [PORT] (default 8765); the app finds it through
# GUIDE_CONTENT_URL=http://127.0.0.1:PORT/
set -e
here=$(cd "$(dirname "$0")" && pwd)
www=$(mktemp -d)
cd "$here/files"
python3 - "$www/android.zip" <<'PY'
import os, sys, zipfile
with zipfile.ZipFile(sys.argv[1], "w") as archive:
    for root, _, names in os.walk("."):
        for name in sorted(names):
            path = os.path.join(root, name)
            archive.write(path, os.path.relpath(path))
PY
exec python3 -m http.server "${1:-8765}" --bind 127.0.0.1 --directory "$www"
