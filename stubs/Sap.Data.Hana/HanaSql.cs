// Substituto do provider ADO.NET do SAP HANA (Sap.Data.Hana): a tradução do SQL do HANA para o do PostgreSQL.
// Só muda o que o PostgreSQL não aceita: parâmetros ? e :nome, CREATE COLUMN TABLE, ALTER TABLE .. ADD (..) e
// ALTER (..), os tipos de coluna do HANA, CURRENT_IDENTITY_VALUE(), "schema"."sequência".CURRVAL.
// DUMMY, as visões de catálogo (SCHEMAS, M_CS_TABLES, M_CS_COLUMNS, M_CS_ALL_COLUMNS, PROCEDURES, FUNCTIONS, SYS.TABLES,
// SEQUENCES, TABLE_COLUMNS) e as funções do HANA (DAYS_BETWEEN, ADD_DAYS, TO_NVARCHAR, IFNULL com o texto vazio numa data, TO_CHAR...)
// ficam no schema sys, com o = entre texto e número, que o HANA compara como números.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace Sap.Data.Hana
{
    internal static class HanaSql
    {
        private const RegexOptions Opcoes = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

        /// <summary>
        /// CURRENT_IDENTITY_VALUE() becomes lastval(), which gives the last NEXTVAL of any sequence
        /// in the session. An explicit NEXTVAL after an insert changes it, whereas HANA gives the
        /// last identity value inserted.
        /// </summary>
        private static readonly (Regex, string)[] _trocas =
        {
            (new Regex(@"\bCREATE\s+(?:COLUMN|ROW)\s+TABLE\b", Opcoes), "CREATE TABLE"),
            (new Regex(@"\bCREATE\s+(?:GLOBAL|LOCAL)\s+TEMPORARY\s+(?:COLUMN\s+|ROW\s+)?TABLE\b", Opcoes), "CREATE TEMP TABLE"),
            (new Regex(@"\b(?:NVARCHAR|ALPHANUM|SHORTTEXT)\b", Opcoes), "VARCHAR"),
            (new Regex(@"\bNCHAR\b", Opcoes), "CHAR"),
            (new Regex(@"\b(?:VAR)?CHAR\s*\(\s*(?:0|-1|MAX)\s*\)", Opcoes), "TEXT"),
            (new Regex(@"\b(?:DATETIME|SECONDDATE|TIMESTANT)\b", Opcoes), "TIMESTAMP"),
            (new Regex(@"\bTINYINT\b", Opcoes), "SMALLINT"),
            (new Regex(@"\bDOUBLE\b(?!\s+PRECISION)", Opcoes), "DOUBLE PRECISION"),
            (new Regex(@"\b(?:SMALLDECIMAL|MONEY)\b", Opcoes), "NUMERIC"),
            (new Regex(@"\b(?:NCLOB|CLOB|NTEXT)\b", Opcoes), "TEXT"),
            (new Regex(@"\bVARBINARY(?:\s*\(\s*(?:\d+|MAX)\s*\))?|\bBLOB\b", Opcoes), "BYTEA"),
            (new Regex(@"\buniqueidentifier\b", Opcoes), "UUID"),
            (new Regex(@"\bCURRENT_IDENTITY_VALUE\s*\(\s*\)", Opcoes), "lastval()"),
            (new Regex(@"\bCURRENT_UTCTIMESTAMP\b", Opcoes), "(now() AT TIME ZONE 'UTC')"),
        };

        // O alias sem aspas de uma tabela ou subconsulta (depois do nome entre aspas ou do parêntese, com ou sem AS): o HANA o guarda em
        // maiúsculas, e as consultas o citam assim entre aspas ("T0"."ID").
        private static readonly Regex _consulta = new Regex(@"^\s*(?:SELECT|WITH|INSERT|UPDATE|DELETE)\b", Opcoes);
        private static readonly Regex _alias = new Regex(@"(?:(?<=\))|^)(\s+)([A-Za-z_]\w*)\b(?!\s*[(.])", RegexOptions.CultureInvariant);
        // Com AS, não o tipo de um CAST(x AS INTEGER), que o parêntese fecha.
        private static readonly Regex _aliasComAs = new Regex(@"(?:(?<=\))|^)(\s+AS\s+)([A-Za-z_]\w*)\b(?!\s*[(.)])", Opcoes);
        private static readonly Regex _tabelaDoSchema = new Regex(@"^\.([A-Za-z_]\w*)\b(?!\s*\()(?:(\s+(?:AS\s+)?)([A-Za-z_]\w*)\b(?!\s*[(.]))?", Opcoes);
        private static readonly Regex _aliasCitado = new Regex(@"(?<![\w.$""#:])([A-Za-z_]\w*)\.(\*)?", RegexOptions.CultureInvariant);
        private static readonly HashSet<string> _palavras = new HashSet<string>(("ON WHERE INNER LEFT RIGHT FULL CROSS OUTER JOIN AS AND OR NOT IN IS " +
            "BETWEEN LIKE ORDER GROUP BY HAVING UNION ALL EXCEPT INTERSECT MINUS SET VALUES LIMIT OFFSET FROM SELECT INTO THEN ELSE END WHEN CASE " +
            "ASC DESC NULLS FIRST LAST USING WITH NULL ESCAPE COLLATE OVER FOR RETURNING").Split(' '), StringComparer.OrdinalIgnoreCase);

        private const string Nome = @"(?:""(?:[^""]|"""")+""|[A-Za-z_#][\w#$]*)";
        private static readonly Regex _sequencia = new Regex(@"(" + Nome + @"(?:\s*\.\s*" + Nome + @")?)\s*\.\s*(CURRVAL|NEXTVAL)\b", Opcoes);
        private static readonly Regex _setSchema = new Regex(@"^SET\s+SCHEMA\s+(" + Nome + ")$", Opcoes);
        private static readonly Regex _alterTable = new Regex(@"^\s*ALTER\s+TABLE\s+(.+?)\s+(ADD|ALTER)\s*\((.*)\)\s*$", Opcoes | RegexOptions.Singleline);
        private static readonly Regex _variavel = new Regex(@"(?<![:\w$])(?:\?|:(?![:=])([A-Za-z_][\w#$]*))", Opcoes);

        /// <summary>O schema de um SET SCHEMA, ou null.</summary>
        public static string SetSchema(string sql)
        {
            var m = _setSchema.Match(sql);
            return m.Success ? SemAspas(m.Groups[1].Value) : null;
        }

        public static string SemAspas(string nome)
        {
            nome = nome.Trim();
            return nome.StartsWith("\"") ? nome.Substring(1, nome.Length - 2).Replace("\"\"", "\"") : nome.ToUpperInvariant();
        }

        /// <summary>
        /// O texto no SQL do PostgreSQL; cada :nome passa por variavel, cada ? por posicional, e o que eles
        /// devolvem fica no lugar. nua, se dada, troca também o nome solto de uma variável (as condições do SQLScript).
        /// </summary>
        public static string Traduzir(string sql, Func<string, string> variavel, Func<string> posicional, Func<string, string> nua = null)
        {
            sql = _sequencia.Replace(sql, m => $"{m.Groups[2].Value.ToLowerInvariant()}('{m.Groups[1].Value.Replace("'", "''")}')");
            var saida = new StringBuilder();
            var pedacos = Pedacos(sql).ToList();
            var consulta = _consulta.IsMatch(sql);
            for (int i = 0; i < pedacos.Count; i++)
            {
                var (tipo, texto) = pedacos[i];
                if (tipo == 'm') { saida.Append(' '); continue; }
                if (tipo != 'c') { saida.Append(texto); continue; }
                if (texto.EndsWith(":") && i + 1 < pedacos.Count && pedacos[i + 1].Item1 == 'q' && !texto.EndsWith("::"))
                {
                    texto = texto.Substring(0, texto.Length - 1);
                    pedacos[i + 1] = ('c', variavel(SemAspas(pedacos[i + 1].Item2)));
                }
                foreach (var (regex, troca) in _trocas)
                    texto = regex.Replace(texto, troca);
                if (consulta)
                    foreach (var alias in new[] { _alias, _aliasComAs })
                        texto = alias.Replace(texto, m => (m.Index > 0 || (i > 0 && pedacos[i - 1].Item1 == 'q')) && !_palavras.Contains(m.Groups[2].Value)
                            ? m.Groups[1].Value + "\"" + m.Groups[2].Value.ToUpperInvariant() + "\"" : m.Value);
                // A tabela sem aspas depois do schema entre aspas ("EMPRESA".IGN1): o HANA a guarda em maiúsculas.
                if (i > 0 && pedacos[i - 1].Item1 == 'q')
                    texto = _tabelaDoSchema.Replace(texto, m => ".\"" + m.Groups[1].Value.ToUpperInvariant() + "\"" + (m.Groups[3].Success && !_palavras.Contains(m.Groups[3].Value)
                        ? m.Groups[2].Value + "\"" + m.Groups[3].Value.ToUpperInvariant() + "\"" : m.Groups[2].Value + m.Groups[3].Value));
                if (consulta)
                    texto = _aliasCitado.Replace(texto, m => m.Groups[2].Success || (m.Index + m.Length == texto.Length && i + 1 < pedacos.Count && pedacos[i + 1].Item1 == 'q')
                        ? "\"" + m.Groups[1].Value.ToUpperInvariant() + "\"." + m.Groups[2].Value : m.Value);
                texto = _variavel.Replace(texto, m => m.Value == "?" ? posicional() : variavel(m.Groups[1].Value));
                if (nua != null)
                    texto = Regex.Replace(texto, @"(?<![\w.$""])[A-Za-z_][\w#$]*(?![\w(""])", m => nua(m.Value) ?? m.Value);
                saida.Append(texto);
            }
            return AlterTable(saida.ToString());
        }

        /// <summary>ALTER TABLE t ADD (c1 tipo, c2 tipo) e ALTER (c tipo) do HANA, uma cláusula por coluna.</summary>
        private static string AlterTable(string sql)
        {
            var m = _alterTable.Match(sql);
            if (!m.Success) return sql;
            var add = m.Groups[2].Value.Equals("ADD", StringComparison.OrdinalIgnoreCase);
            var clausulas = PartirNaVirgula(m.Groups[3].Value).Select(c =>
            {
                if (add) return Regex.IsMatch(c, @"^\s*PRIMARY\s+KEY\b", Opcoes) ? "ADD " + c.Trim() : "ADD COLUMN " + c.Trim();
                var coluna = Regex.Match(c.Trim(), "^(" + Nome + @")\s+(.*)$", RegexOptions.Singleline);
                // Everything after the column name goes after TYPE. So "C NVARCHAR(20) NOT NULL"
                // becomes "ALTER COLUMN C TYPE VARCHAR(20) NOT NULL", which PostgreSQL rejects,
                // while HANA accepts constraints and defaults in ALTER (..).
                return $"ALTER COLUMN {coluna.Groups[1].Value} TYPE {coluna.Groups[2].Value}";
            });
            return $"ALTER TABLE {m.Groups[1].Value} {string.Join(", ", clausulas)}";
        }

        /// <summary>O texto partido nas vírgulas fora de parênteses, aspas e literais.</summary>
        public static List<string> PartirNaVirgula(string texto)
        {
            var partes = new List<string>();
            var atual = new StringBuilder();
            int nivel = 0;
            foreach (var (tipo, pedaco) in Pedacos(texto))
            {
                if (tipo != 'c') { atual.Append(pedaco); continue; }
                foreach (var c in pedaco)
                {
                    if (c == '(') nivel++;
                    if (c == ')') nivel--;
                    if (c == ',' && nivel == 0) { partes.Add(atual.ToString()); atual.Clear(); continue; }
                    atual.Append(c);
                }
            }
            if (atual.ToString().Trim().Length > 0 || partes.Count > 0) partes.Add(atual.ToString());
            return partes;
        }

        /// <summary>Os pedaços do texto: 'c' código, 's' literal '..', 'q' nome entre aspas, 'm' comentário.</summary>
        public static IEnumerable<(char, string)> Pedacos(string sql)
        {
            int i = 0, inicio = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                char tipo = c == '\'' ? 's' : c == '"' ? 'q' : c == '-' && At(sql, i + 1) == '-' ? 'm' : c == '/' && At(sql, i + 1) == '*' ? 'm' : 'c';
                if (tipo == 'c') { i++; continue; }
                if (i > inicio) yield return ('c', sql.Substring(inicio, i - inicio));
                int fim;
                if (tipo == 'm')
                {
                    fim = c == '-' ? sql.IndexOf('\n', i) : sql.IndexOf("*/", i + 2, StringComparison.Ordinal) + 1;
                    if (fim <= 0) fim = sql.Length - 1;
                }
                else
                {
                    fim = i + 1;
                    while (fim < sql.Length && !(sql[fim] == c && At(sql, fim + 1) != c)) fim += sql[fim] == c ? 2 : 1;
                }
                fim = Math.Min(fim, sql.Length - 1);
                yield return (tipo, sql.Substring(i, fim - i + 1));
                i = inicio = fim + 1;
            }
            if (i > inicio) yield return ('c', sql.Substring(inicio, i - inicio));
        }

        private static char At(string s, int i) => i < s.Length ? s[i] : '\0';

        public static Type TipoClr(DbType tipo)
        {
            switch (tipo)
            {
                case DbType.Boolean: case DbType.Byte: case DbType.SByte: case DbType.Int16: case DbType.UInt16: return typeof(short);
                case DbType.Int32: case DbType.UInt32: return typeof(int);
                case DbType.Int64: case DbType.UInt64: return typeof(long);
                case DbType.Decimal: case DbType.Currency: case DbType.VarNumeric: return typeof(decimal);
                case DbType.Double: case DbType.Single: return typeof(double);
                case DbType.Date: case DbType.DateTime: case DbType.DateTime2: case DbType.Time: case DbType.DateTimeOffset: return typeof(DateTime);
                case DbType.Guid: return typeof(Guid);
                case DbType.Binary: case DbType.Object: return typeof(byte[]);
                default: return typeof(string);
            }
        }

        /// <summary>O tipo de um tipo de coluna ou de variável do HANA (INT, NVARCHAR(10), DECIMAL(19,6)...).</summary>
        public static Type TipoClr(string tipoHana)
        {
            var t = (tipoHana ?? string.Empty).Trim().ToUpperInvariant();
            if (t.StartsWith("BIGINT")) return typeof(long);
            if (Regex.IsMatch(t, @"^(INT|INTEGER|SMALLINT|TINYINT)\b")) return typeof(int);
            if (Regex.IsMatch(t, @"^(DEC|DECIMAL|NUMERIC|SMALLDECIMAL|MONEY)\b")) return typeof(decimal);
            if (Regex.IsMatch(t, @"^(DOUBLE|REAL|FLOAT)\b")) return typeof(double);
            if (Regex.IsMatch(t, @"^(DATE|TIME|SECONDDATE|TIMESTAMP|DATETIME)\b")) return typeof(DateTime);
            return Regex.IsMatch(t, @"^(N?VARCHAR|N?CHAR|ALPHANUM|SHORTTEXT|N?CLOB|TEXT|STRING)\b") ? typeof(string) : null;
        }

        public static NpgsqlDbType TipoPostgres(DbType tipo) => TipoPostgres(TipoClr(tipo));

        private static NpgsqlDbType TipoPostgres(Type tipo)
        {
            if (tipo == typeof(short)) return NpgsqlDbType.Smallint;
            if (tipo == typeof(int)) return NpgsqlDbType.Integer;
            if (tipo == typeof(long)) return NpgsqlDbType.Bigint;
            if (tipo == typeof(decimal)) return NpgsqlDbType.Numeric;
            if (tipo == typeof(double)) return NpgsqlDbType.Double;
            if (tipo == typeof(DateTime)) return NpgsqlDbType.Timestamp;
            if (tipo == typeof(Guid)) return NpgsqlDbType.Uuid;
            if (tipo == typeof(byte[])) return NpgsqlDbType.Bytea;
            return NpgsqlDbType.Text;
        }

        /// <summary>O valor no tipo dado, quando ele se converte; senão como veio.</summary>
        public static object Converter(object valor, Type tipo)
        {
            if (valor == null || valor is DBNull || tipo == null || tipo.IsInstanceOfType(valor)) return valor;
            try
            {
                if (tipo == typeof(string)) return Convert.ToString(valor, CultureInfo.InvariantCulture);
                if (valor is string texto && texto.Trim().Length == 0) return DBNull.Value;
                if (tipo == typeof(Guid)) return Guid.Parse(Convert.ToString(valor));
                if (valor is bool b) valor = b ? 1 : 0;
                return Convert.ChangeType(valor, tipo, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return valor;
            }
        }

        /// <summary>Um parâmetro posicional; o nulo leva o tipo dado, o resto o do valor (o booleano vira TINYINT).</summary>
        public static NpgsqlParameter Parametro(object valor, NpgsqlDbType tipoDoNulo)
        {
            switch (valor)
            {
                case null:
                case DBNull _:
                    return new NpgsqlParameter { NpgsqlDbType = tipoDoNulo, Value = DBNull.Value };
                case bool b: valor = (short)(b ? 1 : 0); break;
                case Enum e: valor = Convert.ToInt32(e, CultureInfo.InvariantCulture); break;
                case char c: valor = c.ToString(); break;
                case byte _: case sbyte _: case ushort _: valor = Convert.ToInt16(valor); break;
                case uint _: case ulong _: valor = Convert.ToInt64(valor); break;
                case float f: valor = (double)f; break;
            }
            return new NpgsqlParameter { Value = valor };
        }

        public static NpgsqlParameter Parametro(object valor, Type tipo) => Parametro(Converter(valor, tipo), TipoPostgres(tipo));
    }

    /// <summary>O schema sys do PostgreSQL com o que o HANA tem de sistema: DUMMY, o catálogo e as funções.</summary>
    internal static class HanaCatalogo
    {
        private static readonly HashSet<string> _prontos = new HashSet<string>();

        /// <summary>
        /// Some views and functions here differ from HANA. RECORD_COUNT in sys.tables and
        /// sys.m_cs_tables comes from pg_class.reltuples, which is PostgreSQL's estimate, not an
        /// exact count. sys.to_decimal ignores its precision argument p and only rounds to scale s.
        /// sys.locate takes just the two texts, without HANA's start position and occurrence
        /// arguments.
        /// </summary>
        private const string Script = @"
CREATE SCHEMA IF NOT EXISTS sys;
CREATE TABLE IF NOT EXISTS sys.hana_objetos (schema_name VARCHAR(256), object_name VARCHAR(256), object_type VARCHAR(20), definition TEXT, PRIMARY KEY (schema_name, object_name));
CREATE OR REPLACE VIEW sys.dummy AS SELECT 'X'::VARCHAR(1) AS dummy;
CREATE OR REPLACE VIEW sys.schemas AS SELECT nspname::VARCHAR AS schema_name, pg_get_userbyid(nspowner)::VARCHAR AS schema_owner FROM pg_namespace;
CREATE OR REPLACE VIEW sys.tables AS SELECT n.nspname::VARCHAR AS schema_name, c.relname::VARCHAR AS table_name, c.reltuples::BIGINT AS record_count, 'COLUMN'::VARCHAR AS table_type
  FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace WHERE c.relkind IN ('r', 'p');
CREATE OR REPLACE VIEW sys.m_cs_tables AS SELECT schema_name, table_name, record_count FROM sys.tables;
CREATE OR REPLACE VIEW sys.table_columns AS SELECT n.nspname::VARCHAR AS schema_name, c.relname::VARCHAR AS table_name, a.attname::VARCHAR AS column_name,
  a.attnum::INT AS position, upper(format_type(a.atttypid, NULL))::VARCHAR AS data_type_name, NOT a.attnotnull AS is_nullable,
  COALESCE((SELECT s.relname FROM pg_depend d JOIN pg_class s ON s.oid = d.objid AND s.relkind = 'S'
     WHERE d.refobjid = c.oid AND d.refobjsubid = a.attnum AND d.deptype IN ('a', 'i') LIMIT 1), c.oid || '_' || a.attnum)::VARCHAR AS column_id
  FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid JOIN pg_namespace n ON n.oid = c.relnamespace
  WHERE c.relkind IN ('r', 'p', 'v') AND a.attnum > 0 AND NOT a.attisdropped;
CREATE OR REPLACE VIEW sys.m_cs_columns AS SELECT schema_name, table_name, column_name, data_type_name FROM sys.table_columns;
CREATE OR REPLACE VIEW sys.m_cs_all_columns AS SELECT schema_name, table_name, column_name FROM sys.table_columns;
CREATE OR REPLACE VIEW sys.sequences AS SELECT n.nspname::VARCHAR AS schema_name, s.relname::VARCHAR AS sequence_name,
  ('SELECT MAX(""' || a.attname || '"") + 1 FROM ""' || tn.nspname || '"".""' || t.relname || '""')::VARCHAR AS reset_by_query
  FROM pg_class s JOIN pg_namespace n ON n.oid = s.relnamespace
  LEFT JOIN pg_depend d ON d.objid = s.oid AND d.classid = 'pg_class'::regclass AND d.refclassid = 'pg_class'::regclass AND d.deptype IN ('a', 'i')
  LEFT JOIN pg_class t ON t.oid = d.refobjid LEFT JOIN pg_namespace tn ON tn.oid = t.relnamespace
  LEFT JOIN pg_attribute a ON a.attrelid = t.oid AND a.attnum = d.refobjsubid
  WHERE s.relkind = 'S';
CREATE OR REPLACE VIEW sys.procedures AS SELECT schema_name, object_name AS procedure_name, definition FROM sys.hana_objetos WHERE object_type = 'PROCEDURE';
CREATE OR REPLACE VIEW sys.functions AS SELECT schema_name, object_name AS function_name, definition FROM sys.hana_objetos WHERE object_type = 'FUNCTION';
CREATE OR REPLACE FUNCTION sys.to_boolean(n INT) RETURNS BOOLEAN LANGUAGE sql IMMUTABLE AS 'SELECT n <> 0';
CREATE OR REPLACE FUNCTION sys.days_between(a TIMESTAMP, b TIMESTAMP) RETURNS INT LANGUAGE sql IMMUTABLE AS 'SELECT b::date - a::date';
CREATE OR REPLACE FUNCTION sys.add_days(d TIMESTAMP, n INT) RETURNS TIMESTAMP LANGUAGE sql IMMUTABLE AS 'SELECT d + n * INTERVAL ''1 day''';
CREATE OR REPLACE FUNCTION sys.add_months(d TIMESTAMP, n INT) RETURNS TIMESTAMP LANGUAGE sql IMMUTABLE AS 'SELECT d + n * INTERVAL ''1 month''';
CREATE OR REPLACE FUNCTION sys.add_years(d TIMESTAMP, n INT) RETURNS TIMESTAMP LANGUAGE sql IMMUTABLE AS 'SELECT d + n * INTERVAL ''1 year''';
CREATE OR REPLACE FUNCTION sys.year(d TIMESTAMP) RETURNS INT LANGUAGE sql IMMUTABLE AS 'SELECT extract(year FROM d)::INT';
CREATE OR REPLACE FUNCTION sys.month(d TIMESTAMP) RETURNS INT LANGUAGE sql IMMUTABLE AS 'SELECT extract(month FROM d)::INT';
CREATE OR REPLACE FUNCTION sys.dayofmonth(d TIMESTAMP) RETURNS INT LANGUAGE sql IMMUTABLE AS 'SELECT extract(day FROM d)::INT';
CREATE OR REPLACE FUNCTION sys.to_nvarchar(v ANYELEMENT) RETURNS TEXT LANGUAGE sql IMMUTABLE AS 'SELECT v::TEXT';
CREATE OR REPLACE FUNCTION sys.to_nvarchar(v TIMESTAMP, f TEXT) RETURNS TEXT LANGUAGE sql IMMUTABLE AS 'SELECT to_char(v, f)';
CREATE OR REPLACE FUNCTION sys.to_varchar(v ANYELEMENT) RETURNS TEXT LANGUAGE sql IMMUTABLE AS 'SELECT v::TEXT';
CREATE OR REPLACE FUNCTION sys.to_varchar(v TIMESTAMP, f TEXT) RETURNS TEXT LANGUAGE sql IMMUTABLE AS 'SELECT to_char(v, f)';
CREATE OR REPLACE FUNCTION sys.to_decimal(v ANYELEMENT) RETURNS NUMERIC LANGUAGE sql IMMUTABLE AS 'SELECT v::TEXT::NUMERIC';
CREATE OR REPLACE FUNCTION sys.to_decimal(v ANYELEMENT, p INT, s INT) RETURNS NUMERIC LANGUAGE sql IMMUTABLE AS 'SELECT round(v::TEXT::NUMERIC, s)';
CREATE OR REPLACE FUNCTION sys.to_integer(v ANYELEMENT) RETURNS INT LANGUAGE sql IMMUTABLE AS 'SELECT v::TEXT::NUMERIC::INT';
CREATE OR REPLACE FUNCTION sys.to_bigint(v ANYELEMENT) RETURNS BIGINT LANGUAGE sql IMMUTABLE AS 'SELECT v::TEXT::NUMERIC::BIGINT';
CREATE OR REPLACE FUNCTION sys.to_date(v TEXT) RETURNS DATE LANGUAGE sql IMMUTABLE AS 'SELECT v::DATE';
CREATE OR REPLACE FUNCTION sys.to_date(v TIMESTAMP) RETURNS DATE LANGUAGE sql IMMUTABLE AS 'SELECT v::DATE';
CREATE OR REPLACE FUNCTION sys.locate(h TEXT, n TEXT) RETURNS INT LANGUAGE sql IMMUTABLE AS 'SELECT strpos(h, n)';
CREATE OR REPLACE FUNCTION sys.ifnull(a ANYCOMPATIBLE, b ANYCOMPATIBLE) RETURNS ANYCOMPATIBLE LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE(a, b)';
CREATE OR REPLACE FUNCTION sys.ifnull(a TIMESTAMP, b TEXT) RETURNS TIMESTAMP LANGUAGE sql IMMUTABLE AS 'SELECT COALESCE(a, NULLIF(b, '''')::TIMESTAMP)';
CREATE OR REPLACE FUNCTION sys.to_char(v ANYELEMENT) RETURNS TEXT LANGUAGE sql IMMUTABLE AS 'SELECT v::TEXT';
CREATE OR REPLACE FUNCTION sys.texto_igual_numero(a TEXT, b NUMERIC) RETURNS BOOLEAN LANGUAGE sql IMMUTABLE AS 'SELECT a::NUMERIC = b';
DO $$ BEGIN CREATE OPERATOR sys.= (LEFTARG = TEXT, RIGHTARG = NUMERIC, FUNCTION = sys.texto_igual_numero); EXCEPTION WHEN duplicate_function THEN NULL; END $$;
";

        /// <summary>Cria o schema sys no banco da conexão, uma vez por banco em cada processo; o identificador do
        /// cluster entra na chave, porque um servidor novo pode vir na porta de outro que já parou.</summary>
        public static void Garantir(NpgsqlConnection conexao)
        {
            string cluster;
            using (var cmd = new NpgsqlCommand("SELECT system_identifier::TEXT FROM pg_control_system()", conexao))
                cluster = (string)cmd.ExecuteScalar();
            var chave = conexao.Host + ":" + conexao.Port + "/" + conexao.Database + "#" + cluster;
            lock (_prontos)
            {
                if (_prontos.Contains(chave)) return;
                using (var cmd = new NpgsqlCommand("SELECT pg_advisory_lock(7260); " + Script + " SELECT pg_advisory_unlock(7260);", conexao))
                    cmd.ExecuteNonQuery();
                _prontos.Add(chave);
            }
        }
    }
}
