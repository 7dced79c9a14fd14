/*
 * Writes record 0002 for the establishment held by the fiscal store, with its industry
 * classification as the only field. The line is produced only when the establishment's activity is
 * industrial and the layout version is v_014 or later; otherwise Append writes nothing.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Translate;
using GaldeZa.DI.Sped.Models;
using SpedLayout = GaldeZa.DI.SpedFiscal.VersaoLayoutEnum;

namespace GaldeZa.DI.SpedFiscal.Bloco0
{
    public class Registro0002 : Registro
    {
        private readonly NumericoCodigoIdentificacao _claestabelecimentoind = new NumericoCodigoIdentificacao("CLAS_ESTAB_IND", 2, true);

        private readonly IFiscalStore _fiscalStore;

        public Registro0002(IFiscalStore fiscalStore) : base("0002")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_claestabelecimentoind);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // Both conditions must hold: an industrial establishment under an earlier layout gets
            // no 0002 line, and neither does a non-industrial one under v_014.
            if (_fiscalStore.Estabelecimento.IndicadorAtividade == GaldeZa.DI.Entidades.AtividadeEnum.IndustrialOrTreatedIndustrial && _fiscalStore.VersaoLayoutEnum >= SpedLayout.v_014)
            {
                SetEntidade(_fiscalStore.Estabelecimento);
                AppendLine(stringBuilder);
            }
        }
        private void SetEntidade(Estabelecimento estabelecimento)
        {
            _claestabelecimentoind.Value = estabelecimento.ClassificacaoIndustria;
        }
    }
}
