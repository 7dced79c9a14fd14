/*
 * Writes the E500 opening line for the IPI period and then its child records, but only for
 * establishments whose activity indicator is industrial or treated as industrial.
 */
using System.Collections.Generic;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SpedFiscal.BlocoE
{
    public class RegistroE500 : Registro
    {
        private readonly IFiscalStore _fiscalStore;
        private readonly Alpha _indicadorPeriodo = new Alpha("IND_APUR", 1, false, false, null);
        private readonly NumericoData _dataInicial = new NumericoData("DT_INI", true);
        private readonly NumericoData _dataFinal = new NumericoData("DT_FIN", true);

        public RegistroE500(IFiscalStore fiscalStore) : base("E500")
        {
            _fiscalStore = fiscalStore;
            AddFields();
        }
        private void AddFields()
        {
            AddField(_indicadorPeriodo);
            AddField(_dataInicial);
            AddField(_dataFinal);
        }
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // A null establishment makes this comparison false, so neither this line nor any child
            // is written.
            if (_fiscalStore.Estabelecimento?.IndicadorAtividade == AtividadeEnum.IndustrialOrTreatedIndustrial)
            {
                // IND_APUR is set to the movement-present constant; the two dates bound the period
                // taken from the store.
                _indicadorPeriodo.Value = Consts.IndicadorMovimentoSim;
                _dataInicial.Value = _fiscalStore.DataInicio;
                _dataFinal.Value = _fiscalStore.DataFinal;
                var registrosFilhos = _fiscalStore.Movimentos;

                // The header line is written before AppendFilhos so the child records follow it in
                // the output.
                AppendLine(stringBuilder);
                AppendFilhos(stringBuilder);
            }
        }
        public IList<IRegistroMovimentoFilho> RegistroFilhos { get; set; }
    }
}
