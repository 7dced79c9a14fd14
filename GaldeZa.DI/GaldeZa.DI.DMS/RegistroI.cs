/*
 * Produces the DMS record of type "I". It has five fixed-width fields: a one-character type, the
 * reference period, a 14-digit CNPJ, an 11-digit IECGA and a two-letter service type. The
 * constructor registers these fields and the child movement records with the base class. Append
 * fills the fields from the shared IStoreDms, then writes a line through AppendLine. Its callback
 * makes each child movement record append itself using the same list of movements.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.Campos;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.DMS
{
    public class RegistroI : RegistroDms
    {
        private readonly IStoreDms _storeDms;
        private readonly List<IRegistroMovimentoGia> _registroMovimentoGias;
        /// <summary>
        /// The type field holds one character and is set to "N" again on every Append.
        /// </summary>
        private readonly AlphaGiaSp _tipoRegistro = new AlphaGiaSp("N", 1, false, false, null);
        private readonly NumericoPeriodoGiaRS _dataCompetencia = new NumericoPeriodoGiaRS("Data", true);
        private readonly NumericoCodigoIdentificacaoGiaSp _cnpj = new NumericoCodigoIdentificacaoGiaSp("CNPJ", 14, true);
        private readonly NumericoCodigoIdentificacaoGiaSp _ieCga = new NumericoCodigoIdentificacaoGiaSp("IECGA", 11, true);
        private readonly AlphaGiaSp _tipoServicoPrestado = new AlphaGiaSp("Tipo", 2, false, false, null);

        public RegistroI(IStoreDms storeDms, List<IRegistroMovimentoGia> registroMovimentoGias) : base("I")
        {
            _storeDms = storeDms;
            _registroMovimentoGias = registroMovimentoGias;
            AddFields();
            // ToList<IRegistroGia> makes a new list typed as the base interface for AddRecords.
            // The original list stays in _registroMovimentoGias for use in Append.
            AddRecords(_registroMovimentoGias.ToList<IRegistroGia>());
        }

        private void AddFields()
        {
            AddField(_tipoRegistro);
            AddField(_dataCompetencia);
            AddField(_cnpj);
            AddField(_ieCga);
            AddField(_tipoServicoPrestado);
        }

        public override void Append(IStringBuilder stringBuilder)
        {
            var movimento = _storeDms.Movimentos;

            _tipoRegistro.Value = "N";
            _dataCompetencia.Value = _storeDms.DataReferencia;
            _cnpj.Value = _storeDms.Entidade.CNPJ;
            // The IECGA field is filled from Entidade.IM.
            _ieCga.Value = _storeDms.Entidade.IM;
            // Only SG, AD, ED, NP and SU set the field. Any other value leaves it holding whatever
            // the previous Append put there, or its initial value on the first call.
            switch (_storeDms.TipoServicoPrestadoId)
            {
                case TipoServicoPrestadoEnum.SG:
                    _tipoServicoPrestado.Value = "SG";
                    break;
                case TipoServicoPrestadoEnum.AD:
                    _tipoServicoPrestado.Value = "AD";
                    break;
                case TipoServicoPrestadoEnum.ED:
                    _tipoServicoPrestado.Value = "ED";
                    break;
                case TipoServicoPrestadoEnum.NP:
                    _tipoServicoPrestado.Value = "NP";
                    break;
                case TipoServicoPrestadoEnum.SU:
                    _tipoServicoPrestado.Value = "SU";
                    break;
            }

            // Movimentos is turned into a list once, so every child record gets the same list
            // instead of enumerating the source again.
            var movimentos = movimento.ToList();

            AppendLine(stringBuilder, builder => 
            {
                // Children append in the order of the list passed to the constructor. Each one
                // writes into the builder that AppendLine provides.
                _registroMovimentoGias.ForEach(c => c.Append(builder, movimentos));
            });
        }
    }
}
