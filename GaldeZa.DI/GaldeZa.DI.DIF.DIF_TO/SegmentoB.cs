/*
 * Writes the B records for a change of fiscal domicile, as a child of the A record. The
 * single-argument Append writes nothing. Output comes only from the two-argument Append, which the
 * A record's callback calls, and even then only when the store flags a domicile change. That call
 * reuses one set of fields for up to two lines: first the previous municipality tagged B, if its
 * code is known, then the current one tagged A. Each line written raises Count by one.
 */
using System.Collections.Generic;
using GaldeZa.DI.DIF.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using TaxOne.Tipos;

namespace GaldeZa.DI.DIF.DIF_TO
{
    public class SegmentoB : RegistroDifTo, IRegistroMovimentoGia
    {
        private static readonly DifToSetting difToSetting = new DifToSetting();

        private readonly IDifToStore _difToStore;

        private readonly AlphaDifTo _inscricaoEstadual = new AlphaDifTo("IscricaoEstadual", 9);
        private readonly NumericoPeriodoDifTo _peridoReferencia = new NumericoPeriodoDifTo("MesEAno", false, "yyyy");
        private readonly NumericoDifTo _codIbgeMunicipioAnt = new NumericoDifTo("CodigoIBGEMunicipioAnt", 7);
        private readonly NumericoDataDifToDdMmYyyy _dataInicialCidadeAnt = new NumericoDataDifToDdMmYyyy("DataInicialCidadeAnt");
        private readonly NumericoDataDifToDdMmYyyy _dataFinalCidadeAnt = new NumericoDataDifToDdMmYyyy("DataFinalCidadeAnt");
        private readonly AlphaDifTo _tipoDomicilioFiscal = new AlphaDifTo("TipoDomicilioFiscal", 1);

        public SegmentoB(IDifToStore difToStore) : base("B")
        {
            _difToStore = difToStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_peridoReferencia);
            AddField(_codIbgeMunicipioAnt);
            AddField(_dataInicialCidadeAnt);
            AddField(_dataFinalCidadeAnt);
            AddField(_tipoDomicilioFiscal);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            // Nada aqui
        }

        public void Append(IStringBuilder stringBuilder, List<Sped.Movimento> movimentos)
        {
            if (!_difToStore.MudancaDomicilio)
            {
                return;
            }

            // Order matters: the previous-municipality line is written first, and the following
            // call then overwrites the same fields for the current line.
            DefinirMunicipioAnterior(stringBuilder);
            DefinirMunicipioAtual(stringBuilder);
        }

        private void DefinirMunicipioAnterior(IStringBuilder stringBuilder)
        {
            var entidade = _difToStore.Entidade;
            var estabelecimento = _difToStore.Estabelecimento;

            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;

            // Without a previous code, no B line is written even though IE and period are already
            // set; the current-municipality line is still written afterwards.
            if (_difToStore.CodIBGEMunicipioAnterior is null) { return; }

            _codIbgeMunicipioAnt.Value = _difToStore.CodIBGEMunicipioAnterior;
            _dataInicialCidadeAnt.Value = _difToStore.DataInicialMunicipioAnterior;
            _dataFinalCidadeAnt.Value = _difToStore.DataFinalMunicpioAnterior;
            _tipoDomicilioFiscal.Value = "B";
            AppendLine(stringBuilder);
        }

        private void DefinirMunicipioAtual(IStringBuilder stringBuilder)
        {
            var entidade = _difToStore.Entidade;
            var estabelecimento = _difToStore.Estabelecimento;

            _inscricaoEstadual.Value = estabelecimento.IE.NoSimbols();
            _peridoReferencia.Value = _difToStore.DataReferencia;
            // The field named for the previous municipality holds the current municipality here,
            // together with the current period's start and end dates.
            _codIbgeMunicipioAnt.Value = estabelecimento.CodigoMunicipio.ToString();
            _dataInicialCidadeAnt.Value = _difToStore.DataInicio;
            _dataFinalCidadeAnt.Value = _difToStore.DataFinal;
            _tipoDomicilioFiscal.Value = "A";
            AppendLine(stringBuilder);
        }
    }
}
