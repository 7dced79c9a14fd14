using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Text;

namespace TaxOne.Tipos.Log
{
    /// <summary>
    /// Dá o log de uma classe ou de um nome. Cada linha vai para o arquivo do dia na pasta que a
    /// configuração "PastaDeLog" do programa indica (appSettings); sem ela, para a pasta GaldeZa\Log
    /// da pasta temporária do usuário.
    /// </summary>
    public static class LogFactory
    {
        private static readonly object Trava = new object();

        public static ILog GetLog<T>() => GetLog(typeof(T).FullName);

        public static ILog GetLog(Type tipo) => GetLog(tipo.FullName);

        public static ILog GetLog(string nome) => new LogDeArquivo(nome);

        public static string PastaDeLog
        {
            get
            {
                var pasta = ConfigurationManager.AppSettings["PastaDeLog"];
                return string.IsNullOrWhiteSpace(pasta) ? Path.Combine(Path.GetTempPath(), "GaldeZa", "Log") : pasta;
            }
        }

        /// <summary>O arquivo em que as linhas de hoje são escritas.</summary>
        public static string ArquivoDeHoje => Path.Combine(PastaDeLog, "GaldeZa_" + DateTime.Now.ToString("yyyyMMdd") + ".log");

        internal static void Escrever(string nivel, string nome, string mensagem, Exception erro)
        {
            var linha = new StringBuilder()
                .Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture))
                .Append(' ').Append(nivel.PadRight(5)).Append(' ').Append(nome).Append(" - ").Append(mensagem);
            if (erro != null)
                linha.AppendLine().Append(erro);
            lock (Trava)
            {
                Directory.CreateDirectory(PastaDeLog);
                // O programa e os processos que ele inicia escrevem no mesmo arquivo do dia: cada um o abre deixando os outros escreverem.
                using (var arquivo = new FileStream(ArquivoDeHoje, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
                using (var escritor = new StreamWriter(arquivo, Encoding.UTF8))
                    escritor.Write(linha.AppendLine().ToString());
            }
        }

        private class LogDeArquivo : ILog
        {
            private readonly string _nome;

            public LogDeArquivo(string nome)
            {
                _nome = nome;
            }

            private void Escrever(string nivel, object mensagem, Exception erro) => LogFactory.Escrever(nivel, _nome, Convert.ToString(mensagem, CultureInfo.CurrentCulture), erro);

            private void Formatar(string nivel, string formato, object[] args) => Escrever(nivel, string.Format(CultureInfo.CurrentCulture, formato, args), null);

            public void Debug(object mensagem, Exception erro = null) => Escrever("DEBUG", mensagem, erro);
            public void DebugFormat(string formato, params object[] args) => Formatar("DEBUG", formato, args);
            public void Info(object mensagem, Exception erro = null) => Escrever("INFO", mensagem, erro);
            public void InfoFormat(string formato, params object[] args) => Formatar("INFO", formato, args);
            public void Warn(object mensagem, Exception erro = null) => Escrever("WARN", mensagem, erro);
            public void WarnFormat(string formato, params object[] args) => Formatar("WARN", formato, args);
            public void Error(object mensagem, Exception erro = null) => Escrever("ERROR", mensagem, erro);
            public void ErrorFormat(string formato, params object[] args) => Formatar("ERROR", formato, args);
            public void Fatal(object mensagem, Exception erro = null) => Escrever("FATAL", mensagem, erro);
        }
    }
}
