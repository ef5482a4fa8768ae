#!/usr/bin/env bash
# Starts a local MariaDB (Debian's mariadbd) on 127.0.0.1, creates the point of sale's database and
# user, and writes the Varejo.Config (Varejo.BancoDados ArmazenadorConfiguracaoBanco: DataContract XML of
# ConfiguracaoBanco) that the executor and the tests read.
#   bash scripts/mariadb-setup.sh [DIR...]   also copies Varejo.Config into each DIR (e.g. the executor's bin)
# Settings (environment): VAREJO_DB_DIR (/tmp/varejo-mariadb), VAREJO_DB_PORT (3306), VAREJO_DB_NAME (varejo),
# VAREJO_DB_USER (varejo), VAREJO_DB_PASSWORD (when unset, a random one kept in DIR/senha). Runs again safely: a running server is reused.
# The user may also create and drop the database "teste_<name>", which the tests deploy into.
set -euo pipefail
DIR=${VAREJO_DB_DIR:-/tmp/varejo-mariadb}
PORT=${VAREJO_DB_PORT:-3306}
NOME=${VAREJO_DB_NAME:-varejo}
USUARIO=${VAREJO_DB_USER:-varejo}
CNF=$DIR/my.cnf
mkdir -p "$DIR/data"
[ -s "$DIR/senha" ] || head -c 12 /dev/urandom | od -An -tx1 | tr -d ' \n' > "$DIR/senha"
SENHA=${VAREJO_DB_PASSWORD:-$(cat "$DIR/senha")}

cat > "$CNF" <<EOF
[client]
socket=$DIR/mysqld.sock
[mysqld]
user=root
datadir=$DIR/data
socket=$DIR/mysqld.sock
pid-file=$DIR/mysqld.pid
log-error=$DIR/mysqld.log
port=$PORT
bind-address=127.0.0.1
skip-name-resolve
# Table names as on Windows, where the code was written: "venda" and "VENDA" are one table.
lower_case_table_names=1
character-set-server=utf8mb4
collation-server=utf8mb4_general_ci
EOF

if ! mariadb-admin --defaults-file="$CNF" -uroot ping >/dev/null 2>&1; then
  if [ ! -d "$DIR/data/mysql" ]; then
    mariadb-install-db --defaults-file="$CNF" --skip-test-db >"$DIR/install.log" 2>&1
  fi
  setsid mariadbd --defaults-file="$CNF" >/dev/null 2>&1 < /dev/null &
  for _ in $(seq 1 60); do
    mariadb-admin --defaults-file="$CNF" -uroot ping >/dev/null 2>&1 && break
    sleep 0.5
  done
  mariadb-admin --defaults-file="$CNF" -uroot ping >/dev/null
fi

mariadb --defaults-file="$CNF" -uroot <<EOF
CREATE DATABASE IF NOT EXISTS \`$NOME\` CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS '$USUARIO'@'127.0.0.1' IDENTIFIED BY '$SENHA';
CREATE USER IF NOT EXISTS '$USUARIO'@'localhost' IDENTIFIED BY '$SENHA';
ALTER USER '$USUARIO'@'127.0.0.1' IDENTIFIED BY '$SENHA';
ALTER USER '$USUARIO'@'localhost' IDENTIFIED BY '$SENHA';
GRANT ALL PRIVILEGES ON \`$NOME\`.* TO '$USUARIO'@'127.0.0.1', '$USUARIO'@'localhost';
GRANT ALL PRIVILEGES ON \`teste\_$NOME\`.* TO '$USUARIO'@'127.0.0.1', '$USUARIO'@'localhost';
FLUSH PRIVILEGES;
EOF

xml() { printf '%s' "$1" | sed 's/&/\&amp;/g; s/</\&lt;/g; s/>/\&gt;/g'; }
cat > "$DIR/Varejo.Config" <<EOF
<ConfiguracaoBanco xmlns="http://schemas.datacontract.org/2004/07/Varejo.BancoDados.Setup" xmlns:i="http://www.w3.org/2001/XMLSchema-instance"><_x003C_NomeInstancia_x003E_k__BackingField>$(xml "$NOME")</_x003C_NomeInstancia_x003E_k__BackingField><_x003C_Porta_x003E_k__BackingField>$PORT</_x003C_Porta_x003E_k__BackingField><_x003C_Senha_x003E_k__BackingField>$(xml "$SENHA")</_x003C_Senha_x003E_k__BackingField><_x003C_Servico_x003E_k__BackingField i:nil="true"/><_x003C_TipoBanco_x003E_k__BackingField>MySql</_x003C_TipoBanco_x003E_k__BackingField><_x003C_Url_x003E_k__BackingField>127.0.0.1</_x003C_Url_x003E_k__BackingField><_x003C_Usuario_x003E_k__BackingField>$(xml "$USUARIO")</_x003C_Usuario_x003E_k__BackingField></ConfiguracaoBanco>
EOF
for destino in "$@"; do
  mkdir -p "$destino" && cp "$DIR/Varejo.Config" "$destino/"
done
echo "MariaDB on 127.0.0.1:$PORT (pid $(cat "$DIR/mysqld.pid")), database $NOME; Varejo.Config in $DIR${*:+ and $*}"
