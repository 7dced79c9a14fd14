/*
 * Writes segment C of the GIA-TO file: state registration, a blank field, the reference month and
 * year, a retification code of zero, and then the starting and ending inventory totals. Callers
 * must use the overload that takes movements, because the parameterless Append throws. For the
 * Simples type, the method returns before AppendLine, so no line is written.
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
    public class SegmentoC : RegistroGiaTo, IRegistroMovimentoGia
    {

        private readonly IGiaToStore _giaToStore;
        
        /// <summary>
        /// Fields are written in the order AddFields adds them, so that order sets the column
        /// layout.
        /// </summary>
        private readonly AlphaGiaSp _inscricaoEstadual = new AlphaGiaSp("IscricaoEstadual", 9);
        private readonly AlphaGiaSp _vazio = new AlphaGiaSp("vazio", 2);
        private readonly NumericoPeriodoGiaSp _peridoReferencia = new NumericoPeriodoGiaSp("MesEAno", format: "MMyyyy");

        private readonly NumericoGiaSp _retificacao = new NumericoGiaSp("Retificaco", 2, true, true, 0);

        /// <summary>
        /// The Inic and Fin fields share names but are separate instances in separate positions:
        /// the starting inventory columns come first, then the ending ones.
        /// </summary>
        private readonly NumericoGiaSp _valorTributadasInic = new NumericoGiaSp("Tributadas", 14, true, true, 2);
        private readonly NumericoGiaSp _isentasNaoTributadasInic = new NumericoGiaSp("Isentas", 14, true, true, 2);
        private readonly NumericoGiaSp _valorOutrasInic = new NumericoGiaSp("Outras", 14, true, true, 2);
        private readonly NumericoGiaSp _valorIcmsStInic = new NumericoGiaSp("IcmsSt", 14, true, true, 2);
        private readonly NumericoGiaSp _valorTotalInic = new NumericoGiaSp("Contabil", 14, true, true, 2);
        
        
        private readonly NumericoGiaSp _valorTributadasFin = new NumericoGiaSp("Tributadas", 14, true, true, 2);
        private readonly NumericoGiaSp _isentasNaoTributadasFin = new NumericoGiaSp("Isentas", 14, true, true, 2);
        private readonly NumericoGiaSp _valorOutrasFin = new NumericoGiaSp("Outras", 14, true, true, 2);
        private readonly NumericoGiaSp _valorIcmsStFin = new NumericoGiaSp("IcmsSt", 14, true, true, 2);
        private readonly NumericoGiaSp _valorTotalFin = new NumericoGiaSp("Contabil", 14, true, true, 2);
        public SegmentoC(IGiaToStore giaToStore) : base("C")
        {
            
            _giaToStore = giaToStore;
            AddFields();
        }

        private void AddFields()
        {
            AddField(_inscricaoEstadual);
            AddField(_vazio);
            AddField( _peridoReferencia);
            AddField( _retificacao);
            AddField( _valorTributadasInic);
            AddField( _isentasNaoTributadasInic);
            AddField( _valorOutrasInic);
            AddField( _valorIcmsStInic);
            AddField( _valorTotalInic);
            AddField( _valorTributadasFin);
            AddField( _isentasNaoTributadasFin);
            AddField( _valorOutrasFin);
            AddField( _valorIcmsStFin);
            AddField( _valorTotalFin);
        }

        /// <summary>
        /// Only the overload with a movement list writes this segment; this one always throws
        /// NotSupportedException.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder) => throw new System.NotSupportedException();

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            var entidade = _giaToStore.Entidade;
            
            _inscricaoEstadual.Value = entidade.IE.NoSimbols();
            _vazio.Value = string.Empty;
            _peridoReferencia.Value = _giaToStore.DataReferencia;
            // Retification is always written as zero.
            _retificacao.Value = 0m;

            // The identification fields are set before this return. For Simples, AppendLine is
            // skipped, so those values stay in the fields and nothing is written.
            if (_giaToStore.TipoGiaToEnum == TipoGiaToEnum.Simples)
            {
                return;
            }
            
            var inventarioItensInicial = _giaToStore.InventarioItensInicial;
                
            // Each column is the sum of one base amount over the starting inventory items.
            _valorTributadasInic.Value = inventarioItensInicial.Sum(c => c.BaseIcms);
            _isentasNaoTributadasInic.Value = inventarioItensInicial.Sum(c => c.BaseIcmsIsentas);
            _valorOutrasInic.Value = inventarioItensInicial.Sum(c => c.BaseIcmsOutras);
            _valorIcmsStInic.Value = inventarioItensInicial.Sum(c => c.BaseIcmsSt);

            var valorInicio = _valorTributadasInic.Value.To<decimal>() + _isentasNaoTributadasInic.Value.To<decimal>() +
                              _valorOutrasInic.Value.To<decimal>() + _valorIcmsStInic.Value.To<decimal>();
            
            // A negative starting total is written as zero. For example, -30+10+0+0 = -20, which
            // is written as 0.
            _valorTotalInic.Value = (valorInicio < 0 ? 0 : valorInicio);
            
            var inventarioFiscalItemsFinal = _giaToStore.InventarioFiscalItemsFinal;
            _valorTributadasFin.Value = inventarioFiscalItemsFinal.Sum(c => c.BaseIcms);
            _isentasNaoTributadasFin.Value = inventarioFiscalItemsFinal.Sum(c => c.BaseIcmsIsentas);
            _valorOutrasFin.Value = inventarioFiscalItemsFinal.Sum(c => c.BaseIcmsOutras);
            _valorIcmsStFin.Value = inventarioFiscalItemsFinal.Sum(c => c.BaseIcmsSt);
            // The ending total adds the same four columns without clamping, so a negative sum is
            // kept.
            _valorTotalFin.Value = _valorTributadasFin.Value.To<decimal>() + _isentasNaoTributadasFin.Value.To<decimal>()
                + +_valorOutrasFin.Value.To<decimal>() + _valorIcmsStFin.Value.To<decimal>();
                    
            AppendLine(stringBuilder);
        }
    }
}
