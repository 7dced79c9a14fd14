/*
 * Builds a FastReport report for BACEN document 4010 (balancete) or 4016 (balanço) from a
 * CosifApuracao. GerarRelatorio loads the .frx template, fills _dadosDoRelatorio with a one-row
 * header list and a list of account detail rows, then AbrirRelatorio registers each entry as a
 * data source under its key, enables it, prepares the report and shows it. CriarNovoRelatorio
 * instead fills the same keys with one empty header and one empty detail object, prepares the
 * report and saves it to a temporary .frx file whose path it returns. Each public entry point
 * rebuilds _dadosDoRelatorio before any report is drawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using FastReport;
using FastReport.Data;
using GaldeZa.DI.COSIF.Dominio;
using GaldeZa.DI.COSIF.Dominio.Relatorio;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Relatorios;
using GaldeZa.Dominio;

namespace GaldeZa.DI.COSIF.Repositorio.Relatorio
{
    public class RelatorioBacen4010_4016Servico: RelatorioServico
    {
        /// <summary>
        /// Shared between the entry points and the drawing step; CrirNovoRelatorioParaDesenhar
        /// reads it, so it must be filled before that call.
        /// </summary>
        private Dictionary<string, IEnumerable> _dadosDoRelatorio;
        private const string NOME_ARQUIVO = "RelatorioBacen4010_4016.frx";

        public string CriarNovoRelatorio()
        {
            var bytesDoArquivoDoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);

            // One empty object per source gives the template's "CabecalhoRelatorio" and
            // "DetalhesRelatorio" sources a single row each, so the report can be prepared without
            // real data.
            _dadosDoRelatorio = new Dictionary<string, IEnumerable>()
            {
                {"CabecalhoRelatorio", new List<CabecalhoRelatorio>() { new CabecalhoRelatorio() } },
                {"DetalhesRelatorio", new List<DetalhesRelatorio>() { new DetalhesRelatorio() } }
            };

            return CrirNovoRelatorioParaDesenhar(bytesDoArquivoDoRelatorio);
        }

        private string CrirNovoRelatorioParaDesenhar(MemoryStream bytesDoArquivoDoRelatorio,
            Dictionary<string, object> variaveis = null)
        {
            var report = new Report();
            report.Load(bytesDoArquivoDoRelatorio);
            foreach (var dado in _dadosDoRelatorio)
            {
                report.RegisterData(dado.Value, dado.Key);
            }

            foreach (var dado in _dadosDoRelatorio)
            {
                report.GetDataSource(dado.Key).Enabled = true;
            }

            report.Report.Prepare();
            // GetTempFileName creates an empty .tmp file and returns its path, and the report is
            // saved to the .frx path derived from it; for example "C:\Temp\tmpA1.tmp" becomes
            // "C:\Temp\tmpA1.frx".
            var caminhoDoArquivo = Path.GetTempFileName().Replace(".tmp", ".frx");
            report.Save(caminhoDoArquivo);
            return caminhoDoArquivo;
        }

        public void GerarRelatorio(CosifApuracao cosifApuracao, TipoRegistroBacenEnum tipoRegistro)
        {
            var bytesDoArquivoDoRelatorio = ObterArquivoRelatorio(NOME_ARQUIVO);

            _dadosDoRelatorio = new Dictionary<string, IEnumerable>();

            // The keys become data source names and are looked up again by name when the sources
            // are enabled, so they must match the names used in the template.
            _dadosDoRelatorio.Add("CabecalhoRelatorio", ObterCabecalhoRelatorio(cosifApuracao, tipoRegistro));
            _dadosDoRelatorio.Add("DetalhesRelatorio", ObterDetalhesRelatorio(cosifApuracao, tipoRegistro));

            AbrirRelatorio(bytesDoArquivoDoRelatorio, _dadosDoRelatorio);
        }

        private List<CabecalhoRelatorio> ObterCabecalhoRelatorio(CosifApuracao cosifApuracao,
            TipoRegistroBacenEnum tipoRegistro)
        {

            // The entity is read by EntidadeId only to take its NomeFantasia for the header.
            var entidade = DBGaldeZa.GetByKey<Entidade>(cosifApuracao.EntidadeId, "Entidade");

            // Any type other than Registro4010 gets the 4016 code and title.
            var cabecalhoRelatorio = new CabecalhoRelatorio()
            {
                Instituicao = entidade.NomeFantasia,
                CNPJ = cosifApuracao.CNPJ,
                DataInicial = cosifApuracao.DataInicial,
                DataFinal = cosifApuracao.DataFinal,
                CodigoCadoc = tipoRegistro == TipoRegistroBacenEnum.Registro4010 ? "4010" : "4016",
                Cabecalho = tipoRegistro == TipoRegistroBacenEnum.Registro4010
                    ? "4010 - Balancete Patrimonial Analítico"
                    : "4016 - Balanço Patrimonial Analítico",
            };

            return new List<CabecalhoRelatorio>() { cabecalhoRelatorio };
        }

        private List<DetalhesRelatorio> ObterDetalhesRelatorio(CosifApuracao cosifApuracao,
            TipoRegistroBacenEnum tipoRegistro)
        {
            var detalhesRelatorio = new List<DetalhesRelatorio>();
            var dadosPeloTipoRegistro = ObterDadosPeloTipoRegistro(cosifApuracao, tipoRegistro);
            foreach (var cosifBalanceteBalanco in dadosPeloTipoRegistro)
            {

                var detalheRelatorio = new DetalhesRelatorio()
                {
                    CodigoContaContabil = cosifBalanceteBalanco.CodigoContaCosif,
                    NomeContaContabil = cosifBalanceteBalanco.NomeContaContabil,
                    TotalConta = cosifBalanceteBalanco.ValorTotalConta,
                    TipoRegistro = tipoRegistro
                };

                detalhesRelatorio.Add(detalheRelatorio);
            }

            // Zero-balance rows are dropped only after every row has been built, and only when the
            // apuração's flag for this type is set.
            detalhesRelatorio = RemoverContasComSaldoZeroSeMarcado(cosifApuracao, tipoRegistro, detalhesRelatorio);
            return detalhesRelatorio;
        }

        private List<CosifBalanceteBalanco> ObterDadosPeloTipoRegistro(CosifApuracao cosifApuracao,
            TipoRegistroBacenEnum tipoRegistro)
        {
            // Registro4010 reads the balancetes and Registro4016 the balanços; any other value
            // gives an empty list, so the report has a header but no detail rows.
            switch (tipoRegistro)
            {
                case TipoRegistroBacenEnum.Registro4010:
                    return cosifApuracao.CosifBalancetes;
                case TipoRegistroBacenEnum.Registro4016:
                    return cosifApuracao.CosifBalancos;
                default:
                    return new List<CosifBalanceteBalanco>();
            }
        }

        public void AbrirRelatorio(MemoryStream bytesDoArquivoDoRelatorio,
            Dictionary<string, IEnumerable> dadosDoRelatorio)
        {
            // The using block disposes the report after Show returns.
            using (var report = new FastReport.Report())
            {
                report.Load(bytesDoArquivoDoRelatorio);

                foreach (var keyValuePair in dadosDoRelatorio)
                {
                    // A null collection is registered as an empty string instead.
                    report.RegisterData(keyValuePair.Value ?? String.Empty, keyValuePair.Key);
                }

                foreach (var keyValuePair in dadosDoRelatorio)
                {
                    report.GetDataSource(keyValuePair.Key).Enabled = true;
                }

                report.Prepare();
                report.Show();
            }
        }

        public List<DetalhesRelatorio> RemoverContasComSaldoZeroSeMarcado(CosifApuracao cosifApuracao,
            TipoRegistroBacenEnum tipoRegistro, List<DetalhesRelatorio> detalhes)
        {
            // Each flag acts only for its own type; rows whose TotalConta equals 0 are removed.
            // For example, with NaoListarContasComSaldoZero4010 set and type 4010, rows totaling 0
            // and 12.5 leave only 12.5. Because ObterDetalhesRelatorio gives every row the
            // requested type, the TipoRegistro test matches all the rows it built. The list is
            // changed in place and also returned.
            if (cosifApuracao.NaoListarContasComSaldoZero4010 &&
                tipoRegistro == TipoRegistroBacenEnum.Registro4010)
            {
                {
                    detalhes.RemoveAll(x =>
                        x.TotalConta == default(decimal) && x.TipoRegistro == TipoRegistroBacenEnum.Registro4010);
                }
            }

            if (cosifApuracao.NaoListarContasComSaldoZero4016 &&
                tipoRegistro == TipoRegistroBacenEnum.Registro4016)
            {
                {
                    detalhes.RemoveAll(x =>
                        x.TotalConta == default(decimal) && x.TipoRegistro == TipoRegistroBacenEnum.Registro4016);
                }
            }

            return detalhes;
        }
    }
}
