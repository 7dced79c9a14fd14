/*
 * Builds one GIA RS record, identified as X07, that sums credits and debits for movements with a
 * positive BaseIcmsSt base. The constructor stores the parameters and child records, fixes the
 * constant fields and registers every field on the base record. Each Append call filters the
 * movements it receives and writes nothing when none qualify. Otherwise it fills the period,
 * identification and sequence fields from the parameters, totals entries as credits and exits as
 * debits, then emits the line.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.GIA.GiaRS.Campos;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.Tipos;

namespace GaldeZa.DI.GIA.GiaRS
{
    /// <summary>
    /// The field instances are reused across Append calls, so each call overwrites the values left
    /// by the previous one.
    /// </summary>
    public class AnexoVII : RegistroGiaRS, IRegistroMovimentoGia
    {
        private readonly IParametroGiaRS _parametroGiaRs;
        /// <summary>
        /// Kept by reference; the constructor passes a separate converted copy of this list to
        /// AddRecords.
        /// </summary>
        private readonly List<IRegistroMovimentoGia> _registroMovimentoGias;

        private readonly AlphaGiaRS _tP = new AlphaGiaRS("TP", 4);
        private readonly AlphaGiaRS _versao = new AlphaGiaRS("Versao", 2);

        private readonly NumericoDiaGiaRS _diaInicialMesReferencia = new NumericoDiaGiaRS("DiaInicial");
        private readonly NumericoDiaGiaRS _diaFinalMesReferência = new NumericoDiaGiaRS("DiaFinal");
        private readonly NumericoAnoGiaRS _mesEAnoDoMesReferencia = new NumericoAnoGiaRS("MesEAno");
        private readonly NumericoCodigoIdentificacaoGiaRS _iscricaoEstadual = new NumericoCodigoIdentificacaoGiaRS("IE", 10);
        private readonly NumericoGiaRS _sequencia = new NumericoGiaRS("Sequencia", 4, true, true);

        private readonly AlphaGiaRS _idRegistro = new AlphaGiaRS("ID_Registro", 4);
        private readonly NumericoCodigoIdentificacaoGiaRS _qtdeOcorrencia = new NumericoCodigoIdentificacaoGiaRS("Qtde_Ocorrencias", 2);

        /// <summary>
        /// Credit group: the entry subtotal, a zeroed other amount with empty text, and the total.
        /// </summary>
        private readonly NumericoGiaRS _crEntradasSubsTrib = new NumericoGiaRS("CR_ENTRADAS_Subst_Tribut", 13, true, true, 2);
        private readonly NumericoGiaRS _outrosCreditos = new NumericoGiaRS("Outros_Creditos", 13, true, true, 2);
        private readonly AlphaGiaRS _textoOutrosCreditos = new AlphaGiaRS("Texto_Outros_Creditos", 60);
        private readonly NumericoGiaRS _totalCreditos = new NumericoGiaRS("Total_Creditos", 13, true, true, 2);

        /// <summary>
        /// Debit group, mirroring the credit group but built from exit movements.
        /// </summary>
        private readonly NumericoGiaRS _dbSaidasSubsTrib = new NumericoGiaRS("DB_SAÍDAS_Subst_Tribut", 13, true, true, 2);
        private readonly NumericoGiaRS _outrosDebitos = new NumericoGiaRS("Outros_Debitos", 13, true, true, 2);
        private readonly AlphaGiaRS _textoOutrosDebitos = new AlphaGiaRS("Texto_Outros_Debitos", 60);
        private readonly NumericoGiaRS _totalDebitos = new NumericoGiaRS("Total_Debitos", 13, true, true, 2);

        public AnexoVII(IParametroGiaRS parametroGiaRs, List<IRegistroMovimentoGia> registroMovimentoGias)
            : base("")
        {
            _parametroGiaRs = parametroGiaRs;
            _registroMovimentoGias = registroMovimentoGias;

            // The constant values are assigned first, then the fields are registered in this
            // sequence, and the child records are attached last.
            SetCamposFixos();
            AddFields();
            AddRecords(registroMovimentoGias.ToList<IRegistroGia>());
        }

        private void SetCamposFixos()
        {
            _tP.Value = "****";
            _versao.Value = "08";
            _idRegistro.Value = "X07";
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
            this.AddField(_crEntradasSubsTrib);
            this.AddField(_outrosCreditos);
            this.AddField(_textoOutrosCreditos);
            this.AddField(_totalCreditos);
            this.AddField(_dbSaidasSubsTrib);
            this.AddField(_outrosDebitos);
            this.AddField(_textoOutrosDebitos);
            this.AddField(_totalDebitos);
        }

        public void Append(IStringBuilder stringBuilder, List<Movimento> movimentos)
        {
            // Only strictly positive bases pass, so the sum below is positive whenever this list
            // is non-empty. For example, bases 0 and -5 leave it empty, the sum is 0, and Append
            // returns without writing or requesting a sequence number.
            var movimentosComIcmsSt = movimentos
                                    .Where(c => c.BaseIcmsSt > 0)
                                    .ToList();

            if (movimentosComIcmsSt.Sum(c => c.BaseIcmsSt) <= 0)
            {
                return;
            }

            var movimentosEntradasComBaseIcmsSt = movimentosComIcmsSt.SomenteEntradas().ToList();

            _diaInicialMesReferencia.Value = _parametroGiaRs.DataInicial;
            _diaFinalMesReferência.Value = _parametroGiaRs.DataFinal;
            _mesEAnoDoMesReferencia.Value = _parametroGiaRs.DataReferencia;
            _iscricaoEstadual.Value = _parametroGiaRs.Entidade.IE;
            _sequencia.Value = _parametroGiaRs.GetSequencial();

            // Each movement contributes ValorContabil plus BaseIcmsSt. For example, entries (100,
            // 20) and (50, 10) give 180.
            _crEntradasSubsTrib.Value = movimentosEntradasComBaseIcmsSt.Sum(c => c.ValorContabil + c.BaseIcmsSt);
            _outrosCreditos.Value = 0m;
            _textoOutrosCreditos.Value = string.Empty;
            // Other credits are fixed at 0, so the total always equals the entry subtotal computed
            // above.
            _totalCreditos.Value = movimentosEntradasComBaseIcmsSt.Sum(c => c.ValorContabil + c.BaseIcmsSt);

            // Exits are taken from the same positive-base list, and the filter and sum are
            // repeated for the total.
            _dbSaidasSubsTrib.Value = movimentosComIcmsSt
                .SomenteSaidasGiaRs()
                .Sum(c => c.ValorContabil + c.BaseIcmsSt);

            _outrosDebitos.Value = 0m;
            _textoOutrosDebitos.Value = string.Empty;
            _totalDebitos.Value = movimentosComIcmsSt
                .SomenteSaidasGiaRs()
                .Sum(c => c.ValorContabil + c.BaseIcmsSt);

            // Runs only after every field value has been assigned, so the emitted line reflects
            // this call's movements.
            AppendLine(stringBuilder, null);
        }
    }

}
