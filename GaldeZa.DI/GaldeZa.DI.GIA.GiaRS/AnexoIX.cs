/*
 * Builds one fixed-layout GIA/RS record of type "X09" and writes it together with nested movement
 * records. The constructor stores the parameter object and the nested records, sets the constant
 * fields, registers every field, and hands the nested records to the base class. Append writes
 * nothing when the parameter object has no movements. Otherwise it fills the period, registration
 * and sequence fields from the parameter object and zeroes the three monetary fields. It then
 * calls AppendLine with a callback that makes each nested record append itself to the same
 * builder.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaRS
{
    public class AnexoIX : RegistroGiaRS, IRegistroMovimentoGia
    {
        #region Campos Record

        /// <summary>
        /// Source of the period dates, the registration number, the sequence number and the
        /// movements checked in Append.
        /// </summary>
        private readonly IParametroGiaRS _parametroGiaRs;
        private readonly AlphaGiaRS _tP = new AlphaGiaRS("TP", 4);
        private readonly AlphaGiaRS _versao = new AlphaGiaRS("Versao", 2);
        private readonly NumericoDiaGiaRS _diaInicialMesReferencia = new NumericoDiaGiaRS("DiaInicial", true);
        private readonly NumericoDiaGiaRS _diaFinalMesReferência = new NumericoDiaGiaRS("DiaFinal", true);
        private readonly NumericoAnoGiaRS _mesEAnoDoMesReferencia = new NumericoAnoGiaRS("MesEAno", true);
        private readonly NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new NumericoCodigoIdentificacaoGiaRS("IE", 10, true);
        private readonly NumericoGiaRS _sequencia = new NumericoGiaRS("Sequencia", 4, true);
        private readonly AlphaGiaRS _idRegistro = new AlphaGiaRS("ID_Registro", 4);
        private readonly NumericoCodigoIdentificacaoGiaRS _qtdeOcorrencia = new NumericoCodigoIdentificacaoGiaRS("Qtde_Ocorrencias", 2, true);
        private readonly NumericoDiaGiaRS _diaVencimento = new NumericoDiaGiaRS("Dia_Vencimento", true);
        private readonly NumericoGiaRS _icmsProprio = new NumericoGiaRS("ICMS_Proprio", 13, true, true, 2);
        private readonly NumericoGiaRS _icmsSubsTrib = new NumericoGiaRS("ICMS_Subs_Trib", 13, true, true, 2);
        private readonly NumericoGiaRS _cgcCentralizador = new NumericoGiaRS("CGC_Centralizador", 10, true, true, 2);

        /// <summary>
        /// Same list instance the caller passed in, so records the caller adds later are still
        /// reached by the loop in Append.
        /// </summary>
        private readonly List<IRegistroMovimentoGia> _registroMovimentoGias;

        #endregion

        public AnexoIX(IParametroGiaRS parametroGiaRs, List<IRegistroMovimentoGia> registroMovimentoGias) : base("")
        {
            _parametroGiaRs = parametroGiaRs;
            _registroMovimentoGias = registroMovimentoGias;

            SetCamposFixos();
            AddFields();
            // ToList builds a new list of the base interface type, so the base class keeps its own
            // copy rather than this field's list.
            AddRecords(registroMovimentoGias.ToList<IRegistroGia>());
        }

        private void SetCamposFixos()
        {
            _tP.Value = "****";
            _versao.Value = "08";
            _idRegistro.Value = "X09";
            _qtdeOcorrencia.Value = "01";
        }

        /// <summary>
        /// This is the only place that chooses which fields the record holds and in what sequence
        /// they are added.
        /// </summary>
        private void AddFields()
        {
            AddField(_tP);
            AddField(_versao);
            AddField(_diaInicialMesReferencia);
            AddField(_diaFinalMesReferência);
            AddField(_mesEAnoDoMesReferencia);
            AddField(_iscricaoEstadual);
            AddField(_sequencia);
            AddField(_idRegistro);
            AddField(_qtdeOcorrencia);
            AddField(_diaVencimento);
            AddField(_icmsProprio);
            AddField(_icmsSubsTrib);
            AddField(_cgcCentralizador);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Grouping never drops items, so this is true only when the parameter's Movimentos is
            // empty. The test uses that collection, not the movimentos argument.
            if (_parametroGiaRs.Movimentos.GroupBy(c => new { c.Entidade, c.DocLanc.Year, c.DocLanc.Month, c.Estado }).IsEmpty())
            {
                return;
            }
            _diaInicialMesReferencia.Value = _parametroGiaRs.DataInicial;
            _diaFinalMesReferência.Value = _parametroGiaRs.DataFinal;
            _mesEAnoDoMesReferencia.Value = _parametroGiaRs.DataReferencia;
            _iscricaoEstadual.Value = _parametroGiaRs.Entidade.IE;
            // Because this line comes after the early return, a skipped record makes no
            // GetSequencial call.
            _sequencia.Value = _parametroGiaRs.GetSequencial();
            // The due-day field takes the same DataFinal value as the final-day field.
            _diaVencimento.Value = _parametroGiaRs.DataFinal;
            // The three monetary fields are set back to zero on every call that writes output.
            _icmsProprio.Value = 0m;
            _icmsSubsTrib.Value = 0m;
            _cgcCentralizador.Value = 0m;

            // Each nested record receives the movimentos argument unchanged.
            AppendLine(stringBuilder, builder => _registroMovimentoGias.ForEach(c => c.Append(builder, movimentos)));
        }
    }
}
