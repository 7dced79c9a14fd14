/*
 * Writes one 1010 line per judicial process number found in the store's referenced processes, each
 * followed by the lines of its child registers. Processes whose TipoProcessoId is the
 * administrative origin are skipped. The rest are grouped by NumeroProcesso, and each group's 1011
 * details are handed to every child register after the parent line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.PisCofins.Settings;
using GaldeZa.DI.ProcessosReferenciado;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.EFDContribuicoes.Bloco1
{
    // REGISTRO_LINHA_SISTEMA - 1010
    public class Registro1010 : Registro
    {
        private readonly IContribStore _storeContrib;
        private readonly List<IRegistroFilho> _registrosFilhos;
        private const int _acaoJudicialExibilidadeSuspensaInicio = 12;
        private const int _acaoJudicialExibilidadeSuspensaFim = 19;
        private readonly Alpha _numeroProcesso = new Alpha("NUM_PROC", 20, false);
        private readonly Alpha _identSecaoJudiciaria = new Alpha("ID_SEC_JUD", 255, false);
        private readonly Alpha _identVara = new Alpha("ID_VARA", 2, false);

        private readonly NumericoCodigoIdentificacao _identNaturezaAcao =
            new NumericoCodigoIdentificacao("IND_NAT_ACAO", 2, true);

        private readonly Alpha _descrDecisaoJudicial = new Alpha("DESC_DEC_JUD", 100, false, false);
        private readonly NumericoData _dataSentenca = new NumericoData("DT_SENT_JUD", false);


        public Registro1010(IContribStore storeContrib, List<IRegistroFilho> registrosFilhos) : base("1010")
        {
            _storeContrib = storeContrib;
            _registrosFilhos = registrosFilhos;

            AddRecords(_registrosFilhos.ToList<IRegistro>());
            AddFields();
        }

        private void AddFields()
        {
            AddField(_numeroProcesso);
            AddField(_identSecaoJudiciaria);
            AddField(_identVara);
            AddField(_identNaturezaAcao);
            AddField(_descrDecisaoJudicial);
            AddField(_dataSentenca);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {


            // Entries that share a NumeroProcesso collapse into a single 1010 line.
            var agrupadorCodigoCred = _storeContrib.ProcessoReferenciados.Where(c => c.TipoProcessoId != OrigemProcessoReferenciadoEnum.Adiministrativo.To<int>()).GroupBy(c => c.NumeroProcesso);

            foreach (var item in agrupadorCodigoCred)
            {
                _numeroProcesso.Value = item.Key;
                // Max picks the largest value for each field independently. When entries differ,
                // the section, court, nature, description and date on one line can come from
                // different entries; when entries agree, Max simply returns the shared value.
                _identSecaoJudiciaria.Value = item.Max(c => c.SecaoJudiciaria);
                _identVara.Value = item.Max(c => c.Vara);
                _identNaturezaAcao.Value = item.Max(c => c.AcaojudicialId);
                _descrDecisaoJudicial.Value = item.Max(c => c.Descricao);
                _dataSentenca.Value = item.Max(c => c.DataProcesso);
                // 1011 details are flattened from all entries of the process and deduplicated by
                // Id, keeping the first. For example, two entries that both list Id 7 pass it
                // once.
                var registros1011 = item.
                    SelectMany(c => c.Registros1011).
                    GroupBy(c => c.Id)
                    .Select(g => g.First()).ToList();
                // The parent line is written before the children, so its 1011 lines follow it.
                AppendLine(stringBuilder);

                foreach (var by in _registrosFilhos)
                {
                    by.Append(stringBuilder, registros1011);

                }


            }




        }

    }
}
