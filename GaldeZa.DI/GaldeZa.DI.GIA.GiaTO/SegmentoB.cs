/*
 * Writes one fixed-layout "B" record line per CFOP found in a list of movements. The constructor
 * registers thirteen field objects in a fixed order. Append fills the header values once from the
 * store, groups the movements by CFOP, refills the total fields for each group and calls
 * AppendLine once per group. The same field objects are reused for every line, so a line carries
 * whatever values were set just before its AppendLine call.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.Entidades;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaTO
{
    public class SegmentoB : RegistroGiaTo, IRegistroMovimentoGia
    {

        private readonly IGiaToStore _giaToStore;
        
        private readonly AlphaGiaSp _inscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 9);
        private readonly AlphaGiaSp _vazio = new AlphaGiaSp("vazio", 2);
        private readonly NumericoPeriodoGiaSp _peridoReferencia = new NumericoPeriodoGiaSp("MesEAno", format: "MMyyyy");

        private readonly NumericoGiaSp _retificacao = new NumericoGiaSp("Retificaco", 2, true, true, 0);
        private readonly NumericoGiaSp _indicadorMovimento = new NumericoGiaSp("Entrada/Saida", 1, true, true, 0);
        private readonly NumericoGiaSp _cfop = new NumericoGiaSp("Cfop", 4, true, true, 0);
        
        private readonly NumericoGiaSp _baseIcms = new NumericoGiaSp("BaseIcms", 14, true, true, 2);
        private readonly NumericoGiaSp _isentasNaoTributadas = new NumericoGiaSp("Isentas", 14, true, true, 2);
        private readonly NumericoGiaSp _valorOutras = new NumericoGiaSp("Outras", 14, true, true, 2);
        private readonly NumericoGiaSp _valorIcmsSt = new NumericoGiaSp("IcmsSt", 14, true, true, 2);
        private readonly NumericoGiaSp _valorContabil = new NumericoGiaSp("Contabil", 14, true, true, 2);
        private readonly NumericoGiaSp _creditoEntDebitoSaida = new NumericoGiaSp("Credito", 14, true, true, 2);

        private readonly AlphaGiaSp _domicilioFiscal = new AlphaGiaSp(mame: "Domicilio", lentgh: 1);

        public SegmentoB(IGiaToStore giaToStore) : base("B")
        {
            
            _giaToStore = giaToStore;
            AddFields();
        }

        /// <summary>
        /// The order of these AddField calls is the column order of every line, so moving one
        /// shifts the layout.
        /// </summary>
        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_vazio);
            AddField(_peridoReferencia);
            AddField(_retificacao);
            AddField(_indicadorMovimento);
            AddField(_cfop);
            AddField(_baseIcms);
            AddField(_isentasNaoTributadas);
            AddField(_valorOutras);
            AddField(_valorIcmsSt);
            AddField(_valorContabil);
            AddField(_creditoEntDebitoSaida);
            AddField(_domicilioFiscal);
        }

        /// <summary>
        /// A B line cannot be built without movement data, so callers must use the overload that
        /// takes movimentos.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder) => throw new System.NotSupportedException();

        /// <summary>
        /// Header fields set before the loop repeat unchanged on every group line: retificacao is
        /// always 0 and domicilio is always "A".
        /// </summary>
        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var entidade = _giaToStore.Entidade;
            
            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _vazio.Value = string.Empty;
            _peridoReferencia.Value = _giaToStore.DataReferencia;
            _retificacao.Value = 0m;
            _domicilioFiscal.Value = "A";

            // For the Simples type the list is replaced with an empty one, so no B lines are
            // written at all.
            if (_giaToStore.TipoGiaToEnum == TipoGiaToEnum.Simples)
            {
                movimentos = new List<Movimento>();
            }
            
            // Grouping is by CFOP alone. For example, three movements with CFOP 1102 and one with
            // 5102 give two lines, and the first line sums the three movements.
            foreach (var groupCfop in movimentos.GroupBy(c => new { c.Cfop }))
            {
                var firstOrder = groupCfop.First();
                if (groupCfop.IsEmpty())
                    return;
                
                // The indicator is taken from the group's first movement only.
                _indicadorMovimento.Value = firstOrder.IndicadorOperacao;
                _cfop.Value = groupCfop.Key.Cfop;
                _baseIcms.Value = groupCfop.Sum(c => c.BaseIcms);
                _isentasNaoTributadas.Value = groupCfop.Sum(c => c.ValorIcsmIsentas);
                // Adds IPI destacado to ICMS outras per movement. For example, 100.00 + 15.00
                // gives 115.00 for that movement.
                _valorOutras.Value = groupCfop.Sum(c => c.ValorIcmsOutras + c.ValorIpiDestacado);
                _valorIcmsSt.Value = groupCfop.Sum(c => c.ValorICMSSTDestacado);
                _valorContabil.Value = groupCfop.Sum(c => c.ValorContabil);
                // Whatever the indicator, this is the group's sum of ValorIcms.
                _creditoEntDebitoSaida.Value =
                    firstOrder.IndicadorOperacao == IndicadorOperacaoEnum.Entrada
                        ? groupCfop.Sum(c => c.ValorIcms)
                        : groupCfop.Sum(c => c.ValorIcms);

                // Writes the line from the current field values before the next group overwrites
                // them.
                AppendLine(stringBuilder);
            }
        }
    }
}
