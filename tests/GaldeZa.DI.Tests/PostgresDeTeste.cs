using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Npgsql;

namespace GaldeZa.DI.Tests
{
    /// <summary>
    /// Um PostgreSQL só do teste, numa pasta própria e numa porta livre, com o usuário e a senha dados; o banco tem o
    /// nome do usuário (o que o Sap.Data.Hana abre quando o servidor não diz o banco). Quem roda como root o inicia
    /// como o usuário postgres, porque o servidor não roda como root.
    /// </summary>
    internal sealed class PostgresDeTeste : IDisposable
    {
        public const string Usuario = "galdeza";
        /// <summary>
        /// The semicolon makes the password go through connection-string quoting.
        /// </summary>
        public const string Senha = "s3nh@;Teste";

        private readonly string _pasta;
        private readonly string _bin;
        private readonly bool _comoPostgres;

        public PostgresDeTeste()
        {
            _pasta = Path.Combine(Path.GetTempPath(), "galdeza-pg-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_pasta);
            // Takes the highest numbered version folder under /usr/lib/postgresql that has a bin;
            // non-numeric names sort as 0. Null means the programs come from the PATH.
            _bin = Directory.Exists("/usr/lib/postgresql")
                ? Directory.GetDirectories("/usr/lib/postgresql").OrderBy(d => int.TryParse(Path.GetFileName(d), out var v) ? v : 0).Select(d => Path.Combine(d, "bin")).LastOrDefault(Directory.Exists)
                : null;
            _comoPostgres = Environment.UserName == "root";
            // Written before the chown, so the postgres user can read it for initdb's --pwfile.
            File.WriteAllText(Path.Combine(_pasta, "senha"), Senha);
            if (_comoPostgres) Rodar("chown", $"-R postgres \"{_pasta}\"");

            // Port 0 lets the system choose a free port. It is released before pg_ctl binds it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Porta = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var dados = Path.Combine(_pasta, "dados");
            // The superuser is Usuario with SCRAM authentication, UTF8 and locale C, so text
            // sorting does not depend on the machine.
            Servidor("initdb", $"-D \"{dados}\" -U {Usuario} --pwfile=\"{Path.Combine(_pasta, "senha")}\" -A scram-sha-256 -E UTF8 --locale=C");
            // -w waits until the server accepts connections. -k puts the socket in the test
            // folder, and listening is on loopback only.
            Servidor("pg_ctl", $"-D \"{dados}\" -l \"{Path.Combine(_pasta, "log")}\" -w -o \"-p {Porta} -k {_pasta} -c listen_addresses=127.0.0.1\" start");
            // The database named after the user does not exist yet, so the connection goes to the
            // default postgres database to create it.
            using (var conexao = new NpgsqlConnection(Conexao("postgres")))
            {
                conexao.Open();
                using (var cmd = new NpgsqlCommand($"CREATE DATABASE {Usuario}", conexao)) cmd.ExecuteNonQuery();
            }
        }

        public int Porta { get; }

        /// <summary>O servidor como o Server do HANA o dá: host:porta.</summary>
        public string Servidor() => "127.0.0.1:" + Porta;

        /// <summary>Roda um comando SQL no banco, como o psql.</summary>
        public void Sql(string sql)
        {
            using (var conexao = new NpgsqlConnection(Conexao(Usuario)))
            {
                conexao.Open();
                using (var cmd = new NpgsqlCommand(sql, conexao)) cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// As vendas de novembro de 2026 da filial 1 (CFOP 5102, com o ICMS à alíquota dada, entregues na UF dada), no schema SBODEMOBR: a nota 101
        /// de 1000 que vale, a 102 de 600 cancelada (CANCELED 'Y') e o documento do seu cancelamento ('C'); termina no schema SBO_TaxOne.
        /// </summary>
        public static string VendasDeNovembroComUmaCancelada(string uf, int aliquota) => $@"SET search_path TO ""SBODEMOBR"";
INSERT INTO ""ONFT"" (""AbsId"", ""Code"") VALUES (1, 'ICMS');
INSERT INTO ""OSTT"" (""AbsId"", ""Name"", ""NfTaxId"") VALUES (10, 'ICMS', 1);
INSERT INTO ""ONFM"" (""AbsEntry"", ""NfmCode"") VALUES (39, '55');
INSERT INTO ""OINV"" (""DocEntry"", ""ObjType"", ""CANCELED"", ""DocDate"", ""TaxDate"", ""CardCode"", ""Serial"", ""Model"", ""BPLId"") VALUES
  (1, '13', 'N', '2026-11-05', '2026-11-05', 'C001', 101, 39, 1), (2, '13', 'Y', '2026-11-10', '2026-11-10', 'C001', 102, 39, 1), (3, '13', 'C', '2026-11-12', '2026-11-12', 'C001', 102, 39, 1);
INSERT INTO ""INV1"" (""DocEntry"", ""LineNum"", ""ObjType"", ""ItemCode"", ""Quantity"", ""Price"", ""LineTotal"", ""CFOPCode"", ""CSTCode"") VALUES
  (1, 0, '13', 'A001', 10, 100, 1000, '5102', '000'), (2, 0, '13', 'A001', 6, 100, 600, '5102', '000'), (3, 0, '13', 'A001', 6, 100, 600, '5102', '000');
INSERT INTO ""INV4"" (""DocEntry"", ""LineNum"", ""ObjType"", ""StaType"", ""BaseSum"", ""TaxRate"", ""TaxSum"") VALUES
  (1, 0, '13', 10, 1000, {aliquota}, {10 * aliquota}), (2, 0, '13', 10, 600, {aliquota}, {6 * aliquota}), (3, 0, '13', 10, 600, {aliquota}, {6 * aliquota});
INSERT INTO ""INV12"" (""DocEntry"", ""ObjType"", ""StateB"") VALUES (1, '13', '{uf}'), (2, '13', '{uf}'), (3, '13', '{uf}');
SET search_path TO ""SBO_TaxOne"";
";

        /// <summary>Cria o schema da empresa do SAP Business One com as tabelas de stubs/SapB1Empresa.sql.</summary>
        public void EmpresaSap(string schema)
        {
            var pasta = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(pasta.FullName, "stubs", "SapB1Empresa.sql"))) pasta = pasta.Parent;
            // The schema is created and selected first, so the stub tables land in it.
            Sql($"CREATE SCHEMA \"{schema}\"; SET search_path TO \"{schema}\";\n" + File.ReadAllText(Path.Combine(pasta.FullName, "stubs", "SapB1Empresa.sql")));
        }

        private string Conexao(string banco) =>
            new NpgsqlConnectionStringBuilder { Host = "127.0.0.1", Port = Porta, Username = Usuario, Password = Senha, Database = banco, Pooling = false }.ConnectionString;

        public void Dispose()
        {
            NpgsqlConnection.ClearAllPools();
            // Immediate mode skips the shutdown checkpoint. The finally deletes the folder even if
            // the stop fails.
            try { Servidor("pg_ctl", $"-D \"{Path.Combine(_pasta, "dados")}\" -m immediate -w stop"); }
            finally { Directory.Delete(_pasta, true); }
        }

        private void Servidor(string programa, string argumentos)
        {
            var caminho = _bin == null ? programa : Path.Combine(_bin, programa);
            // Running as root, every server program goes through runuser as postgres.
            if (_comoPostgres) Rodar("runuser", $"-u postgres -- \"{caminho}\" {argumentos}");
            else Rodar(caminho, argumentos);
        }

        private void Rodar(string programa, string argumentos)
        {
            var info = new ProcessStartInfo(programa, argumentos) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = _pasta };
            using (var processo = Process.Start(info))
            {
                // Standard output is read asynchronously while standard error is read to the end.
                // Otherwise a full pipe on either stream could block the process and WaitForExit.
                var saida = processo.StandardOutput.ReadToEndAsync();
                var erro = processo.StandardError.ReadToEnd();
                processo.WaitForExit();
                if (processo.ExitCode != 0)
                    throw new InvalidOperationException($"{programa} {argumentos}: {saida.Result}{erro}");
            }
        }
    }
}
