#!/usr/bin/env bash
# One command from a clean clone (after `dotnet build TellMeMore.sln`), as root: the sample site on
# http://127.0.0.1:8080/TellMeMore/ (or PORT), served by nginx + fastcgi-mono-server4 with MONO_IOMAP=all.
#   1. MariaDB started, database tellmemore created and loaded from database/schema.sql (database/create-db.sh)
#   2. the sample product written to sample/ and database/sample-product.sql (tools/SampleProduct), and its rows loaded
#   3. site/ laid out (tools/site/make-site.sh)
#   4. the sample users created as the code creates them (tools/SampleUsers: a host, a client, the local pupil
#      "sample-pupil", who has no password); no licence or activation key is stored
#   5. the site served (tools/site/start-site.sh; `tools/site/start-site.sh stop` stops it)
# Usage: tools/site/run-site.sh [PORT]     (TMM_DB: the database, default tellmemore)
set -u
repo="$(cd "$(dirname "$0")/../.." && pwd)"
port="${1:-8080}"
cd "$repo" || exit 1
for exe in tools/SampleProduct/bin/Debug/net48/SampleProduct.exe tools/SampleUsers/bin/Debug/net48/SampleUsers.exe; do
    [ -f "$exe" ] || { echo "$exe is missing: run dotnet build TellMeMore.sln first" >&2; exit 1; }
done

bash tools/site/start-site.sh stop "$port"
sh database/create-db.sh || exit 1
mono tools/SampleProduct/bin/Debug/net48/SampleProduct.exe sample database/sample-product.sql --strings . || exit 1
mysql "${TMM_DB:-tellmemore}" < database/sample-product.sql || exit 1
# The product's service addresses (activation_url: test pages, licence service, live support, registration, FAQ, store;
# the FAQ, editor site and updates addresses) point at this machine and port, where start-site.sh serves the test-server
# stand-in; the licence and activation functions stay refused.
mysql "${TMM_DB:-tellmemore}" -e "SET @url = 'http://127.0.0.1:$port/activation/'; UPDATE t_products SET activation_url = @url,
    online_faqs_url = CONCAT(@url, 'OnlineFaq.aspx'), internet_site_url = CONCAT(@url, 'EditorSite.aspx'), update_url = CONCAT(@url, 'Updates.aspx');" || exit 1
SITE_PORT="$port" bash tools/site/make-site.sh || exit 1
# The users are made inside an ASP.NET application over site/ (its web.config and bin/), where the program must be.
cp tools/SampleUsers/bin/Debug/net48/SampleUsers.exe site/bin/ &&
    (cd site && MONO_IOMAP=all LD_LIBRARY_PATH="$repo/site/bin" mono bin/SampleUsers.exe . sample-pupil) || exit 1
bash tools/site/start-site.sh site "$port"
