#!/usr/bin/env python3
"""Lists the first commit's .cs files that no project of Reports.slnx compiles.

A first-commit file whose path is gone counts as compiled when git sees it renamed to a compiled
file, or a compiled file has the same content or, failing that, the same file name (it was moved). Run from anywhere in the checkout.
"""
import json
import os
import subprocess
import sys
import xml.etree.ElementTree as ET


def run(args, cwd):
    return subprocess.run(args, cwd=cwd, check=True, capture_output=True, text=True).stdout


def blob_id(path, root):
    return run(["git", "hash-object", path], root).strip()


def evaluate(project, root, framework=None):
    args = ["dotnet", "msbuild", project, "-nologo", "-getItem:Compile",
            "-getProperty:TargetFrameworks"]
    if framework:
        args.append("-p:TargetFramework=" + framework)
    data = json.loads(run(args, root))
    files = {os.path.realpath(i["FullPath"]) for i in data.get("Items", {}).get("Compile", [])}
    return files, data.get("Properties", {}).get("TargetFrameworks", "")


def compiled_files(root):
    projects = [p.get("Path") for p in ET.parse(os.path.join(root, "Reports.slnx")).iter("Project")]
    compiled = set()
    for project in projects:
        files, frameworks = evaluate(project, root)
        compiled |= files
        for framework in filter(None, (f.strip() for f in frameworks.split(";"))):
            compiled |= evaluate(project, root, framework)[0]
    return compiled


def main():
    root = run(["git", "rev-parse", "--show-toplevel"], os.getcwd()).strip()
    first = run(["git", "rev-list", "--max-parents=0", "HEAD"], root).split()[0]
    listing = run(["git", "ls-tree", "-r", first], root).splitlines()
    originals = {}
    for line in listing:
        meta, path = line.split("\t", 1)
        if path.endswith(".cs"):
            originals[path] = meta.split()[2]
    renames = run(["git", "diff", "--name-status", "-M", "--diff-filter=R", first, "HEAD"], root)
    renamed = dict(line.split("\t")[1:3] for line in renames.splitlines())
    compiled = compiled_files(root)
    names = {os.path.basename(f) for f in compiled}
    blobs = None
    missing = []
    for path in sorted(originals):
        full = os.path.realpath(os.path.join(root, path))
        if full in compiled:
            continue
        if not os.path.exists(full):
            if os.path.realpath(os.path.join(root, renamed.get(path, path))) in compiled:
                continue
            if blobs is None:
                blobs = {blob_id(f, root) for f in compiled if os.path.exists(f)}
            if originals[path] in blobs or os.path.basename(path) in names:
                continue
        missing.append(path)
    for path in missing:
        print(path)
    print("%d of %d first-commit .cs files are not compiled" % (len(missing), len(originals)),
          file=sys.stderr)


if __name__ == "__main__":
    main()
