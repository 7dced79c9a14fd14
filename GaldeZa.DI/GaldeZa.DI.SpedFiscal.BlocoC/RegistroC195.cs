/*
 * Writes C195 lines for adjustments tied to documents: movements are grouped per document, each
 * document's adjustment groups are looked up in the fiscal store, and each adjustment group yields
 * one line followed by its child lines through AppendFilhos. Debug and progress messages bracket
 * every lookup.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos.Log;

namespace GaldeZa.DI.SpedFiscal.BlocoC
{
    public class RegistroC195 : Registro,
        IRegistroMovimentoFilho
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _codObs = new Alpha("COD_OBS", 6);
        private readonly Alpha _texto = new Alpha("TXT_COMPL", 255);

        public RegistroC195(IFiscalStore fiscalStore) : base("C195")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_codObs);
            AddField(_texto);
        }

        private ILog log = LogFactory.GetLog<RegistroC195>();

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var grupoMovimentosDocEntry = movimentos.GroupBy(
                c => new
                {
                    c.ObjType,
                    c.DocEntry
                });
            foreach (var objectoEChave in grupoMovimentosDocEntry)
            {
                log.Debug($"Inicio da Consulta de [{objectoEChave.Key.DocEntry}]");

                Utils.ProgressoUtilsSingleton.Instance.ReportarProgresso("Arquivo Magético", $"Inicio da Consulta de [{objectoEChave.Key.DocEntry}]", 0, 0);


                // The key is ObjType followed directly by DocEntry, e.g. ObjType 13 and DocEntry
                // 45 give "1345"; when the key is absent the out value is null and that document
                // writes nothing.
                _fiscalStore.AjusteDaApuracaoMovAgrupado.TryGetValue(
                    $"{objectoEChave.Key.ObjType}{objectoEChave.Key.DocEntry}",
                    out var grupoLancamentosDeAjuste);

                log.Debug($"Fim da Consulta de [{objectoEChave.Key.DocEntry}]");

                Utils.ProgressoUtilsSingleton.Instance.ReportarProgresso("Arquivo Magético", $"Fim da Consulta de [{objectoEChave.Key.DocEntry}]", 0, 0);

                if (grupoLancamentosDeAjuste != null)
                {
                    foreach (var ajusteAgrupado in grupoLancamentosDeAjuste)
                    {
                        _codObs.Value = ajusteAgrupado.Key;
                        // TXT_COMPL takes the greatest Complemento of the group by the default
                        // string comparison, so one text stands for the whole group.
                        _texto.Value = ajusteAgrupado.Max(x => x.Complemento);
                        AppendLine(stringBuilder);
                        // Group members go to the children only after the parent line is written.
                        AppendFilhos(stringBuilder, ajusteAgrupado.ToArray());
                    }
                }
            }
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
        }
    }
}
