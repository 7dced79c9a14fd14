/*
 * Builds one fixed-layout GIA-RS line whose record identifier is X10 and which carries the ICMS
 * amount to be paid for the period. The constructor first sets the constant header values, then
 * registers the fields once, in output order, and then hands the movement records to the base
 * class. Append fills the reference dates, the state registration and the next sequence number
 * from the parameter object. It takes ICMS próprio from the apuração summary, zeroes the remaining
 * amounts and writes the line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;

namespace GaldeZa.DI.GIA.GiaRS
{
    public class AnexoX : RegistroGiaRS, IRegistroMovimentoGia
    {
        /// <summary>
        /// Supplies the period dates, the entity's IE, the sequence numbers and the ICMS apuração
        /// summary that Append reads.
        /// </summary>
        private readonly IParametroGiaRS _parametroGiaRs;
        private readonly List<IRegistroMovimentoGia> _registroMovimentoGia;
        /// <summary>
        /// TP, Versao, ID_Registro and Qtde_Ocorrencias are constants set in SetCamposFixos; every
        /// other field is rewritten on each Append call.
        /// </summary>
        private readonly AlphaGiaRS _tP = new AlphaGiaRS("TP", 4);
        private readonly AlphaGiaRS _versao = new AlphaGiaRS("Versao", 2);
        private readonly NumericoDiaGiaRS _diaInicialMesReferencia = new NumericoDiaGiaRS("DiaInicial");
        private readonly NumericoDiaGiaRS _diaFinalMesReferência = new NumericoDiaGiaRS("DiaFinal");
        private readonly NumericoAnoGiaRS _mesEAnoDoMesReferencia = new NumericoAnoGiaRS("MesEAno");
        private readonly NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new NumericoCodigoIdentificacaoGiaRS("IE", 10);
        /// <summary>
        /// Sequence field is 4 wide with no decimals; its value comes from GetSequencial each time
        /// a line is written.
        /// </summary>
        private readonly NumericoGiaRS _sequencia = new NumericoGiaRS("Sequencia", 4, true, true, 0);
        private readonly AlphaGiaRS _idRegistro = new AlphaGiaRS("ID_Registro", 4);
        private readonly NumericoCodigoIdentificacaoGiaRS _qtdeOcorrencia = new NumericoCodigoIdentificacaoGiaRS("Qtde_Ocorrencias", 2);
        private readonly NumericoDiaGiaRS _periodoApuracaoDi = new NumericoDiaGiaRS("Periodo_Apuracao");
        private readonly NumericoDiaGiaRS _periodoApuracaoDf = new NumericoDiaGiaRS("Periodo_Apuracao");
        private readonly NumericoDataGiaRS _vencimento = new NumericoDataGiaRS("Vencimento");
        /// <summary>
        /// Monetary fields are 13 wide with 2 decimals.
        /// </summary>
        private readonly NumericoGiaRS _icmsProprio = new NumericoGiaRS("ICMS_Proprio", 13, true, true, 2);
        private readonly NumericoGiaRS _icmsSubsTrib = new NumericoGiaRS("ICMS_Subs_Trib", 13, true, true, 2);
        private readonly NumericoGiaRS _cgcCentralizador = new NumericoGiaRS("CGC_Cntralizador", 10, true, true, 2);
        private readonly NumericoGiaRS _icmsProprioAmpara = new NumericoGiaRS("ICMS Próprio Ampara", 13, true, true, 2);
        private readonly NumericoGiaRS _icmsStProprioAmpara = new NumericoGiaRS("ICMS Próprio Ampara", 13, true, true, 2);

        public AnexoX(IParametroGiaRS parametroGiaRs, List<IRegistroMovimentoGia> registroMovimentoGia) : base(String.Empty)
        {
            _parametroGiaRs = parametroGiaRs;
            _registroMovimentoGia = registroMovimentoGia;
            // Constants are assigned before the fields are registered and the records are
            // attached.
            SetCamposFixos();
            AddFields();
            // List<T> is invariant, so the movement records are copied into a new
            // List<IRegistroGia> to match AddRecords; items added to the caller's list afterwards
            // are not in this copy.
            AddRecords(new List<IRegistroGia>(registroMovimentoGia));
        }

        private void SetCamposFixos()
        {
            _tP.Value = "****";
            _versao.Value = "08";
            _idRegistro.Value = "X10";
            _qtdeOcorrencia.Value = "01";
        }

        /// <summary>
        /// Adiciona os campos na ordem que estão definidos 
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
            AddField(_periodoApuracaoDi);
            AddField(_periodoApuracaoDf);
            AddField(_vencimento);
            AddField(_icmsProprio);
            AddField(_icmsSubsTrib);
            AddField(_cgcCentralizador);
            AddField(_icmsProprioAmpara);
            AddField(_icmsStProprioAmpara);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // The reference-month fields and the apuração period both use the same DataInicial and
            // DataFinal, while Vencimento reuses DataReferencia.
            _diaInicialMesReferencia.Value = _parametroGiaRs.DataInicial;
            _diaFinalMesReferência.Value = _parametroGiaRs.DataFinal;
            _mesEAnoDoMesReferencia.Value = _parametroGiaRs.DataReferencia;
            _iscricaoEstadual.Value = _parametroGiaRs.Entidade.IE;
            // One sequence number is taken per written line.
            _sequencia.Value = _parametroGiaRs.GetSequencial();

            _periodoApuracaoDi.Value = _parametroGiaRs.DataInicial;
            _periodoApuracaoDf.Value = _parametroGiaRs.DataFinal;
            _vencimento.Value = _parametroGiaRs.DataReferencia;

            var somaIcmsSaidas = movimentos.SomenteSaidas().Sum(c => c.ValorIcms);
            var somaIcmsEntradas = movimentos.SomenteEntradas().Sum(c => c.ValorIcms);

            var result = somaIcmsSaidas - somaIcmsEntradas;
            // ICMS próprio is the summary's ValorImpostoRecolher, not a value derived from the
            // movimentos passed in.
            _icmsProprio.Value = _parametroGiaRs.ResumoApuracaoIcms.ValorImpostoRecolher;
            _icmsSubsTrib.Value = 0m;
            _cgcCentralizador.Value = 0m; // Sempre zero pois não trabalhamos como centralizadora 
            // The ST and Ampara amounts are always written as zero.
            _icmsProprioAmpara.Value = 0m;
            _icmsStProprioAmpara.Value = 0m;

            // Emits the line from the current field values, so every field must already be
            // assigned at this point.
            AppendLine(stringBuilder);
        }
    }
}
