/*
 * Generates the EFD-Contribuições (PIS/COFINS) SPED text file. CreateFile loads the store's
 * movements, then has AddBlocos build the blocks in file order, then writes their content to a
 * freshly created file through a SPED writer, reporting progress along the way. The store given to
 * the constructor is shared by the load step and every block except block 9. Progress goes through
 * a singleton and is skipped when that singleton or its GerarArquivoMagnetico member is null.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Text;
using GaldeZa.DI.EFDContribuicoes.Bloco0;
using GaldeZa.DI.EFDContribuicoes.Bloco1;
using GaldeZa.DI.EFDContribuicoes.Bloco9;
using GaldeZa.DI.EFDContribuicoes.BlocoA;
using GaldeZa.DI.EFDContribuicoes.BlocoC;
using GaldeZa.DI.EFDContribuicoes.BlocoD;
using GaldeZa.DI.EFDContribuicoes.BlocoF;
using GaldeZa.DI.EFDContribuicoes.BlocoI;
using GaldeZa.DI.EFDContribuicoes.BlocoM;
using GaldeZa.DI.EFDContribuicoes.BlocoP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.SpedFiscal.Utils;

namespace GaldeZa.DI.EFDContribuicoes
{
    public class PisConfinsArquivo : Arquivo
    {
        private readonly IContribStore _contribStore;

        /// <summary>
        /// A null store is rejected up front because loading and block construction both depend on
        /// it.
        /// </summary>
        public PisConfinsArquivo(IContribStore contribStore)
            : base("SpedPisCofins", true)
        {
            _contribStore = contribStore ?? throw new ArgumentNullException("contribStore", "Parametro não pode ser nulo");
        }

        /// <summary>
        /// Returns the full path of the written file. Any failure is reported at progress 0 and
        /// rethrown unchanged, with cancellation reported under its own message.
        /// </summary>
        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            try
            {
                // Progresso: Carregando movimentação
                this.ReportarProgresso("Carregando movimentação...", 0);
                // Loading comes first so the store is populated before any block is added or
                // written.
                _contribStore.LoadMoviment();

                // Progresso: Adicionando blocos
                this.ReportarProgresso("Adicionando blocos...", 20);
                AddBlocos(_contribStore);

                // Progresso: Gerando arquivo
                this.ReportarProgresso("Gerando arquivo...", 60);
                var strFileName = GetFileName(pPath, cnpjOrCpf);
                // Any existing file is removed first because FileMode.CreateNew throws IOException
                // when the file already exists.
                if (File.Exists(strFileName))
                {
                    File.Delete(strFileName);
                }

                // Progresso: Escrevendo conteúdo
                this.ReportarProgresso("Escrevendo conteúdo...", 80);
                using (var fs = new FileStream(strFileName, FileMode.CreateNew, FileAccess.ReadWrite))
                using (var sw = new StreamWriter(fs, Encoding.GetEncoding(SPED_ENCODING)) { AutoFlush = true })
                {
                    var writer = new StringBuilderSpedWriter(sw);
                    GetContent(writer);
                }

                // Progresso: Concluído
                this.ReportarProgresso("Concluído!", 100);

                return strFileName;
            }
            catch (OperationCanceledException)
            {
                this.ReportarProgresso("Operação cancelada", 0);
                throw;
            }
            catch (Exception ex)
            {
                this.ReportarProgresso($"Erro: {ex.Message}", 0);
                throw;
            }
        }

        /// <summary>
        /// Blocks are added in the sequence they appear in the file. Block 9 is added last and
        /// receives this file rather than the store.
        /// </summary>
        private void AddBlocos(IContribStore parametro)
        {
            // 0 - Abertura
            this.ReportarProgresso("Bloco 0 - Abertura", 25);
            AddBloco(new Bloco0.Bloco0(parametro));

            // A - Documentos
            if (!parametro.IsEscrituracaoConsolidada())
            {
                this.ReportarProgresso("Bloco A - Documentos", 30);
                AddBloco(new BlocoA.BlocoA(parametro));

                // C - Documentos
                this.ReportarProgresso("Bloco C - Documentos", 35);
                AddBloco(new BlocoC.BlocoC(parametro));

                // D - Documentos
                this.ReportarProgresso("Bloco D - Documentos", 40);
                AddBloco(new BlocoD.BlocoD(parametro));
            }

            // F - Demais Documentos
            this.ReportarProgresso("Bloco F - Demais Documentos", 45);
            AddBloco(new BlocoF.BlocoF(parametro));

            if (parametro.DataInicio >= new DateTime(2014, 1, 1))
            {
                // I - Instituições Financeiras
                this.ReportarProgresso("Bloco I - Instituições Financeiras", 50);
                AddBloco(new BlocoI.BlocoI(parametro));
            }

            // M - Apuração
            this.ReportarProgresso("Bloco M - Apuração", 52);
            AddBloco(new BlocoM.BlocoM(parametro));

            // Block P is added only when the store sets ContribuicaoPrevidenciariaReceitaBruta.
            if (parametro.ContribuicaoPrevidenciariaReceitaBruta)
            {
                // P - Contribuição Previdenciária
                this.ReportarProgresso("Bloco P - Contribuição Previdenciária", 54);
                AddBloco(new PisCofins.BlocoP.BlocoP(parametro));
            }

            // 1 - Complemento
            this.ReportarProgresso("Bloco 1 - Complemento", 56);
            AddBloco(new Bloco1.Bloco1(parametro));

            // 9 - Encerramento
            this.ReportarProgresso("Bloco 9 - Encerramento", 58);
            AddBloco(new Bloco9.Bloco9(this));
        }
    }

    internal static class PisConfinsArquivoExtensions
    {
        /// <summary>
        /// The arquivo argument is not used, so the percentages passed from CreateFile and
        /// AddBlocos are absolute. That is why the block steps sit between 25 and 58 inside the
        /// 20-to-60 stage. The same text is sent as both messages, against a total of 100.
        /// </summary>
        internal static void ReportarProgresso(this PisConfinsArquivo arquivo, string mensagem, int progresso)
        {
            var progressoUtils = ProgressoUtilsSingleton.Instance;
            // Null checks let file generation run with no progress listener attached.
            if (progressoUtils?.GerarArquivoMagnetico != null)
            {
                progressoUtils.ReportarProgresso(mensagem, mensagem, progresso, 100);
            }
        }
    }
}
