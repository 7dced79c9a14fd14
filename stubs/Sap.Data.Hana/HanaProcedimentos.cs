// Substituto do provider ADO.NET do SAP HANA (Sap.Data.Hana): as procedures. CREATE PROCEDURE/FUNCTION guarda o
// texto em sys.hana_objetos (que PROCEDURES e FUNCTIONS mostram), DROP o tira, e CALL roda o corpo da procedure,
// comando a comando, no PostgreSQL, com os argumentos nos parâmetros, e devolve o que o último SELECT devolve.
// Do SQLScript roda: DECLARE, atribuição (escalar, ou variável de tabela numa tabela temporária lida por :nome),
// SELECT .. INTO, IF/ELSEIF/ELSE/END IF, BEGIN/END, EXEC e EXECUTE IMMEDIATE, e CALL de outra procedure.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

namespace Sap.Data.Hana
{
    internal sealed class HanaProcedimentos
    {
        private const RegexOptions Opcoes = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Singleline;
        private const string Nome = @"(?:""(?:[^""]|"""")+""|[A-Za-z_#][\w#$]*)";
        private const string NomeCompleto = "(" + Nome + @"(?:\s*\.\s*" + Nome + ")?)";
        private static readonly Regex _create = new Regex(@"^CREATE\s+(?:OR\s+REPLACE\s+)?(PROCEDURE|FUNCTION)\s+" + NomeCompleto, Opcoes);
        private static readonly Regex _drop = new Regex(@"^DROP\s+(PROCEDURE|FUNCTION)\s+" + NomeCompleto + @"\s*$", Opcoes);
        private static readonly Regex _call = new Regex(@"^CALL\s+" + NomeCompleto + @"\s*(?:\((.*)\))?\s*$", Opcoes);
        private static readonly Regex _corpo = new Regex(@"\bAS\s+BEGIN\b", Opcoes);
        private static readonly Regex _parametro = new Regex(@"^\s*(?:(IN|OUT|INOUT)\s+)?(" + Nome + @")\s+(.*?)(?:\s+DEFAULT\s+(.*))?\s*$", Opcoes);
        private static readonly Regex _declare = new Regex(@"^DECLARE\s+(" + Nome + @")\s+(?:CONSTANT\s+)?(.*?)(?:\s*(?::=|=|\bDEFAULT\b)\s*(.*))?$", Opcoes);
        private static readonly Regex _atribuicao = new Regex(@"^(" + Nome + @")\s*:?=\s*(.*)$", Opcoes);
        private static readonly Regex _exec = new Regex(@"^(?:EXEC|EXECUTE\s+IMMEDIATE)\s+(.*)$", Opcoes);

        private readonly HanaConnection _conexao;
        private readonly int _timeout;
        private readonly Dictionary<string, Variavel> _variaveis = new Dictionary<string, Variavel>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> _temporarias = new List<string>();
        private DataTable _resultado;

        private sealed class Variavel
        {
            public object Valor;
            public Type Tipo;
            public bool Tabela;
            public bool Saida;
        }

        public HanaProcedimentos(HanaConnection conexao, int timeout)
        {
            _conexao = conexao;
            _timeout = timeout;
        }

        /// <summary>Guarda, tira ou roda a procedure que o texto pede; null quando o texto é outro comando.</summary>
        public DataTable Executar(string sql, HanaParameterCollection parametros)
        {
            var create = _create.Match(sql);
            if (create.Success)
            {
                var (schema, nome) = Partes(create.Groups[2].Value);
                Comando("INSERT INTO sys.hana_objetos VALUES ($1, $2, $3, $4) ON CONFLICT (schema_name, object_name) DO UPDATE SET object_type = EXCLUDED.object_type, definition = EXCLUDED.definition",
                    new[] { schema, nome, create.Groups[1].Value.ToUpperInvariant(), sql }.Select(v => new NpgsqlParameter { Value = v }).ToList()).Rodar();
                return new DataTable();
            }
            var drop = _drop.Match(sql);
            if (drop.Success)
            {
                var (schema, nome) = Partes(drop.Groups[2].Value);
                if (Comando("DELETE FROM sys.hana_objetos WHERE schema_name = $1 AND object_name = $2 AND object_type = $3",
                        new[] { schema, nome, drop.Groups[1].Value.ToUpperInvariant() }.Select(v => new NpgsqlParameter { Value = v }).ToList()).Rodar() == 0)
                    throw new HanaException($"A {drop.Groups[1].Value.ToLowerInvariant()} {schema}.{nome} não existe.");
                return new DataTable();
            }
            var call = _call.Match(sql);
            if (!call.Success) return null;
            int posicao = 0;
            var argumentos = HanaSql.PartirNaVirgula(call.Groups[2].Value).Select(a =>
            {
                a = a.Trim();
                if (a == "?") return parametros.PorPosicao(posicao++).ParaPostgres().Value;
                if (Regex.IsMatch(a, @"^:[\w#$]+$")) return parametros.PorNome(a.Substring(1)).ParaPostgres().Value;
                var valores = new List<NpgsqlParameter>();
                var expressao = HanaSql.Traduzir(a, n => { valores.Add(parametros.PorNome(n).ParaPostgres()); return "$" + valores.Count; },
                    () => { valores.Add(parametros.PorPosicao(posicao++).ParaPostgres()); return "$" + valores.Count; });
                using (var cmd = Comando("SELECT " + expressao, valores)) return cmd.ExecuteScalar();
            }).ToList();
            return Chamar(call.Groups[1].Value, argumentos);
        }

        private (string, string) Partes(string nomeCompleto)
        {
            var partes = Regex.Matches(nomeCompleto, Nome).Cast<Match>().Select(m => HanaSql.SemAspas(m.Value)).ToList();
            return partes.Count == 2 ? (partes[0], partes[1]) : (_conexao.Schema ?? string.Empty, partes[0]);
        }

        /// <summary>Roda a procedure guardada com os argumentos dados, na ordem dos parâmetros dela.</summary>
        private DataTable Chamar(string nomeCompleto, List<object> argumentos)
        {
            var (schema, nome) = Partes(nomeCompleto);
            string definicao;
            // The name lookup compares both sides with upper(), so a quoted lower-case name still
            // finds an upper-case procedure. HANA keeps the case of quoted names and would not
            // match them.
            using (var cmd = Comando("SELECT definition FROM sys.hana_objetos WHERE upper(schema_name) = upper($1) AND upper(object_name) = upper($2) AND object_type = 'PROCEDURE'",
                       new List<NpgsqlParameter> { new NpgsqlParameter { Value = schema }, new NpgsqlParameter { Value = nome } }))
                definicao = cmd.ExecuteScalar() as string;
            if (definicao == null) throw new HanaException($"Procedure não encontrada: {schema}.{nome}");

            var corpo = _corpo.Match(definicao);
            if (!corpo.Success) throw new HanaException($"A procedure {schema}.{nome} não tem AS BEGIN .. END.");
            var cabecalho = definicao.Substring(0, corpo.Index);
            var abre = cabecalho.IndexOf('(');
            var fecha = cabecalho.LastIndexOf(')');
            var declarados = abre > 0 && fecha > abre ? HanaSql.PartirNaVirgula(cabecalho.Substring(abre + 1, fecha - abre - 1)) : new List<string>();
            for (int i = 0; i < declarados.Count; i++)
            {
                var p = _parametro.Match(declarados[i]);
                if (!p.Success) continue;
                var tipo = HanaSql.TipoClr(p.Groups[3].Value);
                var saida = p.Groups[1].Value.Equals("OUT", StringComparison.OrdinalIgnoreCase);
                // An argument that is not given and has no DEFAULT becomes null here. HANA rejects
                // a CALL that leaves such a parameter out.
                var valor = i < argumentos.Count ? argumentos[i] : p.Groups[4].Success ? Avaliar(p.Groups[4].Value) : null;
                // Only a table OUT parameter is read back, in the return below. A scalar OUT or
                // INOUT value is never written to the caller's parameter collection, unlike the
                // real provider, which fills output parameters after a CALL.
                _variaveis[HanaSql.SemAspas(p.Groups[2].Value)] = new Variavel { Valor = HanaSql.Converter(valor, tipo), Tipo = tipo, Saida = saida };
            }

            var texto = definicao.Substring(corpo.Index + corpo.Length);
            texto = Regex.Replace(texto, @"\bEND\s*;?\s*$", string.Empty, Opcoes);
            try
            {
                Bloco(Comandos(texto), 0, true, out _);
                // A single table comes back: the last SELECT run, or else the last table OUT
                // parameter. A HANA CALL gives every result set of the procedure, one after
                // another.
                return _resultado ?? _variaveis.Values.Where(v => v.Saida && v.Tabela).Select(v => Consulta("SELECT * FROM " + v.Valor, new List<NpgsqlParameter>())).LastOrDefault() ?? new DataTable();
            }
            finally
            {
                foreach (var tabela in _temporarias)
                    Comando("DROP TABLE IF EXISTS " + tabela, new List<NpgsqlParameter>()).Rodar();
            }
        }

        /// <summary>Os comandos do corpo: partidos no ; e também depois do THEN de um IF e antes de ELSE, ELSEIF e END.</summary>
        private static List<string> Comandos(string corpo)
        {
            var comandos = new List<string>();
            var atual = new StringBuilder();
            int nivel = 0, casos = 0;
            void Fechar()
            {
                if (atual.ToString().Trim().Length > 0) comandos.Add(atual.ToString().Trim());
                atual.Clear();
            }
            foreach (var (tipo, pedaco) in HanaSql.Pedacos(corpo))
            {
                if (tipo != 'c') { atual.Append(tipo == 'm' ? " " : pedaco); continue; }
                foreach (Match m in Regex.Matches(pedaco, @"[A-Za-z_][\w#$]*|[\s\S]"))
                {
                    var palavra = m.Value.ToUpperInvariant();
                    if (palavra == "(") nivel++;
                    if (palavra == ")") nivel--;
                    if (nivel == 0 && palavra == "CASE") casos++;
                    var inicio = atual.ToString().TrimStart().ToUpperInvariant();
                    if (nivel == 0 && casos == 0 && (palavra == "ELSE" || palavra == "ELSEIF" || palavra == "END") && inicio.Length > 0)
                        Fechar();
                    if (nivel == 0 && palavra == "END" && casos > 0) casos--;
                    if (palavra == ";" && nivel == 0) { Fechar(); continue; }
                    atual.Append(m.Value);
                    if (nivel == 0 && casos == 0 && (palavra == "ELSE" && inicio.Length == 0 || palavra == "BEGIN" && inicio.Length == 0
                        || palavra == "THEN" && Regex.IsMatch(inicio, @"^(IF|ELSEIF)\b")))
                        Fechar();
                }
            }
            Fechar();
            return comandos;
        }

        /// <summary>Roda os comandos a partir de i até o fim do bloco (ELSE, ELSEIF, END...); devolve onde parou.</summary>
        private int Bloco(List<string> comandos, int i, bool rodar, out string parada)
        {
            while (i < comandos.Count)
            {
                var comando = comandos[i];
                var u = comando.ToUpperInvariant();
                if (u == "ELSE" || Regex.IsMatch(u, @"^(ELSEIF|END)\b")) { parada = u; return i; }
                if (Regex.IsMatch(u, @"^IF\b"))
                {
                    var feito = rodar && Condicao(comando);
                    i = Bloco(comandos, i + 1, rodar && feito, out parada);
                    while (parada.StartsWith("ELSEIF"))
                    {
                        var este = rodar && !feito && Condicao(comandos[i]);
                        i = Bloco(comandos, i + 1, este, out parada);
                        feito |= este;
                    }
                    if (parada == "ELSE") i = Bloco(comandos, i + 1, rodar && !feito, out parada);
                    i++;
                    continue;
                }
                if (u == "BEGIN")
                {
                    i = Bloco(comandos, i + 1, rodar, out parada) + 1;
                    continue;
                }
                if (rodar) Rodar(comando);
                i++;
            }
            parada = string.Empty;
            return i;
        }

        private bool Condicao(string comando)
        {
            var condicao = Regex.Replace(Regex.Replace(comando, @"^(ELSE)?IF\b", string.Empty, Opcoes), @"\bTHEN\s*$", string.Empty, Opcoes);
            return Convert.ToInt32(Avaliar("CASE WHEN " + condicao + " THEN 1 ELSE 0 END")) == 1;
        }

        private void Rodar(string comando)
        {
            Match m;
            if ((m = _declare.Match(comando)).Success)
            {
                // Conditions, cursors and exit or continue handlers are skipped, so a handler
                // never catches an error. HANA runs the handler.
                if (Regex.IsMatch(m.Groups[2].Value, @"^(CONDITION|CURSOR|EXIT\s+HANDLER|CONTINUE\s+HANDLER)\b", Opcoes)) return;
                var tipo = HanaSql.TipoClr(m.Groups[2].Value);
                _variaveis[HanaSql.SemAspas(m.Groups[1].Value)] = new Variavel { Tipo = tipo, Valor = m.Groups[3].Success ? HanaSql.Converter(Avaliar(m.Groups[3].Value), tipo) : null };
                return;
            }
            if ((m = _atribuicao.Match(comando)).Success)
            {
                var nome = HanaSql.SemAspas(m.Groups[1].Value);
                if (!_variaveis.TryGetValue(nome, out var variavel)) _variaveis[nome] = variavel = new Variavel();
                if (Regex.IsMatch(m.Groups[2].Value, @"^\s*(SELECT|WITH)\b", Opcoes))
                {
                    var tabela = "\"" + nome.Replace("\"", "\"\"") + "\"";
                    Nao("DROP TABLE IF EXISTS " + tabela);
                    Nao("CREATE TEMP TABLE " + tabela + " AS " + m.Groups[2].Value);
                    if (!_temporarias.Contains(tabela)) _temporarias.Add(tabela);
                    variavel.Tabela = true;
                    variavel.Valor = tabela;
                }
                else
                    variavel.Valor = HanaSql.Converter(Avaliar(m.Groups[2].Value), variavel.Tipo);
                return;
            }
            if ((m = _exec.Match(comando)).Success)
            {
                var dinamico = Convert.ToString(Avaliar(m.Groups[1].Value));
                var interno = new HanaCommand(dinamico, _conexao) { CommandTimeout = _timeout };
                if (Regex.IsMatch(dinamico.TrimStart(), @"^(SELECT|WITH)\b", Opcoes))
                    using (var leitor = interno.ExecuteReader()) { _resultado = new DataTable(); _resultado.Load(leitor); }
                else
                    interno.ExecuteNonQuery();
                return;
            }
            if ((m = _call.Match(comando)).Success)
            {
                var argumentos = HanaSql.PartirNaVirgula(m.Groups[2].Value).Select(a => Avaliar(a)).ToList();
                _resultado = new HanaProcedimentos(_conexao, _timeout).Chamar(m.Groups[1].Value, argumentos) ?? _resultado;
                return;
            }
            if (Regex.IsMatch(comando, @"^(SELECT|WITH)\b", Opcoes))
            {
                var into = SelectInto(comando);
                if (into == null) { _resultado = Consulta(comando); return; }
                var linha = Consulta(into.Item1).Rows.Cast<DataRow>().FirstOrDefault();
                for (int i = 0; i < into.Item2.Count; i++)
                {
                    var variavel = _variaveis[into.Item2[i]];
                    variavel.Valor = HanaSql.Converter(linha == null ? null : linha[i], variavel.Tipo);
                }
                return;
            }
            // Any other statement, such as a WHILE or FOR loop, goes to PostgreSQL as plain SQL
            // and is not run as SQLScript the way HANA runs it.
            Nao(comando);
        }

        /// <summary>SELECT a, b INTO x, y FROM ..: o SELECT sem o INTO e as variáveis; null sem INTO.</summary>
        private Tuple<string, List<string>> SelectInto(string comando)
        {
            var m = Regex.Match(comando, @"\bINTO\s+((?:" + Nome + @"\s*,\s*)*" + Nome + @")(?=\s+FROM\b|\s*$)", Opcoes);
            if (!m.Success) return null;
            var nomes = Regex.Matches(m.Groups[1].Value, Nome).Cast<Match>().Select(n => HanaSql.SemAspas(n.Value)).ToList();
            if (!nomes.All(_variaveis.ContainsKey)) return null;
            return Tuple.Create(comando.Remove(m.Index, m.Length), nomes);
        }

        private object Avaliar(string expressao)
        {
            var tabela = Consulta("SELECT " + expressao, true);
            return tabela.Rows.Count > 0 ? tabela.Rows[0][0] : null;
        }

        private DataTable Consulta(string sql, bool nua = false)
        {
            var valores = new List<NpgsqlParameter>();
            return Consulta(Traduzir(sql, valores, nua), valores);
        }

        private DataTable Consulta(string sql, List<NpgsqlParameter> valores)
        {
            var tabela = new DataTable();
            using (var cmd = Comando(sql, valores))
            using (var leitor = cmd.ExecuteReader())
                tabela.Load(leitor);
            return tabela;
        }

        private void Nao(string sql)
        {
            var valores = new List<NpgsqlParameter>();
            Comando(Traduzir(sql, valores, false), valores).Rodar();
        }

        /// <summary>O SQL traduzido, com cada :variável num parâmetro (a de tabela pelo nome da tabela temporária).</summary>
        private string Traduzir(string sql, List<NpgsqlParameter> valores, bool nua)
        {
            string Variavel(string nome)
            {
                if (!_variaveis.TryGetValue(nome, out var v)) throw new HanaException($"Variável :{nome} não declarada.");
                if (v.Tabela) return (string)v.Valor;
                valores.Add(HanaSql.Parametro(v.Valor, v.Tipo ?? v.Valor?.GetType() ?? typeof(string)));
                return "$" + valores.Count;
            }
            return HanaSql.Traduzir(sql, Variavel, () => throw new HanaException("Parâmetro ? dentro de uma procedure."), nua ? n => _variaveis.ContainsKey(n) ? Variavel(n) : null : (Func<string, string>)null);
        }

        /// <summary>Um comando do PostgreSQL na conexão e na transação correntes.</summary>
        public NpgsqlCommand Comando(string sql, List<NpgsqlParameter> valores)
        {
            var cmd = new NpgsqlCommand(sql, _conexao.Inner, _conexao.CurrentTransaction?.Inner) { CommandTimeout = _timeout };
            cmd.Parameters.AddRange(valores.ToArray());
            return cmd;
        }
    }

    internal static class NpgsqlCommandExtensions
    {
        /// <summary>Roda o comando sem resultado, o descarta e devolve as linhas afetadas.</summary>
        public static int Rodar(this NpgsqlCommand cmd)
        {
            using (cmd) return cmd.ExecuteNonQuery();
        }
    }
}
