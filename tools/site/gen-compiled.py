#!/usr/bin/env python3
"""Writes the bin/*.compiled map of the precompiled site (Mono's BuildManager reads it when the site root holds
PrecompiledApp.config): one <preserve> file per ASP.* class of the built projects, mapping the class's
AppRelativeVirtualPath (set in its constructor) to assembly + type; the page themes (ASP.* : PageTheme) map to
/App_Themes/<name> and ASP.global_asax to /global.asax.
The classes are found in the C# files of projects/*/*.csproj (Compile items that are not commented out), so a
class is mapped only if it is built, and in the assembly that builds it.
    gen-compiled.py <repo> <site/bin> [--list]      (--list prints "virtualPath<TAB>assembly<TAB>type")
"""
import os
import re
import sys

COMMENT_XML = re.compile(r'<!--.*?-->', re.S)
COMPILE = re.compile(r'<Compile\s+Include="([^"]+)"')
ASSEMBLY = re.compile(r'<AssemblyName>([^<]+)</AssemblyName>')
NAMESPACE = re.compile(r'\bnamespace\s+([\w.]+)\s*[;{]')
CLASS = re.compile(r'\bclass\s+(\w+)\s*(?::\s*([\w.:<>, ]+?))?\s*(?:\{|$|where\b)', re.M)
VPATH = re.compile(r'AppRelativeVirtualPath\s*=\s*((?:@?"[^"]*"\s*\+?\s*)+);')
STRING = re.compile(r'@?"([^"]*)"')


def strip_comments(text):
    # drop // and /* */ comments but keep string literals (paths hold no comment markers)
    out, i, n = [], 0, len(text)
    while i < n:
        c = text[i]
        if c == '"':
            j = i + 1
            verbatim = i > 0 and text[i - 1] == '@'
            while j < n:
                if text[j] == '\\' and not verbatim:
                    j += 2
                    continue
                if text[j] == '"':
                    if verbatim and j + 1 < n and text[j + 1] == '"':
                        j += 2
                        continue
                    break
                j += 1
            out.append(text[i:j + 1])
            i = j + 1
        elif text.startswith('//', i):
            j = text.find('\n', i)
            i = n if j < 0 else j
        elif text.startswith('/*', i):
            j = text.find('*/', i + 2)
            i = n if j < 0 else j + 2
        else:
            out.append(c)
            i += 1
    return ''.join(out)


def classes_of(path):
    """(namespace, class, bases, body) for each class declared in the file, the body running to the next class."""
    try:
        text = strip_comments(open(path, encoding='utf-8-sig', errors='replace').read())
    except OSError:
        return []
    spaces = [(m.start(), m.group(1)) for m in NAMESPACE.finditer(text)]
    found = list(CLASS.finditer(text))
    result = []
    for k, m in enumerate(found):
        ns = ''
        for pos, name in spaces:
            if pos < m.start():
                ns = name
        end = found[k + 1].start() if k + 1 < len(found) else len(text)
        result.append((ns, m.group(1), (m.group(2) or '').strip(), text[m.end():end]))
    return result


def entries(repo):
    seen = {}
    for proj in sorted(os.listdir(os.path.join(repo, 'projects'))):
        pdir = os.path.join(repo, 'projects', proj)
        csproj = os.path.join(pdir, proj + '.csproj')
        if not os.path.isfile(csproj):
            continue
        xml = COMMENT_XML.sub('', open(csproj, encoding='utf-8-sig').read())
        m = ASSEMBLY.search(xml)
        assembly = m.group(1) if m else proj
        for inc in COMPILE.findall(xml):
            path = os.path.normpath(os.path.join(pdir, inc.replace('\\', '/')))
            for ns, name, bases, body in classes_of(path):
                if ns != 'ASP':
                    continue
                full = 'ASP.' + name
                if name == 'global_asax':
                    seen[full] = ('8', '/global.asax', assembly, full)
                    continue
                if re.search(r'\bPageTheme\b', bases):
                    seen[full] = ('3', '/App_Themes/' + name, assembly, full)
                    continue
                v = VPATH.search(body)
                if not v:
                    continue
                vpath = ''.join(STRING.findall(v.group(1)))
                if not vpath.startswith('~/'):
                    continue
                kind = '2' if vpath.lower().endswith('.ashx') else '3'
                seen[full] = (kind, vpath[1:], assembly, full)
    return sorted(seen.values(), key=lambda e: e[1].lower())


def main():
    if len(sys.argv) < 3:
        sys.exit(__doc__)
    repo, bindir = sys.argv[1], sys.argv[2]
    items = entries(repo)
    if '--list' in sys.argv:
        for kind, vpath, assembly, typ in items:
            print('%s\t%s\t%s' % (vpath, assembly, typ))
        return
    os.makedirs(bindir, exist_ok=True)
    for old in os.listdir(bindir):
        if old.endswith('.compiled'):
            os.remove(os.path.join(bindir, old))
    for kind, vpath, assembly, typ in items:
        name = re.sub(r'[^A-Za-z0-9_.]', '_', typ[4:]) + '.compiled'
        with open(os.path.join(bindir, name), 'w', encoding='utf-8') as f:
            # resultType must be the first attribute: Mono's BuildManager reads the attributes in order
            f.write('<?xml version="1.0" encoding="utf-8"?>\n'
                    '<preserve resultType="%s" virtualPath="%s" hash="0" filehash="0" flags="110000" '
                    'assembly="%s" type="%s">\n</preserve>\n' % (kind, vpath, assembly, typ))
    print('%d .compiled entries written to %s' % (len(items), bindir))


if __name__ == '__main__':
    main()
