/*
 * Picks which DES-IF records make up the file, based on the store's declaration module, and writes
 * them in order. The constructor resets the shared line counter to 1 and fills Registros. Three of
 * the modules get a single 0000 identification record that holds its own list of child records.
 * The partidas module gets only the 1000 record. AppendBlock then asks each registered record to
 * append its lines to the builder. Any module value without a case leaves Registros empty, so
 * nothing is written.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DES_IF.Layout.Registos;
using GaldeZa.DI.Sped;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.DES_IF.Layout
{
    public class BlocoDesIf : IBlocoDesIf
    {
        private readonly IDesIfStore _DesIfStore;
        private readonly ILog _log = LogFactory.GetLog<BlocoDesIf>();

        public BlocoDesIf(IDesIfStore DmedStore)
        {
            _DesIfStore = DmedStore;
            Registros = new List<IRegistroDesIf>();

            // All records advance this same counter before writing, so setting it here makes the
            // numbering start over for every new block.
            _DesIfStore.NumeroDaLinha = 1;

            // There is no default branch; an unlisted module leaves Registros empty.
            switch (_DesIfStore.ModuloDaDeclaracao)
            {
                case DesIfModulodaDeclaracaoEnum.DemonstrativoContabil:
                    AddRecordsDemonstrativoContabil();
                    break;
                case DesIfModulodaDeclaracaoEnum.ApuracaoMensaldoISSQN:
                    AddRecordsApuracaoMensaldoISSQN();
                    break;
                case DesIfModulodaDeclaracaoEnum.InformacoesComunsAosMunicipios:
                    AddRecordsInformacoesComunsaosMunicipios();
                    break;
                case DesIfModulodaDeclaracaoEnum.PartidasdosLancamentosContabeis:
                    AddRecordsPartidasdosLancamentosContabeis();
                    break;
            }
        }

        /// <summary>
        /// The accounting-statement module: the 0000 record is given the 0400 dependency record and
        /// the 0410 trial balance, in that list order.
        /// </summary>
        private void AddRecordsDemonstrativoContabil()
        {
            var registro0000 = new Registro0000_Identificacao_da_Declaracao(_DesIfStore, new List<IRegistroMovimentoDesIf>
            {
                new Registro0400_Identificacao_da_Dependencia(_DesIfStore),
                new Registro0410_Balancete_Analitico_Mensal(_DesIfStore),
            });

            Registros.Add(registro0000);
        }

        /// <summary>
        /// The ISSQN monthly module: 0400, then the 0430 assessment and 0440 ISSQN records are
        /// passed to 0000.
        /// </summary>
        private void AddRecordsApuracaoMensaldoISSQN()
        {
            var registro0000 = new Registro0000_Identificacao_da_Declaracao(_DesIfStore, new List<IRegistroMovimentoDesIf>
            {
                new Registro0400_Identificacao_da_Dependencia(_DesIfStore),
                new Registro0430_Demonstrativo_da_Apuracao(_DesIfStore),
                new Registro0440_Demonstrativo_do_ISSQN(_DesIfStore)
            });

            Registros.Add(registro0000);
        }

        /// <summary>
        /// The common-information module: the 0100 chart of accounts, 0200 and 0300 tables are
        /// passed to 0000.
        /// </summary>
        private void AddRecordsInformacoesComunsaosMunicipios()
        {
            var registro0000 = new Registro0000_Identificacao_da_Declaracao(_DesIfStore, new List<IRegistroMovimentoDesIf>
            {
                new Registro0100_Plano_Geral_Contas(_DesIfStore),
                new Registro0200_Tabela_de_Taridas_Bancarias(_DesIfStore),
                new Registro0300_TabeladeTaridasBancárias(_DesIfStore),
            });

            Registros.Add(registro0000);
        }

        /// <summary>
        /// This module writes only 1000 lines and has no 0000 record.
        /// </summary>
        private void AddRecordsPartidasdosLancamentosContabeis()
        {
            var registro1000 = new Registro1000_Demonstrativo_Das_Partidas(_DesIfStore);

            Registros.Add(registro1000);
        }

        public IList<IRegistroDesIf> Registros { get; set; }

        /// <summary>
        /// Writes each record in the order it was added, with an info log entry before and after.
        /// </summary>
        public void AppendBlock(IStringBuilder stringBuilder)
        {

            _log.InfoFormat("Inicio da geração do bloco : [{0}]", this);

            foreach (var registro in Registros)
                registro.Append(stringBuilder);

            _log.InfoFormat("Fim da geração do bloco : [{0}]", this);
        }
    }
}
