#!/usr/bin/env bash
# Lays out the site folder (gitignored) from the built projects, so that tools/site/start-site.sh can serve it:
#   bin/              the built assemblies of the site, of every layer and of the stand-ins (with the native .so
#                     stand-ins and their *.dll.config dllmaps), and one *.compiled file per ASP.* class
#   PrecompiledApp.config   makes Mono's BuildManager read bin/*.compiled (a precompiled site: the ASP.* classes are
#                     served by AppRelativeVirtualPath without markup files; other paths compile their markup files)
#   web.config, Web.sitemap  from site-config/ (@REPO@ -> the repository's absolute path)
#   markup            the .aspx/.ascx of the first commit at the virtual paths their classes expect
#                     (tools/site/markup-paths.tsv), the markup written for the code-behind-only pages and controls
#                     (site-markup/<virtual path>), and a one-line stub for each precompiled .ascx/.master path that has
#                     no file (a <%@ Register Src %> needs a file there; the class still comes from bin/*.compiled)
#   App_Themes/<name> for each ASP theme class; Resources, ProductSettings, ProductInformation linked to sample/
# Usage: tools/site/make-site.sh [SITE_DIR] [Debug|Release]     (run after dotnet build)
set -u
repo="$(cd "$(dirname "$0")/../.." && pwd)"
site="${1:-$repo/site}"
cfg="${2:-Debug}"
mkdir -p "$site"
site="$(cd "$site" && pwd)"

command -v python3 >/dev/null 2>&1 || { apt-get install -y -qq python3 >/dev/null 2>&1 || { apt-get update -qq && apt-get install -y -qq python3 >/dev/null; }; } || exit 1

# 1. assemblies: the outputs of every library project and stand-in (each holds its references, so this is the
#    union of the dependency closure); the two desktop programs are not part of the site
rm -rf "$site/bin"
mkdir -p "$site/bin"
n=0
for out in "$repo"/projects/*/bin/"$cfg"/net48 "$repo"/stubs/*/bin/"$cfg"/net48; do
    [ -d "$out" ] || continue
    case "$out" in
        */projects/UpdateSetup/*|*/projects/Selvivik.TellMeMore.Browser/*) continue ;;
    esac
    find "$out" -maxdepth 1 -type f \( -name '*.dll' -o -name '*.pdb' -o -name '*.so' -o -name '*.dll.config' \) \
        -exec cp -p -u {} "$site/bin/" \;
    n=$((n + 1))
done
echo "bin: $(ls "$site/bin" | grep -c '\.dll$') assemblies from $n build outputs"

# 2. precompiled-site marker and the map of the ASP.* classes
cat > "$site/PrecompiledApp.config" <<'EOF'
<precompiledApp version="2" updatable="false"/>
EOF
python3 "$repo/tools/site/gen-compiled.py" "$repo" "$site/bin" || exit 1

# 3. configuration
for f in web.config Web.sitemap; do
    [ -f "$repo/site-config/$f" ] && sed -e "s#@REPO@#$repo#g" -e "s#database=tellmemore;#database=${TMM_DB:-tellmemore};#" \
        -e "s#127.0.0.1:8080#127.0.0.1:${SITE_PORT:-8080}#g" \
        "$repo/site-config/$f" > "$site/$f"
done
mkdir -p "$site/App_Data/Temp" "$site/App_Data/Tools/CabWiz"
# the cab wizard the PDA export runs (ToolsPath + CabWiz\cabwiz.exe): the stand-in of stubs/CabWiz
cp -p "$repo/stubs/CabWiz/bin/$cfg/net48/cabwiz.exe" "$site/App_Data/Tools/CabWiz/" 2>/dev/null

# 4. folders of the sample product that the code reaches under the site root (WebSite + ResourcesPath, ...)
for d in Resources ProductSettings ProductInformation; do
    rm -rf "$site/$d"
    if [ -d "$repo/sample/$d" ]; then ln -s "$repo/sample/$d" "$site/$d"; else mkdir -p "$site/$d"; fi
done

# 5. markup: first-commit files, then the written ones (which win), then stubs for precompiled controls/masters
while IFS=$'\t' read -r src vpath; do
    case "$src" in ''|'#'*) continue ;; esac
    mkdir -p "$(dirname "$site/$vpath")"
    cp "$repo/$src" "$site/$vpath"
done < "$repo/tools/site/markup-paths.tsv"
if [ -d "$repo/site-markup" ]; then
    cp -r "$repo/site-markup/." "$site/"
fi
python3 "$repo/tools/site/gen-compiled.py" "$repo" "$site/bin" --list | while IFS=$'\t' read -r vpath assembly type; do
    case "$vpath" in
        /App_Themes/*) mkdir -p "$site$vpath" ;;
        *.ascx|*.master)
            [ -e "$site$vpath" ] && continue
            mkdir -p "$(dirname "$site$vpath")"
            directive=Control; case "$vpath" in *.master) directive=Master ;; esac
            echo "<%@ $directive Language=\"C#\" ClassName=\"${type#ASP.}_stub\" Inherits=\"$type\" %>" > "$site$vpath" ;;
    esac
done
echo "site laid out in $site ($(find "$site" -name '*.aspx' -o -name '*.ascx' -o -name '*.master' | wc -l) markup files)"
