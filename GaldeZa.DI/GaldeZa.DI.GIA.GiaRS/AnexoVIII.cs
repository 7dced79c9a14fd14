/*
 * Builds the fixed-layout record with identifier "X08", which carries the period's ICMS amount
 * taken from ResumoApuracaoIcms.ValorImpostoRecolher, and writes it along with any child records
 * it was given. The constructor stores the parameter object and the child list, fills the constant
 * fields, registers every field and passes the children to the base as sub-records. Each Append
 * call fills the period fields from the shared parameter object and writes one line through
 * AppendLine, whose callback lets each child write its own output.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.GIA.GiaSP.Extentions;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaRS
{
    public class AnexoVIII : RegistroGiaRS, IRegistroMovimentoGia
    {
        private readonly IParametroGiaRS _parametroGiaRs;
        /// <summary>
        /// Append walks this original list, while the base receives a separate copy made by ToList
        /// in the constructor, so later changes to the caller's list reach Append but not that
        /// copy.
        /// </summary>
        private readonly List<IRegistroMovimentoGia> _registroMovimentoGias;
        private readonly AlphaGiaRS _tP = new AlphaGiaRS("TP", 4);
        private readonly AlphaGiaRS _versao = new AlphaGiaRS("Versao", 2);
        private readonly NumericoDiaGiaRS _diaInicialMesReferencia = new NumericoDiaGiaRS("DiaInicial",  true); 
        private readonly NumericoDiaGiaRS _diaFinalMesReferência = new NumericoDiaGiaRS("DiaFinal",  true);
        private readonly NumericoAnoGiaRS _mesEAnoDoMesReferencia = new NumericoAnoGiaRS("MesEAno", true);
        private readonly NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new NumericoCodigoIdentificacaoGiaRS("IE", 10);
        /// <summary>
        /// Four digits with zero decimals, filled per written line from GetSequencial.
        /// </summary>
        private readonly NumericoGiaRS _sequencia = new NumericoGiaRS("Sequencia", 4, true, true, 0);
        private readonly AlphaGiaRS _idRegistro = new AlphaGiaRS("ID_Registro", 4);
        private readonly NumericoCodigoIdentificacaoGiaRS _qtdeOcorrencia = new NumericoCodigoIdentificacaoGiaRS("Qtde_Ocorrencias", 2);
        private readonly NumericoDiaGiaRS _periodoApuracaoDi = new NumericoDiaGiaRS("Periodo_ApuracaoDi", true);
        private readonly NumericoDiaGiaRS _periodoApuracaoDf = new NumericoDiaGiaRS("Periodo_ApuracaoDf", true);
        private readonly NumericoDataGiaRS _vencimento = new NumericoDataGiaRS("Vencimento", true);
        private readonly NumericoGiaRS _icmsProprio = new NumericoGiaRS("ICMS_Proprio",  13, true, true, 2);
        private readonly NumericoGiaRS _icmsSubsTrib = new NumericoGiaRS("Icms_Subs_Trib", 13, true, true, 2);
        private readonly NumericoGiaRS _cgcCentralizador = new NumericoGiaRS("CGC_Centralizador", 10, true, true, 2);

        public AnexoVIII(IParametroGiaRS parametroGiaRs, List<IRegistroMovimentoGia> registroMovimentoGias) : base("")
        {
            _parametroGiaRs = parametroGiaRs;
            _registroMovimentoGias = registroMovimentoGias;
            SetCamposFixos();
            AddFields();
            // ToList creates a new List<IRegistroGia> holding the same child objects, cast to the
            // base interface that AddRecords expects.
            AddRecords(registroMovimentoGias.ToList<IRegistroGia>());
        }


        private void SetCamposFixos()
        {
            // Append never touches these constants, so every line this instance writes carries
            // them unchanged.
            _tP.Value = "****";
            _versao.Value = "08";
            _idRegistro.Value = "X08";
            _qtdeOcorrencia.Value = "01";
        }

        private void AddFields()
        {
            this.AddField(_tP);
            this.AddField(_versao);
            this.AddField(_diaInicialMesReferencia);
            this.AddField(_diaFinalMesReferência);
            this.AddField(_mesEAnoDoMesReferencia);
            this.AddField(_iscricaoEstadual);
            this.AddField(_sequencia);
            this.AddField(_idRegistro);
            this.AddField(_qtdeOcorrencia);
            this.AddField(_periodoApuracaoDi);
            this.AddField(_periodoApuracaoDf);
            this.AddField(_vencimento);
            this.AddField(_icmsProprio);
            this.AddField(_icmsSubsTrib);
            this.AddField(_cgcCentralizador);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
           var icmsPropio = _parametroGiaRs.ResumoApuracaoIcms.ValorImpostoRecolher;

           // An exact zero writes nothing, and the child records are not called either. Negative
           // amounts are not filtered and are still written.
           if (icmsPropio == 0)
              return;

            _diaInicialMesReferencia.Value = _parametroGiaRs.DataInicial;
            _diaFinalMesReferência.Value = _parametroGiaRs.DataFinal;
            _mesEAnoDoMesReferencia.Value = _parametroGiaRs.DataReferencia;
            _iscricaoEstadual.Value = _parametroGiaRs.Entidade.IE;
            // GetSequencial is only reached after the zero check, so a skipped record never asks
            // for a sequence number.
            _sequencia.Value = _parametroGiaRs.GetSequencial();
            _periodoApuracaoDi.Value = _parametroGiaRs.DataInicial;
            _periodoApuracaoDf.Value = _parametroGiaRs.DataFinal;
            // The due-date field takes DataReferencia, the same value used for the month-and-year
            // field.
            _vencimento.Value = _parametroGiaRs.DataReferencia;
            _icmsProprio.Value = icmsPropio;
            // The substitution and centraliser amounts are always written as zero, whatever the
            // movements hold.
            _icmsSubsTrib.Value = 0.00M;
            _cgcCentralizador.Value = 0.00M;

            // The children receive the full, unfiltered movement list. The X07A and X07B records
            // differ here and pass each child only one CFOP group.
            AppendLine(stringBuilder, builder => _registroMovimentoGias.ForEach(c => c.Append(builder, movimentos)));
        }
    }
}
