#!/usr/bin/env bash
# Starts the database servers that the tests of WelteriaToolsDb (004) reach on localhost, MariaDB
# and Firebird 3 (Debian's mariadb-server and firebird3.0-server), and sets the test accounts:
# ortho/ortho on MariaDB (databases named ortho...), SYSDBA/masterkey on Firebird (the library's
# default; only SYSDBA may create a database on Firebird 3). Run as root; running it again is
# harmless.
set -euo pipefail

service mariadb start
for hote in localhost 127.0.0.1; do
	mysql -e "CREATE USER IF NOT EXISTS 'ortho'@'$hote' IDENTIFIED BY 'ortho';
		GRANT ALL PRIVILEGES ON \`ortho%\`.* TO 'ortho'@'$hote';"
done

service firebird3.0 start
# The package keeps the SYSDBA password in this file (drawn at random when installed unattended);
# it is changed the way the package does it: in the server, then in the file.
fichier=/etc/firebird/3.0/SYSDBA.password
. "$fichier"
if [ "$ISC_PASSWORD" != masterkey ]; then
	base=/tmp/ortho-sysdba.fdb
	for essai in $(seq 1 30); do
		rm -f "$base"
		if isql-fb -q -user SYSDBA -password "$ISC_PASSWORD" <<SQL
CREATE DATABASE 'localhost:$base';
CREATE OR ALTER USER SYSDBA PASSWORD 'masterkey';
COMMIT;
DROP DATABASE;
SQL
		then break; fi
		[ "$essai" -lt 30 ] || exit 1
		sleep 1
	done
	sed -i 's/^ *ISC_PASSWORD=.*/ISC_PASSWORD="masterkey"/' "$fichier"
fi
